/*
 * Drives stage 1, a dressing puzzle: taps on named 3D objects arrive in Gimmic and are dispatched
 * by name to locker, mirror, item and door handlers. Progress lives in locker_flg, in the item
 * state checked with Contains, and in the inherited intro_flg and clear_flg. Cloth, boots and
 * umbrella are picked up as items. Wiping the muddy boots trades cloth and boots for item_boots_02
 * and enables the umbrella's collider, and the door then needs the umbrella. ClearEvent raises
 * clear_flg, and the next back press runs St01StageClear, which sends and saves the result and
 * shows the clear screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using System.Linq;
using SimpleJSON;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Manager01 : GameManager
{
    //st01
    public GameObject st01_cloth;
    public GameObject st01_boots;
    public GameObject st01_umbrella;
    public GameObject[] st01_locker01;
    public GameObject st01_mud;
    public TweenAlpha st01_girl;

    public GameObject event_fade;


    /// <summary>
    /// Tracks the mirror and locker visits: 0 none yet, 1 locker seen first, 3 mirror seen first, 2
    /// both seen in either order. The value picks which text Gimmic shows and whether BackBtnAction
    /// closes the locker.
    /// </summary>
    int locker_flg;

    /// <summary>
    /// ステージ遊び方用の変数はここに
    /// st01_*でオブジェクト名
    /// raw_*で画像
    /// </summary>

    protected override IEnumerator Start()
    {
        // Waits for the base start-up to finish before activating the upper screen's blocker and
        // showing intro text 0.
        yield return StartCoroutine(base.Start());

        up_screen.blocker.SetActive(true);
        //クリア用
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro", 0);
    }

    protected override void StageUpdate()
    { 
    }

    /// <summary>
    /// ギミックの分類わけ
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string name3d = string.Empty;
        string name2d = string.Empty;

        if(obj3d != null)
        {
            name3d = obj3d.name;
            switch (name3d)
            {
                // The open and close objects swap each other, so tapping whichever one is visible
                // flips the locker, with sound.
                case "St01_Locker01_Close":
                    St01_Locker01("open", true);
                    break;
                case "St01_Locker01_Open":
                    St01_Locker01("close", true);
                    break;

                case "St01_Up_Locker02_L_Close":
                    break;

                case "St01_Nameplate":
                    break;

                // Mirror first (flag 0) moves to 3 and shows text 14. After the locker (flag 1) it
                // moves to 2, shows text 4 and activates the closed locker object. At 2 or 3 the
                // tap does nothing more.
                case "Sc00_Mirror":
                    if (locker_flg == 1)
                    {
                        locker_flg = 2;
                        StartCoroutine(MirrorEvent());
                        st01_locker01[1].SetActive(true);
                    }
                    else if (locker_flg == 0)
                    {
                        locker_flg = 3;
                        StartCoroutine(MirrorEventSub());
                    }
                    break;

                // Locker first moves 0 to 1 with text 0; after the mirror, 3 moves to 2 with text
                // 16. In both orders the pair ends at 2 with st01_locker01[1] active.
                case "Sc00_Locker01":
                    if (locker_flg == 0)
                    {

                        StartCoroutine(Locker01Event());
                        locker_flg = 1;
                    }
                    else if (locker_flg == 3)
                    {
                        locker_flg = 2;
                        StartCoroutine(Locker01EventSub());
                        st01_locker01[1].SetActive(true);
                    }
                    break;
                case "St01_Cloth":
                    GetCloth();
                    break;

                case "St01_Boots":
                    GetBoots();
                    break;

                // Tapping the muddy boots does anything only once the cloth is held; see UseCloth.
                case "up_boots_mud":
                    UseCloth();
                    break;

                case "St01_Umbrella":
                    GetUmbrella();
                    break;


                case "St01_Door":
                    St01_Door();
                    break;

                default:
                    break;
            }
            
        }

        if (obj2d != null)
        {
            name2d = obj2d.name;
        }


    }

    public override void LocationEvent(int screen_num)
    {
        switch (screen_num)
        {
            case 0:

                break;
        }
    }



    public override void TapBtnAction()
    {
        base.TapBtnAction();
        switch (ui.text.text_gimmic)
        {
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();
        // The first back press only ends the intro by setting intro_flg. A later press with
        // clear_flg raised lowers it first, so St01StageClear starts just once.
        if (!intro_flg)
        {
            intro_flg = true;
        }
        else if (clear_flg) 
        {
            clear_flg = false;
            StartCoroutine(St01StageClear());
        }

        // Once locker_flg is 2, every back press returns the locker to its closed object,
        // silently.
        if (locker_flg == 2)
        {
            St01_Locker01("close", false);
        }

    }

    //--------------------------------------------------------------------------------------
    void GetCloth()
    {
        ItemGet("item_cloth_01", "on");
        st01_cloth.SetActive(false);
        UpscreenShow("item_cloth_01", "upscreen");
    }

    void GetBoots()
    {
        ItemGet("item_boots_01", "on");
        st01_boots.SetActive(false);
        UpscreenShow("item_boots_01", "upscreen");
    }

    void GetUmbrella()
    {
        ItemGet("item_umbrella_01", "on");
        st01_umbrella.SetActive(false);
        UpscreenShow("item_umbrella_01", "upscreen");
    }

    /// <summary>
    /// Index 0 is the open object and index 1 the closed one. Any other mode, including the
    /// default, only plays the sound when on_sound is set.
    /// </summary>
    void St01_Locker01(string mode = "toggle", bool on_sound = true)
    {
        if(on_sound) AudioController.Play("st01_locker");
        
        if (mode == "open")
        {
            st01_locker01[0].SetActive(true);
            st01_locker01[1].SetActive(false);
        }
        else if (mode == "close")
        {
            st01_locker01[0].SetActive(false);
            st01_locker01[1].SetActive(true);
        }
    }

    /// <summary>
    /// Both boots and cloth are spent. Enabling the umbrella's collider lets taps on it reach
    /// Gimmic as St01_Umbrella.
    /// </summary>
    void UseCloth()
    {
        if (item.item_state.Contains("item_cloth_01"))
        {
            ItemUse("item_boots_01");
            ItemUse("item_cloth_01");
            st01_umbrella.GetComponent<Collider>().enabled = true;
            StartCoroutine(CleanBoots());
        }
    }

    /// <summary>
    /// Toolbars and screen input are off during the 1.5 s wipe. The mud's collider is disabled
    /// first so it can't be tapped again, then item_boots_02 replaces the spent boots before text 8
    /// is shown.
    /// </summary>
    IEnumerator CleanBoots()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);

        ScreenActive(false);

        st01_mud.GetComponent<Collider>().enabled = false;
        st01_mud.GetComponent<TweenAlpha>().PlayForward();
        AudioController.Play("st01_wipe");
        yield return new WaitForSeconds(1.5f);
        ItemGet("item_boots_02", "off");

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();
        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 8);
    }

    /// <summary>
    /// Locker01Event, Locker01EventSub, MirrorEvent and MirrorEventSub share one shape. Each hides
    /// the toolbars and blocks the screen for 1.5 s, restores them, closes the upper screen, then
    /// shows a stage text: 0, 16, 4 and 14 respectively.
    /// </summary>
    IEnumerator Locker01Event()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);

        ScreenActive(false);

        yield return new WaitForSeconds(1.5f);

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();

        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 0);
    }

    IEnumerator Locker01EventSub()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);

        ScreenActive(false);

        yield return new WaitForSeconds(1.5f);

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();

        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 16);
    }

    IEnumerator MirrorEvent()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);

        ScreenActive(false);

        yield return new WaitForSeconds(1.5f);

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();

        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 4);
    }

    IEnumerator MirrorEventSub()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);

        ScreenActive(false);
        yield return new WaitForSeconds(1.5f);

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        UpscreenClose();

        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 14);
    }


    /// <summary>
    /// Without the umbrella the door shows text 12 and nothing changes. With it, the umbrella and
    /// the cleaned boots are spent and the clear sequence starts.
    /// </summary>
    void St01_Door()
    {
        if (item.item_state.Contains("item_umbrella_01"))
        {
            ItemUse("item_umbrella_01");
            ItemUse("item_boots_02");
            StartCoroutine(ClearEvent());
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage",12);
        }
    }

    /// <summary>
    /// Hides all three banners and sets btn.top_limiter before the top toolbar fades over 1 s. The
    /// girl's tween plays forward and back, 2 s each, then event_fade appears. 2 s later the bottom
    /// toolbar returns with clear_flg and ads_limiter raised and the clear text shown, about 7 s
    /// after the tap.
    /// </summary>
    IEnumerator ClearEvent()
    {
        ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
        ScreenActive(false);
        Singleton<AdManager>.Instance.BannerHide("上段バナー");
        Singleton<AdManager>.Instance.BannerHide("下段バナー");
        Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
        btn.top_limiter = true;
        StartCoroutine(top_fade.FadeReverse(1f));
        StartCoroutine(bottom_fade.FadeReverse(0.01f));
        yield return new WaitForSeconds(1f);
        AudioController.Play("comm_umbrella");
        st01_girl.PlayForward();
        yield return new WaitForSeconds(2f);
        st01_girl.PlayReverse();
        yield return new WaitForSeconds(2f);
        event_fade.SetActive(true);
        yield return new WaitForSeconds(2f);
        StartCoroutine(bottom_fade.FadeStart(0.01f));
        clear_flg = true;
        ads_limiter = true;
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
    }

    /// <summary>
    /// ステージのクリア時オリジナルで記述
    /// </summary>
    public IEnumerator St01StageClear()
    {
        // Rain and music fade over 1 s before the bottom toolbar fades out. ServerSend runs as its
        // own coroutine and is not awaited, so StageSave and ClearShow go ahead while it may still
        // be running.
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
        AudioController.Stop("bgm_rain", 1f);
        AudioController.StopMusic(1f);
        yield return new WaitForSeconds(1f);
        StartCoroutine(bottom_fade.FadeReverse(0.01f));

        StartCoroutine(clear.ServerSend());
        clear.StageSave();

        yield return StartCoroutine(ui.clear.ClearShow());

    }
}
