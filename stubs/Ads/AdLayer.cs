// Stand-in for the maker's ad layer (plain: it reports what it is asked): AdManager's banners, the title's
// escape banner and promo panel (AdEscapeBaner, ActPackage), AdSetting with its settings types, the types
// AdInterstitial shares with it, and its wrappers of the networks (Imobile, Zucks, Adfurikun, Admob,
// GoodAd, Unity Ads).
using System;
using System.Collections.Generic;
using UnityEngine;
using AdSettings.Nend;
using AdSettings.Imobile;
using AdSettings.Five;
using AdSettings.Maio;

public delegate void MovieEvent(string network, MovieState state, object log);

public enum AdInterstitialType { Nend, NendFull, GoodAd, Imobile, ImobileText, ImobileBig, UnityAds, Zucks, Five, Admob, Fluct }
public enum AdMovieType { Maio, Adfurikun, UnityAds, Vungle }
public enum MovieState { LOAD_COMPLETE, NOT_LOAD, PLAY, SKIP, FINISH, FAILD, CLOSE, LOG }

public struct CacheCode
{
    public string apiKey, spotID;
}

public static class AdDebug
{
    public static void Log(object message) { Debug.Log(message); }
    public static void LogWarning(object message) { Debug.LogWarning(message); }
    public static void LogError(object message) { Debug.LogError(message); }
    public static void LogFormat(string format, params object[] args) { Debug.LogFormat(format, args); }
}

// Banners by name; it reports when one comes or goes.
public class AdManager : Singleton<AdManager>
{
    HashSet<string> shown = new HashSet<string>();

    public void BannerShow(string banner) { if (shown.Add(banner)) Player.Say("banner shown: " + banner); }
    public void BannerHide(string banner) { if (shown.Remove(banner)) Player.Say("banner hidden: " + banner); }
}

public class AdEscapeBaner : MonoBehaviour
{
    public void Init() { Player.Say("ad: escape banner ready"); }
    public void Show() { Player.Say("banner shown: escape"); }
    public void Hide() { Player.Say("banner hidden: escape"); }
}

public class ActPackage : MonoBehaviour
{
    public bool EnableDisplay() { return true; }
    public void LoadUniWebView() { Player.Say("ad: promo panel loaded"); }

    public void Close()
    {
        Player.Say("ad: promo panel closed");
        gameObject.SetActive(false);
    }
}

public class AdSetting : MonoBehaviour
{
    public AdNendSettings GetNendInfo = new AdNendSettings();
    public AdImobileSettings GetImobileInfo = new AdImobileSettings();
    public AdFiveSettings GetFiveInfo = new AdFiveSettings();
    public AdMaioSettings GetMaioInfo = new AdMaioSettings();
    public AdIdSettings GetZucksInfo = new AdIdSettings(), GetAdfurikunInfo = new AdIdSettings(), GetVungleInfo = new AdIdSettings();
    public AdIdSettings GetAdmobInfo = new AdIdSettings(), GetFluctInfo = new AdIdSettings();
}

public class AdIdSettings
{
    public string インターステイシャル = "", GetAppID = "", GetAndroidID = "", GetiOSID = "", GetInterstitialInfo = "", GetID = "";
    public string[] GetTestIDInfo = new string[0];
    public AdIdSettings インタースティシャル { get { return this; } }
    public List<string> テスト端末ID = new List<string>();
}

public static class UnityAdsUtility
{
    static Action failed, skipped, finished;

    public static void SetUnityAdsEventFailed(Action action) { failed = action; }
    public static void SetUnityAdsEventSkipped(Action action) { skipped = action; }
    public static void SetUnityAdsEventFinished(Action action) { finished = action; }
    public static bool IsReady() { return true; }
    public static bool UnityAdsShow() { Player.Say("ad: unity ads video shown"); return true; }
    public static bool UnityAdsShow_Rewarded() { Player.Say("ad: unity ads rewarded video shown"); return true; }
}

public static class GoodAdPlugin
{
    public static void Init(GameObject receiver) { Player.Say("ad: goodad ready"); }
    public static void GoodAdShow() { Player.Say("ad: goodad shown"); }
}

namespace AdSettings.Nend
{
    public class AdNendSettings
    {
        public enum TestMode { OFF, ON }
        public class OSInfo { public string GetApiKey = ""; public int GetSpotID; }
        public class Info { public TestMode GetTestMode; public OSInfo GetOSInfo = new OSInfo(); }
        public Info GetInterstitialInfo = new Info(), GetFullInterInfo = new Info();
    }
}

namespace AdSettings.Imobile
{
    public class AdImobileSettings { }
}

namespace AdSettings.Five
{
    public class AdFiveSettings
    {
        public class App { public string ID = ""; public bool IsTestMode; }
        public class Inter { public bool IsCreate; public FiveAdFormat GetOrientation; public string GetSlotID = ""; }
        public class Rectan { public Inter GetData = new Inter(); }
        public App GetAppInfo = new App();
        public Inter GetInterInfo = new Inter();
        public List<Rectan> GetRectansInfo = new List<Rectan>();
    }
}

namespace AdSettings.Maio
{
    public class AdMaioSettings
    {
        public class Account { public string GetMediaID = ""; public string GetOtherSpotID(string tag) { return tag; } }
        public Account GetAccount = new Account();
    }
}

namespace AdSettings.Adfurikun { }
namespace AdSettings.Gree { }
namespace AdSettings.Unity { }
namespace AdSettings.Zucks { }
namespace AdSettings.MS { }
namespace Ad.Extension { }
namespace Ad.Maio { }
namespace Ad.Vungle { }
namespace Ad.Five { }

namespace Ad.Imobile
{
    public class ImobileAdFullScreen : MonoBehaviour
    {
        public enum AdType { Interstitial, BigInter, TextPopup }
        AdType type;

        public void SetSettings(AdType type, AdImobileSettings settings) { this.type = type; }
        public void Show() { Player.Say("ad: imobile " + type + " shown"); }
    }
}

namespace Ad.Zucks
{
    public class ZucksAdInterstitial : MonoBehaviour
    {
        public void Init(string frame) { }
        public void Show() { Player.Say("ad: zucks interstitial shown"); }
    }
}

namespace Ad.Adfurikun
{
    public class AdfurikunMovie : MonoBehaviour
    {
        public event Action<string, string, string> OnNotPrepared, OnPrepareSuccess, OnStartPlaying, OnFinishedPlaying, OnFailedPlaying, OnAdClose;
        public void Init(string appId) { }
        public void Play() { Player.Say("ad: adfurikun video shown"); }
    }
}

namespace Ad.Admob
{
    public class AdmobInterstitial : MonoBehaviour
    {
        public void Init(string[] testIds, string id) { }
        public void Show() { Player.Say("ad: admob interstitial shown"); }
    }
}
