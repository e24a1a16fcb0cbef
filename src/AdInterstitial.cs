/*
 * Holds one persistent ad object that chooses, sets up and shows full-screen interstitial ads and
 * video ads from several ad SDKs. The choices come from string settings in Act.ActData, and each
 * SDK's parameters come from the serialized AdSetting. Awake sets IsJapan and calls Init. Init
 * either takes a short path (video plus the Nend interstitial) when ads are off, or runs AdInit.
 * AdInit loads the parameters, maps mode strings to enum types, sets up every SDK named in
 * "init_inste", and then sets up video. InterstitialShow and StageSelectAdShow go through Show to
 * one SDK's show method, and MovieShow plays video. Every interstitial show method except
 * UnityAdsShow honours the shared static IsExclusion flag. Video progress reaches listeners
 * through the static OnMovieEvent, as an SDK name string plus a MovieState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Starlight;
using SensorToolkit;
using AdSettings.Nend;
using AdSettings.Imobile;
using AdSettings.Adfurikun;
using AdSettings.Maio;
using AdSettings.Five;
using AdSettings.Gree;
using AdSettings.Unity;
using AdSettings.Zucks;
using AdSettings.MS;
using NendUnityPlugin.AD;
using NendUnityPlugin.AD.FullBoard;
using Ad.Extension;
using Ad.Imobile;
using Ad.Maio;
using Ad.Adfurikun;
using Ad.Admob;
using Ad.Zucks;
using Ad.Vungle;
using Ad.Five;
using Facebook.Unity;
using GoogleMobileAds.Api;

/// <summary>
/// 広告を
/// インステ用
/// </summary>
public class AdInterstitial : Singleton<AdInterstitial>
{
    /// <summary>
    /// Raised by the UnityAds, Maio, Vungle and Adfurikun handlers below with the SDK name, a
    /// MovieState and an optional payload such as a log string or a Maio fail reason. MovieDispose
    /// removes every subscriber at once.
    /// </summary>
    public static event MovieEvent OnMovieEvent;
	////インタースティシャル広告
    public AdInterstitialType InterstitialType { get; private set; }
    ////ステージセレクト界股面広告
    public AdInterstitialType StageSelectFullType { get; private set; }
    ////ワールド間広告
    public AdInterstitialType WorldInterType { get; private set; }
    ////動画広告
    public static AdMovieType MovieType { get; private set; }
	////広告を使用するかどうか
    public static bool IsAd { get; private set; }
	////日本かどうか
    public static bool IsJapan { get; private set; }
	////広告を再生するのを禁止にします
    public static bool IsExclusion { get; set; }
    /// <summary>
    /// 初期化しているかどうか
    /// </summary>
    public static bool IsInit { get; private set; }
    //広告のパラメータ
    [SerializeField]
    private AdSetting setting;
    //Nendインター
    private NendAdInterstitial nendinste;
    //Nendに使うキーとか
    private CacheCode interid;
    //Nendフルインステ
    private NendAdFullBoard nendfullboard;
    /// <summary>
    /// Holds the full-board key and spot, filled by NendFullInit on every call, in the same way
    /// interid holds them for the normal Nend interstitial.
    /// </summary>
    private CacheCode nendfull_id;
    //Imobileインター
    private ImobileAdFullScreen inter;
    //Imobile大きいインター
    private ImobileAdFullScreen biginter;
    //iモバイルポップ売り広告
    private ImobileAdFullScreen textpop;
    //Imobile情報
    private AdImobileSettings imobiledata = null;
    //Zucks
    private ZucksAdInterstitial zucks_inter;
    //GoodAds
    private bool isgoodad_init = false;
    /// <summary>
    /// 動画広告のコールバック
    /// </summary>
    public GoodAdCallBack goodAdCallBack;
    /// <summary>
    /// Fiveの初期化しているかどうか
    /// </summary>
    private bool isfive_init = false;
    //Fiveに使う数値たち
    private AdFiveSettings fiveparams;
    //FIveの矩形バナー
    private FiveAdW320H180 fiverectan;
    /// <summary>
    /// Created by FiveAdInit and parented under this object. FiveAd.Initialize is given its
    /// GameObject.
    /// </summary>
    private FiveAdObject fiveadobj = null;
    /// <summary>
    /// Built once from the Five app ID. Its formats list grows with the interstitial orientation,
    /// one W320_H180 entry, and one more W320_H180 entry for each AddFiveRectan call.
    /// </summary>
    private FiveAdConfig fiveadconfig;
    ////再生する動画があるかどうか
    private static bool ismovie = false;
    //Adfurikunの動画
    private AdfurikunMovie adfurikun;
    //Maioに使うデータ
    private AdMaioSettings maio;
    //Maioの初期化したかどうか
    private bool ismaioinit = false;
    ////Maioの動画が失敗したかどうか
    private bool ismaiofaild = false;
    //Vungleのオプション情報
    private Dictionary<string, object> vungleoptions = new Dictionary<string, object>();
    //Vungleを初期化したかどうか
    private bool vunglefirstinit = false;
    /// <summary>
    /// Created once by AdmobInit. AdmobShow treats null as not initialised.
    /// </summary>
    private AdmobInterstitial admobinter = null;
    //fluctのインステ
    private InterstitialAd fluctinste;
    //Fluctのロードが完了しているかどうか
    private bool isfluctload = false;

    /// <summary>
    /// CheckInstance comes from the Singleton base. When it returns false, this copy skips all
    /// setup.
    /// </summary>
    void Awake()
    {
        if (!CheckInstance())
            return;

        // Keeps the ad object, and every SDK child object parented under it, alive across scene
        // loads.
        DontDestroyOnLoad(gameObject);
        // IsJapan picks which settings key AdSettingLoad reads. Japanese system language selects
        // "interstitialmode", and any other language selects "world_interstitialmode".
        IsJapan = Application.systemLanguage == SystemLanguage.Japanese;
	    //ワールド間強制的に日本時の広告にします！！
        if(Act.ActData.GetString("worldisad") == "off")
            IsJapan = true;

        // Init runs after IsJapan is settled, because AdSettingLoad reads it to choose the key.
        Init();
    }
    
    /// <summary>
    /// 初期化を行います
    /// </summary>
    public void Init()
    {
        //広告を使うかどうかを取得
        IsAd = Act.ActData.GetString("adenable") == "adon";
        //初期化したあとだったら設定だけ読み直してリターンします
        if (IsInit)
        {
            // Re-reads only the mode strings. If the mode now names an SDK that was not listed in
            // "init_inste", its show method runs into its own not-initialised guard. For example,
            // NendShow logs a warning and ZucksShow returns silently.
            AdSettingLoad();
            return;
        }

        // The ads-off path never sets IsInit, so a later Init call runs this branch again.
        // NendInit is guarded by a null check and MaioInit by ismaioinit, but UnityAdsInit
        // registers its callbacks again.
        if (!IsAd)
        {
            // Video is set up here even though "adenable" did not say "adon". The interstitial
            // type is then fixed to Nend rather than read from settings.
            MovieInit();
            if (IsJapan)
            {
                InterstitialType = AdInterstitialType.Nend;
                NendInit();
            }
            else
            {
                InterstitialType = AdInterstitialType.Nend;
                NendInit();
            }
        }else
        {
            AdInit();
        }
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// 広告の初期化
    /// </summary>
    private void AdInit()
    {
        // imobiledata and fiveparams must be filled before InterstitialInit runs. The Imobile init
        // methods pass imobiledata to SetSettings, and FiveAdInit reads fiveparams.
        imobiledata = setting.GetImobileInfo;
        fiveparams = setting.GetFiveInfo;
        AdSettingLoad();
        InterstitialInit();
        MovieInit();

        IsInit = true;
    }

    private void AdSettingLoad()
    {
        // The interstitial mode key depends on IsJapan, but the stage-select key below is the same
        // for every region.
        string mode = string.Empty;
        //インステ広告の設定
        if (!IsJapan)
            mode = Act.ActData.GetString("world_interstitialmode");
        else
            mode = Act.ActData.GetString("interstitialmode");
        // AdTypeCheck maps the raw string, so a missing or unknown value still produces a usable
        // type.
        InterstitialType = AdTypeCheck(mode);

        //ステージセレクト画面フル広告
        mode = Act.ActData.GetString("stageselectfullmode");
        // StageSelectAdShow shows whatever type this produces, using the same mapping as the
        // interstitial type.
        StageSelectFullType = AdTypeCheck(mode);
    }

    /// <summary>
    /// インスタンスに入れてあげる
    /// </summary>
    /// <param name="mode"></param>
    private AdInterstitialType AdTypeCheck(string mode)
    {
        // The comparisons are exact and case-sensitive. The initial Nend is always overwritten by
        // one of the branches. Any string that matches nothing, such as "" or "Nend", falls to the
        // final else and becomes NendFull, not Nend.
        AdInterstitialType type = AdInterstitialType.Nend;
        if (mode == "nend")
            type = AdInterstitialType.Nend;
        else if (mode == "goodad")
            type = AdInterstitialType.GoodAd;
        else if (mode == "imobile")
            type = AdInterstitialType.Imobile;
        else if (mode == "imobiletext")
            type = AdInterstitialType.ImobileText;
        else if (mode == "imobilebig")
            type = AdInterstitialType.ImobileBig;
        else if (mode == "unityads")
            type = AdInterstitialType.UnityAds;
        else if (mode == "zucks")
            type = AdInterstitialType.Zucks;
        else if (mode == "five")
            type = AdInterstitialType.Five;
        else if (mode == "admob")
            type = AdInterstitialType.Admob;
        else if(mode == "nendfull")
            type = AdInterstitialType.NendFull;
        else if(mode == "fluct")
            type = AdInterstitialType.Fluct;
        else
            type = AdInterstitialType.NendFull;

        // The chosen type is logged on every mapping call, including each re-read from Init.
        Log("InterstitialType->" + type);

        return type;
    }

    /// <summary>
    /// 広告の初期化
    /// </summary>
    void InterstitialInit()
    {
        // Reads a comma-separated list, for example "nend,admob,fluct", which sets up Nend, then
        // Admob, then Fluct in that order. Entries are not trimmed, so " admob" matches nothing
        // and is skipped. Unknown names are ignored.
        var inste_array = Act.ActData.GetString("init_inste").Split(',');
        for (var i = 0; i < inste_array.Length; i++)
        {
            // Most init methods guard against being run twice. FluctInit has no guard, so a
            // repeated "fluct" entry builds and loads a second InterstitialAd and replaces the
            // first reference.
            if (inste_array[i] == "nend")
            {
                NendInit();
            }
            else if (inste_array[i] == "nendfull")
            {
                NendFullInit();
            }
            else if (inste_array[i] == "imobile")
            {
                ImobileNormalInit();
            }
            else if (inste_array[i] == "imobiletext")
            {
                ImobileTextPopupInit();
            }
            else if (inste_array[i] == "imobilebig")
            {
                ImobileBigInit();
            }

            else if (inste_array[i] == "zucks")
            {
                ZucksInit();
            }

            else if (inste_array[i] == "goodad")
            {
                GoodAdInit();
            }
            else if (inste_array[i] == "five")
            {
                FiveAdInit();
            }
            else if (inste_array[i] == "admob")
            {
                // Only the Admob setup is wrapped. An exception from it is logged as a warning and
                // the loop goes on to the remaining entries.
                try
                {
                    AdmobInit();
                }
                catch (Exception e)
                {
                    LogWarning(e.Message);
                }
            }
            else if (inste_array[i] == "fluct")
            {
                FluctInit();
            }
        }
    }

    /// <summary>
    /// 広告の表示
    /// </summary>
    /// <param name="type">インスペクター上で選択した広告のタイプ</param>
    void Show(AdInterstitialType type)
    {
        // Every type goes to the show method of its own network.
        if (type == AdInterstitialType.GoodAd)
            GoodAdShow();
        // Each check is independent, but a type holds one value, so at most one show method runs
        // per call.
        if (type == AdInterstitialType.UnityAds)
            UnityAdsShow();

        if (type == AdInterstitialType.Imobile)
            ImobileNormalShow();
        if (type == AdInterstitialType.ImobileText)
            ImobileTextPopupShow();
        if (type == AdInterstitialType.ImobileBig)
            ImobileBigShow();

        if (type == AdInterstitialType.Nend)
            NendShow();

        if(type == AdInterstitialType.NendFull)
            NendFullShow();

        if (type == AdInterstitialType.Zucks)
            ZucksShow();

        if (type == AdInterstitialType.Five)
            FiveShow();
        if (type == AdInterstitialType.Admob)
            AdmobShow();
        if (type == AdInterstitialType.Fluct)
            FluctShow();
    }

    /// <summary>
    /// 広告を表示
    ///  インスペクター上で選択した広告タイプを表示
    /// </summary>
    public virtual void InterstitialShow()
    {
        // Uses the type chosen by AdSettingLoad, or Nend on the ads-off path.
        Show(InterstitialType);
    }

    /// <summary>
    /// ステージセレクト画面の広告
    /// </summary>
    public virtual void StageSelectAdShow()
    {
        // Uses the separate stage-select type, which falls back to NendFull when its mode string
        // is unknown.
        Show(StageSelectFullType);
    }

    /// <summary>
    /// 他ゲームを見るボタンが押された
    /// </summary>
    public void MoreAppShow()
    {
        Log("AdInterstitial->MoreAppShow");
        // UnityAdsShow does not read IsExclusion. The flag set here therefore stays set, and the
        // next interstitial show call of any SDK is skipped once.
        IsExclusion = true;
        UnityAdsShow();
    }

    #region Nendインステ

    /// <summary>
    /// NendAdインターステージ広告の生成＋デリゲートメソッドの登録。
    /// </summary>
    private void NendInit ()
    {
        // The null check lets repeated Init calls reuse the component and keeps the three handlers
        // from being added again.
        if (nendinste == null)
        {
            // シーン上に配置されたNendAdInterstitialを取得
            nendinste = gameObject.GetComponentInChildren<NendAdInterstitial>(true);
            nendinste.Init();

            var nendinfo = setting.GetNendInfo.GetInterstitialInfo;
            // Test mode replaces the configured key and spot with fixed test identifier strings.
            if (nendinfo.GetTestMode == AdNendSettings.TestMode.ON)
            {
                interid.apiKey = "NEND_TEST_INTERSTITIAL_API_KEY";
                interid.spotID = "NEND_TEST_INTERSTITIAL_SPOT_ID";
            }
            else
            {
                interid.apiKey = nendinfo.GetOSInfo.GetApiKey;
                interid.spotID = nendinfo.GetOSInfo.GetSpotID.ToString();
            }
            
            // Load and the handler registrations go through the static NendAdInterstitial.Instance
            // rather than through the nendinste reference.
            NendAdInterstitial.Instance.Load(interid.apiKey, interid.spotID);
            Log("NendInter->apiKey->" + interid.apiKey + "/spotID->" + interid.spotID);
            NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
            NendAdInterstitial.Instance.AdShown  += OnShowInterstitialAd;
            NendAdInterstitial.Instance.AdClicked+= OnClickInterstitialAd; 
        }
    }

    public void NendShow()
    {
        // Here IsExclusion is checked before the init check. A skip is therefore used up even when
        // Nend was never set up, unlike the Imobile and Admob methods, which check init first.
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        if (nendinste == null)
        {
            LogWarning("AdManager----->NendInter Init Err");
            return;
        }

        Log("NendInter->spotID->" + interid.spotID);
        // Only the spot ID is passed. It must match the spot that NendInit loaded with the same
        // key.
        NendAdInterstitial.Instance.Show( interid.spotID );
    }

    // インタースティシャル広告のロード完了通知
    public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
    {
        // Reports the load result only as a log line. No status code changes state or triggers a
        // retry.
        switch (args.StatusCode)
        {
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.SUCCESS:
                    // 成功時の処理実装
                    Log("インタースティシャル広告のロード完了イベントを受け取りました。");
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
                    // レスポンスタイプが不正の場合の処理実装
                    LogWarning("不正なインタースティシャル広告タイプです。");
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
                    // 広告情報取得に失敗した場合の処理実装
                    LogWarning("インタースティシャル広告の抽選リクエストに失敗しました。");
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
                    // 広告画像取得に失敗した場合の処理実装
                    LogWarning("インタースティシャル広告のロードに失敗しました。");
                    break;
            default:
                    // 上記条件以外時の処理実装
                    break;
        }
    }

    // インタースティシャル広告のクリック通知
    public void OnClickInterstitialAd(object sender, NendAdInterstitialClickEventArgs args)
    {
        // 広告のクリック通知
        Log("インタースティシャル広告のクリックイベントを受け取りました。");
        // Every click type is logged once above and then ignored. The cases are empty.
        switch(args.ClickType)
        {
            case NendUnityPlugin.Common.NendAdInterstitialClickType.CLOSE:
                    // 広告を閉じる処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialClickType.DOWNLOAD:
                    // ダウンロード導線設定時の処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialClickType.INFORMATION:
                    // 「この広告について」クリック時の処理実装
                    break;
            default:
                    // 上記条件以外時の処理実装
                    break;
        }
    }
    
	// インタースティシャル広告の表示通知
    public void OnShowInterstitialAd(object sender, NendAdInterstitialShowEventArgs args)
    {
        Log("インタースティシャル広告の表示イベントを受け取りました。");
        // The show result is only logged. All cases, including AD_SHOW_ALREADY and
        // AD_LOAD_INCOMPLETE, take no action.
        switch(args.ShowResult)
        {
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_DOWNLOAD_INCOMPLETE:
                    // 広告データnull時の処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_FREQUENCY_NOT_RECHABLE:
                    // 表示頻度が高いの処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_LOAD_INCOMPLETE:
                    // ロードが完了していない時の処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_REQUEST_INCOMPLETE:
                    // リクエストに失敗した時の処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_SHOW_ALREADY:
                    // 表示済み時の処理実装
                    break;
            case NendUnityPlugin.Common.NendAdInterstitialShowResult.AD_SHOW_SUCCESS:
                    // 表示済み時の処理実装
                    break;
            default:
                    // 上記条件以外時の処理実装
                    break;
        }
    }

    #endregion

    #region Nendフルインステ

    /// <summary>
    /// Nendフルインステ広告の初期化
    /// </summary>
    public void NendFullInit()
    {
        // The key and spot are recomputed on every call, but the board below is created only once.
        // A later change to the settings therefore only affects the log text.
        var nendfullinfo = setting.GetNendInfo.GetFullInterInfo;
        if (nendfullinfo.GetTestMode == AdNendSettings.TestMode.ON)
        {
            nendfull_id.apiKey = "NEND_TEST_FULLBOARD_API_KEY";
            nendfull_id.spotID = "NEND_TEST_FULLBOARD_SPOT_ID";
        }
        else
        {
            nendfull_id.apiKey = nendfullinfo.GetOSInfo.GetApiKey;
            nendfull_id.spotID = nendfullinfo.GetOSInfo.GetSpotID.ToString();
        }

        if (nendfullboard == null)
        {
            nendfullboard = NendAdFullBoard.NewFullBoardAd(nendfull_id.spotID, nendfull_id.apiKey);
            Log("NendFull->apiKey->" + nendfull_id.apiKey + "/spotID->" + nendfull_id.spotID);
            // A null board leaves nendfullboard null, so a later NendFullInit call tries to create
            // it again, and NendFullShow does nothing until then.
            if (nendfullboard == null)
            {
                LogWarning("NendFull InitErr!\napikey----------->" + nendfull_id.apiKey + "/spotkey----------->" + nendfull_id.spotID);
                return;
            }
    
            // The lambdas forward each SDK event to the private handlers below. They are attached
            // before Load so the load result is not missed.
            nendfullboard.AdLoaded += (instance) =>
            {
                NendFullLoad(instance);
            };

            nendfullboard.AdFailedToLoad += (instance, type) =>
            {
                NendFullFailed(instance, type);
            };

            nendfullboard.AdShown += (instance) =>
            {
                NendFullShown(instance);
            };

            nendfullboard.AdClicked += (instance) =>
            {
                NendFullClicked(instance);
            };

            nendfullboard.AdDismissed += (instance) =>
            {
                NendFullDismissed(instance);
            };

            // Starts loading right after setup. The board is shown later by NendFullShow.
            nendfullboard.Load();
        }
    }

    /// <summary>
    /// Nendフルインステ広告の表示
    /// </summary>
    public void NendFullShow()
    {
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        // A null board is skipped silently, after any pending skip has already been used up above.
        if (nendfullboard != null)
        {
            nendfullboard.Show();
            // After a full-board ad is shown, the next interstitial show request of any SDK is
            // skipped once.
            IsExclusion = true;
        }
    }

    private void NendFullLoad(NendAdFullBoard instance)
    {
        //初期化が完了した時に呼ばれます。配置することが可能となります。
        Log("Nendフルインステ広告のロード完了イベントを受け取りました。");
    }

    /// <summary>
    /// Only logs the error type. No reload is attempted, so the board stays in whatever state the
    /// SDK leaves it.
    /// </summary>
    private void NendFullFailed(NendAdFullBoard instance, NendAdFullBoard.FullBoardAdErrorType type)
    {
        //初期化が失敗した時に呼ばれます。
        AdDebug.LogError("NendFullFailed-------------->" + type);
    }

    private void NendFullShown(NendAdFullBoard instance)
    {
        //広告が表示された時に呼ばれます。
    }

    private void NendFullClicked(NendAdFullBoard instance)
    {
        //広告がクリックされた時に呼ばれます。
    }

    private void NendFullDismissed(NendAdFullBoard instance)
    {
        //広告が閉じられた時に呼ばれます。
    }

    #endregion

    #region Imobile

    public void ImobileMovieShow(Action endaction)
    {
    }

    /// <summary>
    /// Imobile初期化
    /// </summary>
    public void ImobileNormalInit()
    {
        if (inter == null)
        {
            // Each Imobile variant gets its own child GameObject under this persistent object. The
            // null check makes repeated calls reuse it.
            inter = new GameObject().AddComponent<ImobileAdFullScreen>();
            inter.name = "ImobileInterstitial";
            inter.transform.parent = transform;
            // imobiledata comes from AdInit. Calling this init before AdInit would pass null
            // settings.
            inter.SetSettings(ImobileAdFullScreen.AdType.Interstitial, imobiledata);
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void ImobileNormalShow()
    {
        // The init check comes first here, so a pending IsExclusion skip is kept when Imobile was
        // never set up.
        if (inter == null)
        {
            LogWarning("AdManager----->ImobileInter Init Err");
            return;
        }

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        inter.Show();
    }

    /// <summary>
    /// ビッグインター
    /// </summary>
    private void ImobileBigInit()
    {
        if (biginter == null)
        {
            // Same construction as the normal interstitial, differing only in the object name and
            // AdType.BigInter.
            biginter = new GameObject().AddComponent<ImobileAdFullScreen>();
            biginter.name = "ImobileBigInterstitial";
            biginter.transform.parent = transform;
            biginter.SetSettings(ImobileAdFullScreen.AdType.BigInter, imobiledata);
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void ImobileBigShow()
    {
        // Init check before the skip check, the same order as ImobileNormalShow.
        if (biginter == null)
        {
            LogWarning("AdManager----->ImobileBig Init Err");
            return;
        }

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        biginter.Show();
    }

    /// <summary>
    /// ポップ売り広告
    /// </summary>
    public void ImobileTextPopupInit()
    {
        if (textpop == null)
        {
            // Third Imobile component, configured with AdType.TextPopup and the same imobiledata.
            textpop = new GameObject().AddComponent<ImobileAdFullScreen>();
            textpop.name = "ImobileTextPopup";
            textpop.transform.parent = transform;
            textpop.SetSettings(ImobileAdFullScreen.AdType.TextPopup, imobiledata);
        }
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void ImobileTextPopupShow()
    {
        // Same guard order as the other Imobile show methods.
        if (textpop == null)
        {
            LogWarning("AdManager----->ImobilePop Init Err");
            return;
        }

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        textpop.Show();
    }

    #endregion

    #region Zucks

    /// <summary>
    /// Zucks初期化
    /// </summary>
    void ZucksInit()
    {
        if (zucks_inter == null)
        {
            // Created once and parented under this object. Init receives the interstitial section
            // of the Zucks settings.
            zucks_inter = new GameObject().AddComponent<ZucksAdInterstitial>();
            zucks_inter.name = "ZucksAdInterstitial";
            zucks_inter.transform.parent = transform;
            zucks_inter.Init(setting.GetZucksInfo.インターステイシャル);
        }
    }

    /// <summary>
    /// Zucks広告を表示
    /// </summary>
    public void ZucksShow()
    {
        // Unlike most show methods, a missing Zucks component returns here without any warning.
        if (zucks_inter == null)
            return;

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        zucks_inter.Show();
    }


    #endregion
    /// <summary>
    /// GoodAdの初期化
    /// </summary>
    void GoodAdInit()
    {
        // The flag is set before the plugin call. GoodAdShow depends only on this flag to decide
        // whether the plugin is ready.
        if (!isgoodad_init)
        {
            isgoodad_init = true;
            // The plugin is given this GameObject.
            GoodAdPlugin.Init(this.gameObject);
            Log("GoodAd------>Init");
        }
    }

    /// <summary>
    /// GoodAdを表示
    /// </summary>
    public void GoodAdShow()
    {
        Log("GoodAd------>Show");
        // The init check comes before the skip check, so a pending skip is kept when GoodAd was
        // never set up.
        if (!isgoodad_init)
        {
            LogWarning("GoodAdShow------>Not Init Err");
            return;
        }
         
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        GoodAdPlugin.GoodAdShow();
    }

    void PlayGoodAdMovie()
    {
        Log("GoodAd動画再生");
        // Each of the three callbacks below forwards to the matching goodAdCallBack delegate only
        // when it is set. An unset delegate just leaves the log line.
        if (goodAdCallBack.playmovie != null)
            goodAdCallBack.playmovie();
    }

    void EndedGoodAdMovie()
    {
        Log("GoodAd動画終了");
        if (goodAdCallBack.endedmovie != null)
            goodAdCallBack.endedmovie();
    }

    void ReturnNoAd()
    {
        Log("GoodAd広告の取得に失敗しました");
        if (goodAdCallBack.failedad != null)
            goodAdCallBack.failedad();
    }

    #region Five

    /// <summary>
    /// フルアドの初期化
    /// </summary>
    void FiveAdInit()
    {
        // Guards against a second setup. isfive_init is reset to false on each failure below, so a
        // failed setup can be tried again.
        if (isfive_init)
            return;

        isfive_init = true;
        // An empty or null app ID stops setup before any config or object is made.
        if (string.IsNullOrEmpty(fiveparams.GetAppInfo.ID))
        {
            isfive_init = false;
            LogWarning("Fiveの初期化失敗---->appidが入っていません！！");
            return;
        }

        //Fiveの設定
        if (fiveadconfig == null)
            fiveadconfig = new FiveAdConfig(fiveparams.GetAppInfo.ID);

        //isTestがTrueだった場合はER1.gilでエラーになっても処理が行われます。返り値をすべて処理しなくなるのでご注意ください。
        bool istest = fiveparams.GetAppInfo.IsTestMode;
        istest = false;
        if (string.IsNullOrEmpty(fiveparams.GetAppInfo.ID) && istest == false)
        {
            isfive_init = false;
            LogWarning("Fiveの初期化失敗---->appidが入っていません！！");
            return;
        }
        Log("appid------>"+ fiveparams.GetAppInfo.ID);
        if (fiveadconfig != null)
        {
            // Formats collect up to two entries here: the interstitial orientation when it is
            // enabled, and at most one W320_H180. For example, three rect entries with only the
            // second enabled still add W320_H180 once, because of the break.
            fiveadconfig.isTest = istest;
            
            ///////インタースティシャル広告を表示するのでBigかSmallか設定
            if (fiveparams.GetInterInfo.IsCreate)
                fiveadconfig.formats.Add(fiveparams.GetInterInfo.GetOrientation);

            ///////矩形バナーを生成するか判定して要素を入れる
            for(int i = 0; i < fiveparams.GetRectansInfo.Count; i++)
            {
                if (fiveparams.GetRectansInfo[i].GetData.IsCreate)
                {
                    fiveadconfig.formats.Add(FiveAdFormat.W320_H180);
                    break;
                }
            }
        }

        // The Five object is created even when no format was added. FiveAd.Initialize needs its
        // GameObject.
        fiveadobj = new GameObject("Five").AddComponent<FiveAdObject>();
         fiveadobj.transform.parent = transform;

        if (fiveadconfig != null)
        {
            FiveAd.Initialize(fiveadconfig, fiveadobj.gameObject);
            // Automatic loading is switched on right after Initialize, within this same setup
            // call.
            FiveAd.EnableLoading(true); //自動ローディング機能を有効にする
        }


        //フルアドの機能を使う場合はインスタンス作るだけでオッケー
        Log("FiveAd------>Init"); 
    }

    /// <summary>
    /// 矩形バナーの数が増えた場合に呼びます
    /// </summary>
    public void AddFiveRectan()
    {
        //Fiveの設定
        if (fiveadconfig == null)
            fiveadconfig = new FiveAdConfig(fiveparams.GetAppInfo.ID);

        if (fiveadconfig != null)
        {
            // Appends one more W320_H180 entry per call to the same config that FiveAdInit passed
            // to FiveAd.Initialize.
            fiveadconfig.formats.Add(FiveAdFormat.W320_H180);
        }
    }

    /// <summary>
    /// Five広告(矩形バナー)
    /// </summary>
    /// <param name="adtag">表示数などの公開時固定パラメータとして使用</param>
    public void FiveRectanShow(string adtag)
    {
        // Only logs. adtag appears only in the log text.
        AdDebug.Log("FiveRectan---------->" + adtag);
        AdDebug.Log("FiveRectan-------------------->Show");
    }
    /// <summary>
    /// Five広告(矩形バナー)を非表示
    /// </summary>
    public void FiveRectanHide()
    {
        AdDebug.Log("FiveRectan-------------------->Hide");
    }

    /// <summary>
    /// フル広告(全画面広告)を表示
    /// </summary>
    public void FiveShow()
    {
        // Fails when FiveAdInit never completed, or when a missing slot ID cleared the flag
        // earlier.
        if (isfive_init == false)
        {
            LogWarning("Fiveの初期化失敗！！");
            return;
        }
        
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        //指定したSlot IDでインタースティシャル広告を生成する
        //生成したインタースティシャルへのポインタを取得する byはインタースティシャルのインスタンス作る時に使う
        var slotid = fiveparams.GetInterInfo.GetSlotID;
        // An empty slot ID also clears isfive_init, so every later FiveShow stops at the first
        // guard until FiveAdInit succeeds again.
        if (string.IsNullOrEmpty(slotid))
        {
            isfive_init = false;
            LogWarning("Fiveの初期化失敗---->slotidが入っていません！！");
            return;
        }
        // A new interstitial object is built on every call. Its load completes later, and the
        // listener's OnFiveAdLoad shows it then.
        FiveAdInterstitial inter = new FiveAdInterstitial(slotid);
        // リスナーの設定
        inter.SetListener(new myFiveAdListener());
        // インスタンスにローディングを要求する
        inter.LoadAd();
        // The state is read right after LoadAd. A LOADED result is shown here at once, and a
        // still-loading ad is left to the listener's OnFiveAdLoad.
        if (inter.GetState() == FiveAdState.LOADED)
        {
            // インスタンスの広告を表示する
            bool result = inter.Show();
            // A false result from Show is not logged or retried.
            if (result == true)
            {
                Log("FiveInterstitial------>Show");
            }
        }
        else if (inter.GetState() == FiveAdState.ERROR)
        {
            // 不正な状態になったインスタンスは明示的に作り直す
            inter = new FiveAdInterstitial(slotid);
            inter.LoadAd();
            LogError("FiveInterstitial------>Err");
        }
    }

    /// <summary>
    /// Nested listener for Five interstitials. OnFiveAdLoad casts its argument to
    /// FiveAdInterstitial, so this listener must only be attached to interstitial instances.
    /// </summary>
    public class myFiveAdListener : FiveAdListener
    {
        // FiveAdListenerを継承し、デリゲートメソッドをオーバーライドする

        // ローディング完了時に呼ばれる
        public void OnFiveAdLoad(FiveAdInterface f) { ((FiveAdInterstitial)f).Show(); }

        // エラーが発生した時に呼ばれる
        public void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode)
        {
            // Each known error code writes a fixed error line. Codes not listed pass through with
            // no log.
            switch (errorCode)
            {
                case FiveAdErrorCode.NETWORK_ERROR:
                    AdDebug.LogError("ネットワーク接続エラー");
                    break;
                case FiveAdErrorCode.NO_CACHED_AD:
                    AdDebug.LogError("キャッシュされた広告が存在しない");
                    break;
                case FiveAdErrorCode.NO_FILL:
                    AdDebug.LogError("表示できる広告在庫がない");
                    break;
                case FiveAdErrorCode.BAD_APP_ID:
                    AdDebug.LogError("アプリケーションIDの指定が誤っている");
                    break;
                case FiveAdErrorCode.STORAGE_ERROR:
                    AdDebug.LogError("保存先ストレージのエラー");
                    break;
                case FiveAdErrorCode.INTERNAL_ERROR:
                    AdDebug.LogError("その他のエラー");
                    break;
                case FiveAdErrorCode.UNSUPPORTED_OS_VERSION:
                    AdDebug.LogError("対象外のOSバージョン");
                    break;
                case FiveAdErrorCode.INVALID_STATE:
                    AdDebug.LogError("広告オブジェクトの使い方が不正");
                    break;
                case FiveAdErrorCode.BAD_SLOT_ID:
                    AdDebug.LogError("Slot ID の指定が誤っている");
                    break;
                case FiveAdErrorCode.SUPPRESSED:
                    AdDebug.LogError("設定により抑制された");
                    break;
            }
        }

        // 広告がクリックされた時に呼ばれる (※ インプレッションの計測はこのタイミングではありません

        public void OnFiveAdClick(FiveAdInterface f)
        {
            //広告をクリック入った時に一瞬Awakeが走り、BGM消したり消さなかったりしてしまうため
            //ゲームが界股上でAwakeするように広告にチェックを付け次クリックされた時に
            //ゲームに戻って来た時にも一瞬Awakeが走りBGMが再生始めるので広告クリック時の特殊処理
            IsExclusion = true;
        }

        // 広告ビューを閉じた時に呼ばれる
        // このメソッドを実装しない場合のロジックはAndroid/iOSでそれぞれ挙動が異なる。
        // Android -> 広告ビュー内でfinishが実行される
        // iOS     -> 広告ビュー内でclose,dismissViewControllerが実行される
        public void OnFiveAdClose(FiveAdInterface f) { }

        // 広告の再生が始まった時に呼ばれる
        // 動画により取得によってロード時の音声再生を一時停止した場合などに音声再生を戻すなどの実装に利用できる
        public void OnFiveAdStart(FiveAdInterface f) { }

        // 広告が裏にまわった時に呼ばれる
        public void OnFiveAdPause(FiveAdInterface f)
        {
            // When the ad goes to the background, the skip flag is set, so the next interstitial
            // show request is skipped once.
            IsExclusion = true;
        }

        // 広告が前にだった時に呼ばれる
        public void OnFiveAdResume(FiveAdInterface f) { }

        // 動画広告が最後まで再生され視聴した時に呼ばれる
        public void OnFiveAdViewThrough(FiveAdInterface f) { }

        // 動画広告のリプレイボタンが押され、
        // 既に一度視聴している広告が再生され始めた時に呼ばれる
        public void OnFiveAdReplay(FiveAdInterface f) { }

    }

    #endregion
    #region Movie

    /// <summary>
    /// 動画広告
    /// </summary>
    void MovieInit()
    {
        // The mapping is exact and case-sensitive. An unknown or empty "moviemode" falls to Maio,
        // so "Vungle" with a capital letter gives Maio.
        var movie_type = Act.ActData.GetString("moviemode");
        if (movie_type == "adfurikun")
            MovieType = AdMovieType.Adfurikun;
        else if (movie_type == "maio")
            MovieType = AdMovieType.Maio;
        else if(movie_type == "unityads")
            MovieType = AdMovieType.UnityAds;
        else if (movie_type == "vungle")
            MovieType = AdMovieType.Vungle;
        else
            MovieType = AdMovieType.Maio;

        Log("MovieType->" + MovieType);
        // An "adfurikun" setting is logged as Adfurikun above, then run as UnityAds from here on.
        if (MovieType == AdMovieType.Adfurikun)
            MovieType = AdMovieType.UnityAds;

        // Only the SDK for the chosen type is set up. MovieType is already final when this check
        // runs.
        if (MovieType == AdMovieType.Maio)
            MaioInit();
        else if (MovieType == AdMovieType.Vungle)
            VungleInit();
        
        // UnityAds is set up for every movie type, because MoreAppShow and UnityAdsShow use it
        // regardless of MovieType.
        UnityAdsInit();
    }

    /// <summary>
    /// 動画再生
    /// </summary>
    public void MovieShow()
    {
        // Nothing plays, and the skip flag is left untouched, when the current SDK reports no ad
        // ready.
        if (!IsMovie)
            return;

        if (MovieType == AdMovieType.Adfurikun)
        {
            if (adfurikun != null)
            {
                // Clears readiness before playing. The setter stores this only for the Adfurikun
                // and Vungle types.
                IsMovie = false;
                adfurikun.Play();
            }
        }
        else if (MovieType == AdMovieType.Maio)
        {
            MaioShow();
        }
        else if (MovieType == AdMovieType.UnityAds)
        {
            // This calls UnityAdsUtility directly rather than UnityAdsShow, so no PLAY event is
            // raised on this path.
            UnityAdsUtility.UnityAdsShow();
        }
        else if (MovieType == AdMovieType.Vungle)
        {
            VungleMovieShow();
        }

        // Set after every dispatch, whether or not the SDK actually played, so the next
        // interstitial show request is skipped once.
        IsExclusion = true;
    }

    /// <summary>
    /// OnMovieEventをReleaseするのに使ってください
    /// </summary>
    public void MovieDispose()
    {
        // Setting the static event to null removes every subscriber, including those added by
        // other objects.
        OnMovieEvent = null;
    }

    /// <summary>
    /// 再生準備が出来ているかどうか
    /// </summary>
    public static bool IsMovie
    {
        get
        {
            // UnityAds and Maio readiness is asked of the SDK on each read. Adfurikun and Vungle
            // readiness comes from the ismovie field set by their callbacks.
            if (MovieType == AdMovieType.Adfurikun)
                return ismovie;
            else if (MovieType == AdMovieType.UnityAds)
                return UnityAdsUtility.IsReady();
            else if (MovieType == AdMovieType.Maio)
                return Maio.CanShow();
            else if(MovieType == AdMovieType.Vungle)
                return ismovie;
            else
                return false;
        }
        // Writes are kept only for the Adfurikun and Vungle types. For UnityAds and Maio the value
        // is dropped, because the getter asks the SDK.
        private set
        {
            if (MovieType == AdMovieType.Adfurikun)
                ismovie = value;
            else if(MovieType == AdMovieType.Vungle)
                ismovie = value;
        }
    }

    #region Unityads

    void UnityAdsInit()
    {
        // Connects the UnityAds failure, skip and finish callbacks to the handlers below, which
        // turn them into OnMovieEvent states.
        UnityAdsUtility.SetUnityAdsEventFailed(UnityAdsEventFailed);
        UnityAdsUtility.SetUnityAdsEventSkipped(UnityAdsEventSkipped);
        UnityAdsUtility.SetUnityAdsEventFinished(UnityAdsEventFinished);

        // LOAD_COMPLETE is raised right away at init, so only listeners subscribed before Init
        // runs see it.
        if (OnMovieEvent != null)
            OnMovieEvent("unityads", MovieState.LOAD_COMPLETE, null);
    }

    public void UnityAdsShow()
    {
        // PLAY is raised only when UnityAdsUtility reports that the show started.
        if (UnityAdsUtility.UnityAdsShow())
        {
            if (OnMovieEvent != null)
                OnMovieEvent("unityads", MovieState.PLAY, null);
        }
    }

    public void UnityAdsShow_Rewarded()
    {
        // Same as UnityAdsShow but uses the rewarded placement call. It also ignores IsExclusion.
        if (UnityAdsUtility.UnityAdsShow_Rewarded())
        {
            if (OnMovieEvent != null)
                OnMovieEvent("unityads", MovieState.PLAY, null);
        }
    }

    /// <summary>
    /// This handler and the two below map UnityAds callbacks to FAILD, SKIP and FINISH with no
    /// payload.
    /// </summary>
    void UnityAdsEventFailed()
    {
        if (OnMovieEvent != null)
            OnMovieEvent("unityads", MovieState.FAILD, null);
    }

    void UnityAdsEventSkipped()
    {
        if (OnMovieEvent != null)
            OnMovieEvent("unityads", MovieState.SKIP, null);
    }

    void UnityAdsEventFinished()
    {
        if (OnMovieEvent != null)
            OnMovieEvent("unityads", MovieState.FINISH, null);
    }

    #endregion

    #region Adfurikun
    public AdfurikunMovie GetAdfurikun
    {
        get { return adfurikun; }
    }
    /// <summary>
    /// Creates the Adfurikun component once under this object, attaches all six callbacks, and then
    /// starts it with the configured app ID.
    /// </summary>
    private void AdfurikunInit()
    {
        Debug.Log("adfurikun--------------->InitStart");
        if (adfurikun == null)
        {
            Debug.Log("adfurikun--------------->GetStart");
            adfurikun = new GameObject().AddComponent<AdfurikunMovie>();
            adfurikun.transform.parent = transform;
            adfurikun.name = "AdfurikunMovie";
            adfurikun.OnNotPrepared += NotPrepared;
            adfurikun.OnPrepareSuccess += PrepareSuccess;
            adfurikun.OnStartPlaying += StartPlaying;
            adfurikun.OnFinishedPlaying += FinishedPlaying;
            adfurikun.OnFailedPlaying += FailedPlaying;
            adfurikun.OnAdClose += AdClose;
            adfurikun.Init(setting.GetAdfurikunInfo.GetAppID);
        }
    }

    public void AdfurikunShow()
    {
        // A missing component is skipped silently.
        if (adfurikun == null)
            return;

        adfurikun.Play();
    }

    void NotPrepared(string appid,string adnetworkkey,string log)
    {
        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.NOT_LOAD, log);
    }

    /// <summary>
    /// 準備成功
    /// </summary>
    void PrepareSuccess(string appid, string adnetworkkey,string log)
    {
        // Marks the ad as playable. The setter only keeps this value when MovieType is Adfurikun
        // or Vungle.
        IsMovie = true;

        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.LOAD_COMPLETE, log);
    }

    void StartPlaying(string appid, string adnetworkkey,string log)
    {
        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.PLAY, log);
    }

    void FinishedPlaying(string appid, string adnetworkkey,string log)
    {
        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.FINISH, log);
    }

    void FailedPlaying(string appid, string adnetworkkey,string log)
    {
        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.FAILD, log);
    }

    void AdClose(string appid, string adnetworkkey,string log)
    {
        if (OnMovieEvent != null)
            OnMovieEvent(MovieType == AdMovieType.Adfurikun ? "adfurikun" : "maio", MovieState.CLOSE, log);
    }
    #endregion

    #region Maio


    /// <summary>
    /// Maioを初期化
    /// </summary>
    private void MaioInit()
    {
        // Runs once. ismaioinit is set only after Maio.Start, so a failed attempt can be tried
        // again.
        if (ismaioinit)
            return;

        maio = setting.GetMaioInfo;
        var mediaid = maio.GetAccount.GetMediaID;
        // A missing media ID stops setup before any handler is attached or Start is called.
        // MaioShow then stays blocked by its init guard.
        if (string.IsNullOrEmpty(mediaid))
        {
            LogWarning("Adinter------------------>MaioID Err!!!");
            return;
        }
        //イベントハンドラ設定
        Maio.OnInitialized += MaioInitialized;
        Maio.OnStartAd += MaioStartAd;
        Maio.OnFinishedAd += MaioFinishedAd;
        Maio.OnClickedAd += MaioClickedAd;
        Maio.OnClosedAd += MaioClosedAd;
        Maio.OnFailed += MaioFailed;

        //開始
        Maio.Start(mediaid);

        ismaioinit = true;
        Log("Adinter------------------>Init");
    }

    /// <summary>
    /// Maio広告を再生
    /// </summary>
    public void MaioShow()
    {       
        // Passes null so that the default spot is used.
        MaioShow(null);
    }

    /// <summary>
    /// Maio広告を再生
    /// </summary>
    /// <param name="spottag">広告を出し分けするためのタグ　そのままだと通常のタグが表示される</param>
    public void MaioShow(string spottag)
    {
        if (!ismaioinit)
        {
            AdDebug.LogWarning("Maioの初期化が出来ていません！！！");
            return;
        }
        Log("Adinter------------------>MaioShow");

        // A null or empty tag shows the default spot. Any other tag is looked up in the Maio
        // account settings, and that spot plays only if Maio reports it can show.
        if (string.IsNullOrEmpty(spottag))
        {
            //メインとなるタグで広告を表示するとき
            if (Maio.CanShow())
                Maio.Show();
        }
        else
        {
            //違うタグで広告を出したいとき
            var otherid = maio.GetAccount.GetOtherSpotID(spottag);
            if (Maio.CanShow(otherid))
                Maio.Show(otherid);
        }
    }

    void MaioInitialized()
    {

        Log("Maio.OnInitialized()");
        // Maio's initialisation is reported to listeners as LOAD_COMPLETE.
        if (OnMovieEvent != null)
            OnMovieEvent("maio", MovieState.LOAD_COMPLETE, null);
    }

    void MaioStartAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnStartAd('{0}')", zoneid);
        if (OnMovieEvent != null)
            OnMovieEvent("maio", MovieState.PLAY, null);
    }

    void MaioFinishedAd(string zoneid, int playtime, bool skipped, string rewardParam)
    {
        // FINISH is raised only for an ad watched to the end. A skipped ad produces no FINISH
        // event; the close handler still runs when the ad closes.
        AdDebug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneid, playtime, skipped, rewardParam);
        //スキップされてないなら終了したよメッセージを送る
        if (!skipped && OnMovieEvent != null)
            OnMovieEvent("maio", MovieState.FINISH, null);
    }

    void MaioClickedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClickedAd('{0}')", zoneid);
    }

    void MaioClosedAd(string zoneid)
    {
        AdDebug.LogFormat("Maio.OnClosedAd['{0}']", zoneid);
        // Raised whether or not the ad was finished or skipped.
        if (OnMovieEvent != null)
            OnMovieEvent("maio", MovieState.CLOSE, null);
    }

    void MaioFailed(string zoneid, Maio.FailReason reason)
    {
        // The fail reason object itself is passed as the event payload, unlike the other handlers,
        // which pass null.
        ismaiofaild = true;
        if (OnMovieEvent != null)
            OnMovieEvent("maio", MovieState.FAILD, reason);
        MaioFailedType(reason);
        AdDebug.LogFormat("Maio.OnFailed({0}, {1})", zoneid == null ? "null" : "'" + zoneid + "'", reason);
    }

    /// <summary>
    /// 失敗したタイプ
    /// </summary>
    /// <param name="reason"></param>
    void MaioFailedType(Maio.FailReason reason)
    {
        // Each reason case is empty. The switch only records what each reason means and takes no
        // action.
        switch (reason) 
        {
            case Maio.FailReason.Internal:
                //広告の準備に失敗しています
                break;

            case Maio.FailReason.AdStockOut:
                //広告の在庫が切れています
                break;

            case Maio.FailReason.NetworkConnection:
                //ネットワークの接続に失敗しています
                break;

            case Maio.FailReason.NetworkClient:
                //再生に使用されるSDKのバージョンが古い
                break;

            case Maio.FailReason.NetworkServer:
                //ネットワークの障害
                break;

            case Maio.FailReason.Sdk:
                //SDKバージョンが不正
                break;

            case Maio.FailReason.DownloadCancelled:
                //ダウンロードジャンプ版広告の動画終了前スキップ
                break;

            case Maio.FailReason.VideoPlayback:
                //動画の再生の失敗
                break;
        }
    }
    #endregion

    #region Vungle

    /// <summary>
    /// vungleの初期化
    /// </summary>
    void VungleInit()
    {
        ///	各配信オプションをセットアップする。
        ///
        ///	配信オプションの一覧:
        ///	IncentivizedText: 収益化する広告下部に表示される文章
        ///	incentivized:複数のビデオ優先順位に基づいて順番に広告を再生し、報酬付き広告を再生する。
        ///	orientation: デフォルトでは自動回転を構成し、アプリケーションで指定された自動回転機能を使用する
        ///	flexViewCloseTime: 秒(float型)単位の待機時間。flexViewで広告を表示するという選択肢がある場合利用する
        ///	ordinal: 同時に再生される同種の広告の数。通常時は1と指定する。可能な値は1、2、3のみ。
        ///	ForceOrientation: Portrait（0）、またはLandscape（1）そのため、回転の設定を授受優先できます。もし、Left（2）Right（3）は、アンドロイド上でOrientation.AutoRotateのサポートが必要です
        ///NOTE : Xiaomi devices ignore the autoRotate setting, and use whatever rotation is selected via the back button.

        vungleoptions.Clear();
        // The options are rebuilt from scratch on each call. VungleInit runs again after every
        // finished ad.
        vungleoptions["incentivized"] = true;
        vungleoptions["matchVideo"] = true;
        vungleoptions["autoRotate"] = false;

        // The event handlers are attached only on the first call. Without this guard, every
        // re-init after a finished ad would attach them again and duplicate each event.
        if (!vunglefirstinit)
        {
            Vungle.adPlayableEvent += OnVungleAdPlayable;
            Vungle.onAdStartedEvent += OnVungleAdStart;
            Vungle.onAdFinishedEvent += OnVungleAdFinished;
            Vungle.onLogEvent += OnVungleAdLogEvent;
            vunglefirstinit = true;
        }

        // Both platform IDs are passed to init on every call, with an empty third argument.
        Vungle.init(setting.GetVungleInfo.GetAndroidID, setting.GetVungleInfo.GetiOSID, string.Empty);
    }

    /// <summary>
    /// vungle広告の一時停止
    /// </summary>
    void VunglePause(bool pausestatus)
    {
        // true calls Vungle.onPause, and false calls Vungle.onResume.
        if (pausestatus)
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }

    private void OnVungleAdPlayable(bool loaded)
    {
        // Stores availability for the IsMovie getter. It is stored only while MovieType is Vungle
        // or Adfurikun.
        IsMovie = loaded;
        if (loaded)
        {
            if (OnMovieEvent != null)
                OnMovieEvent("vungle", MovieState.LOAD_COMPLETE, null);
        }
        else
        {
            if (OnMovieEvent != null)
                OnMovieEvent("vungle", MovieState.FAILD, null);
        }
    }

    private void OnVungleAdStart()
    {
        if (OnMovieEvent != null)
            OnMovieEvent("vungle", MovieState.PLAY, null);
    }

    private void OnVungleAdFinished(AdFinishedEventArgs args)
    {
        // Vungle is re-initialised before FINISH is sent, rebuilding the play options while the
        // event handlers stay attached only once.
        VungleInit();
        if (OnMovieEvent != null)
            OnMovieEvent("vungle", MovieState.FINISH, null);
    }

    private void OnVungleAdLogEvent(string log)
    {
        // SDK log lines are forwarded to listeners as MovieState.LOG with the text as payload.
        if(OnMovieEvent != null)
            OnMovieEvent("vungle", MovieState.LOG, log);
    }

    /// <summary>
    /// vungle広告を再生
    /// </summary>
    public void VungleMovieShow()
    {
        // Plays with the options built in VungleInit. Readiness is not checked here; MovieShow
        // checks it through IsMovie.
        Vungle.playAdWithOptions(vungleoptions);
    }

    #endregion
    #endregion

    #region Admob

    void AdmobInit()
    {
        if (admobinter == null)
        {
            // Created once as a child at the local origin, then configured with both the test-ID
            // info and the interstitial info from settings.
            admobinter = new GameObject().AddComponent<AdmobInterstitial>();
            admobinter.name = "AdmobInterstitial";
            admobinter.transform.parent = transform;
            admobinter.transform.localPosition = Vector3.zero;
            admobinter.Init(setting.GetAdmobInfo.GetTestIDInfo,setting.GetAdmobInfo.GetInterstitialInfo);
        }
    }

    /// <summary>
    /// Admob広告を表示
    /// </summary>
    public void AdmobShow()
    {
        // The init check comes first, so a pending skip is kept when Admob was never set up.
        if (admobinter == null)
        {
            AdDebug.LogWarning("Admobインタースティシャルの初期化が出来ていません！！！");
            return;
        }

        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        admobinter.Show();
    }
    #endregion

    #region Fluct

    void FluctInit()
    {
        var fluctinfo = setting.GetFluctInfo;
        if (fluctinste != null)
            fluctinste = null;

        // Builds an interstitial from the GoogleMobileAds API with the configured ID. Every
        // handler is attached to this new object.
        fluctinste = new InterstitialAd(fluctinfo.インタースティシャル.GetID);

        fluctinste.OnAdLoaded += FluctHandleAdLoaded;
        fluctinste.OnAdFailedToLoad += FluctHandleAdFailedToLoad;
        fluctinste.OnAdOpening += FluctHandleAdOpened;
        fluctinste.OnAdClosed += FluctHandleAdClosed;
        fluctinste.OnAdLeavingApplication += FluctHandleAdLeftApplication;

        // Each configured test device ID is added to the request before the load is started.
        var adbuilder = new AdRequest.Builder();
        for (int i = 0; i < fluctinfo.テスト端末ID.Count; i++)
        {
            adbuilder.AddTestDevice(fluctinfo.テスト端末ID[i]);
        }
        fluctinste.LoadAd(adbuilder.Build());
    }

    void FluctHandleAdLoaded(object sender, EventArgs args)
    {
        Log("Fluct->インタースティシャルのロード完了");
        // This handler and the failure handler below keep isfluctload in step with the latest load
        // result.
        isfluctload = true;
    }

    void FluctHandleAdFailedToLoad(object sender, EventArgs args)
    {
        Log("Fluct->インタースティシャルロード失敗");
        isfluctload = false;
    }

    void FluctHandleAdOpened(object sender, EventArgs args)
    {
        Log("Fluct->インタースティシャルがクリックされました");
    }

    void FluctHandleAdClosed(object sender, EventArgs args)
    {
        Log("FluctInter->アプリケーション戻ってきました");

        // After a close, the used interstitial is destroyed and a fresh one is built and loaded
        // for the next show.
        FluctDestroy();
        FluctInit();
    }

    void FluctHandleAdLeftApplication(object sender, EventArgs args)
    {
        Log("FluctInter->アプリケーションを中断しました");
    }

    public void FluctShow()
    {
        // The skip check comes before the null check, so a skip is used up even without a Fluct
        // instance.
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }

        if (fluctinste == null)
            return;

        fluctinste.Show();
    }

    void FluctDestroy()
    {
        if (fluctinste != null)
            fluctinste.Destroy();
    }


    #endregion


    #region Debug

    /// <summary>
    /// ログ出力
    /// </summary>
    /// <param name="message"></param>
    void Log( object message )
    {
        // This wrapper and the two below send all messages through AdDebug.
        AdDebug.Log( message );
    }

    /// <summary>
    /// エラーログ出力
    /// </summary>
    /// <param name="message"></param>
    void LogError( object message )
    {
        AdDebug.LogError( message );
    }

    /// <summary>
    /// ワーニングログ出力
    /// </summary>
    /// <param name="message"></param>
    void LogWarning( object message )
    {
        AdDebug.LogWarning( message );
    }

    #endregion

    /// <summary>
    /// コールバック用のやつら
    /// </summary>
	public struct GoodAdCallBack
    {
        ////ムービーが再生されたとき
        public System.Action playmovie;
        ////ムービーが完了したとき
        public System.Action endedmovie;
        ////動画の取得に失敗
        public System.Action failedad;
    }
}
