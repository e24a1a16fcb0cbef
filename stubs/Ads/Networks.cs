// Stand-ins for the ad networks' SDKs under AdInterstitial (nend, Five, maio, Vungle, Google Mobile Ads):
// plain ones that report what they are asked to show and raise the events a shown ad raises.
using System;
using System.Collections.Generic;
using UnityEngine;
using NendUnityPlugin.Common;

namespace NendUnityPlugin.Common
{
    public enum NendAdInterstitialStatusCode { SUCCESS, INVALID_RESPONSE_TYPE, FAILED_AD_REQUEST, FAILED_AD_DOWNLOAD }
    public enum NendAdInterstitialClickType { CLOSE, DOWNLOAD, INFORMATION }
    public enum NendAdInterstitialShowResult { AD_SHOW_SUCCESS, AD_LOAD_INCOMPLETE, AD_REQUEST_INCOMPLETE, AD_DOWNLOAD_INCOMPLETE, AD_FREQUENCY_NOT_RECHABLE, AD_SHOW_ALREADY }
}

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitialLoadEventArgs : EventArgs { public NendAdInterstitialStatusCode StatusCode; }
    public class NendAdInterstitialClickEventArgs : EventArgs { public NendAdInterstitialClickType ClickType; }
    public class NendAdInterstitialShowEventArgs : EventArgs { public NendAdInterstitialShowResult ShowResult; }

    public class NendAdInterstitial : MonoBehaviour
    {
        public static NendAdInterstitial Instance { get; private set; }
        public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;
        public event EventHandler<NendAdInterstitialShowEventArgs> AdShown;
        public event EventHandler<NendAdInterstitialClickEventArgs> AdClicked;

        public void Init() { Instance = this; }
        /// <summary>
        /// Load ignores its arguments and raises nothing here, so AdLoaded never fires; in nend's
        /// plugin, a load request ends by raising AdLoaded.
        /// </summary>
        public void Load(string apiKey, string spotId) { }

        public void Show(string spotId)
        {
            Player.Say("ad: nend interstitial shown (spot " + spotId + ")");
            if (AdShown != null) AdShown(this, new NendAdInterstitialShowEventArgs { ShowResult = NendAdInterstitialShowResult.AD_SHOW_SUCCESS });
        }
    }
}

namespace NendUnityPlugin.AD.FullBoard
{
    public class NendAdFullBoard
    {
        public enum FullBoardAdErrorType { FailedAdRequest, FailedDownloadImage }
        public event Action<NendAdFullBoard> AdLoaded, AdShown, AdClicked, AdDismissed;
        public event Action<NendAdFullBoard, FullBoardAdErrorType> AdFailedToLoad;
        string spot;

        public static NendAdFullBoard NewFullBoardAd(string spotId, string apiKey) { return new NendAdFullBoard { spot = spotId }; }
        public void Load() { if (AdLoaded != null) AdLoaded(this); }

        public void Show()
        {
            Player.Say("ad: nend full board shown (spot " + spot + ")");
            if (AdShown != null) AdShown(this);
        }
    }
}

public enum FiveAdFormat { INTERSTITIAL_PORTRAIT, INTERSTITIAL_LANDSCAPE, W320_H180 }
public enum FiveAdState { NOT_LOADED, LOADING, LOADED, ERROR }
public enum FiveAdErrorCode { NETWORK_ERROR, NO_CACHED_AD, NO_FILL, BAD_APP_ID, STORAGE_ERROR, INTERNAL_ERROR, UNSUPPORTED_OS_VERSION, INVALID_STATE, BAD_SLOT_ID, SUPPRESSED }

public class FiveAdConfig
{
    public bool isTest;
    public List<FiveAdFormat> formats = new List<FiveAdFormat>();
    public FiveAdConfig(string appId) { }
}

public class FiveAdW320H180 { }
public class FiveAdObject : MonoBehaviour { }

public static class FiveAd
{
    // The object that the SDK's callbacks come back through.
    internal static FiveAdObject receiver;

    public static void Initialize(FiveAdConfig config, GameObject receiver)
    {
        FiveAd.receiver = receiver.GetComponent<FiveAdObject>();
        Player.Say("ad: five ready (" + string.Join(",", config.formats) + ")");
    }
    public static void EnableLoading(bool enable) { }
}

public interface FiveAdInterface { }

public interface FiveAdListener
{
    void OnFiveAdLoad(FiveAdInterface f);
    void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode);
    void OnFiveAdClick(FiveAdInterface f);
    void OnFiveAdClose(FiveAdInterface f);
    void OnFiveAdStart(FiveAdInterface f);
    void OnFiveAdPause(FiveAdInterface f);
    void OnFiveAdResume(FiveAdInterface f);
    void OnFiveAdViewThrough(FiveAdInterface f);
    void OnFiveAdReplay(FiveAdInterface f);
}

public class FiveAdInterstitial : FiveAdInterface
{
    readonly string slot;
    FiveAdState state = FiveAdState.NOT_LOADED;
    FiveAdListener listener;

    public FiveAdInterstitial(string slotId) { slot = slotId; }
    public void SetListener(FiveAdListener l) { listener = l; }
    // The ad loads in the background: it is ready, and the listener is told, on the next frame.
    public void LoadAd()
    {
        state = FiveAdState.LOADING;
        FiveAd.receiver.StartCoroutine(Load());
    }

    System.Collections.IEnumerator Load()
    {
        yield return null;
        state = FiveAdState.LOADED;
        if (listener != null) listener.OnFiveAdLoad(this);
    }
    public FiveAdState GetState() { return state; }

    public bool Show()
    {
        Player.Say("ad: five interstitial shown (slot " + slot + ")");
        if (listener != null) listener.OnFiveAdStart(this);
        return true;
    }
}

public static class Maio
{
    public enum FailReason { Internal, AdStockOut, NetworkConnection, NetworkClient, NetworkServer, Sdk, DownloadCancelled, VideoPlayback }
    public static event Action OnInitialized;
    public static event Action<string> OnStartAd, OnClickedAd, OnClosedAd;
    public static event Action<string, int, bool, string> OnFinishedAd;
    public static event Action<string, FailReason> OnFailed;
    static bool started;

    // A new launch: no handlers, not started.
    internal static void Reset()
    {
        OnInitialized = null;
        OnStartAd = OnClickedAd = OnClosedAd = null;
        OnFinishedAd = null;
        OnFailed = null;
        started = false;
    }

    public static void Start(string mediaId)
    {
        started = true;
        // OnInitialized is raised at once, inside Start; the maio SDK raises it only after its
        // initialization completes.
        if (OnInitialized != null) OnInitialized();
    }

    public static bool CanShow(string zoneId = null) { return started; }

    // A video plays through: start, finish and close are raised in turn.
    public static void Show(string zoneId = null)
    {
        Player.Say("ad: maio video shown");
        if (OnStartAd != null) OnStartAd(zoneId);
        if (OnFinishedAd != null) OnFinishedAd(zoneId, 30, false, "");
        if (OnClosedAd != null) OnClosedAd(zoneId);
    }
}

public class AdFinishedEventArgs : EventArgs { }

public static class Vungle
{
    public static event Action<bool> adPlayableEvent;
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<string> onLogEvent;

    /// <summary>
    /// adPlayableEvent(true) is raised at once here; the Vungle SDK raises it only once an ad has
    /// been cached.
    /// </summary>
    public static void init(string androidId, string iosId, string windowsId) { if (adPlayableEvent != null) adPlayableEvent(true); }
    public static void onPause() { }
    public static void onResume() { }
    public static void playAdWithOptions(Dictionary<string, object> options)
    {
        Player.Say("ad: vungle video shown");
        if (onAdStartedEvent != null) onAdStartedEvent();
        if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs());
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// The device id is ignored here; in Google Mobile Ads, AddTestDevice marks that device
            /// to receive test ads.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdFailedToLoad, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// OnAdLoaded is raised at once here; in Google Mobile Ads it follows a network request,
        /// which can end in OnAdFailedToLoad instead.
        /// </summary>
        public void LoadAd(AdRequest request) { if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
        /// <summary>
        /// No event is raised here; in Google Mobile Ads, showing the ad raises OnAdOpening, and
        /// later OnAdClosed.
        /// </summary>
        public void Show() { Player.Say("ad: fluct interstitial shown"); }
        public void Destroy() { }
    }
}
