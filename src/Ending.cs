/*
 * Runs the ending scene on top of GameManager. Start fades the scene in with the ending music,
 * then starts EndingEvent, which shows the two characters and the toolbar and raises clear_flg
 * with the ending text. After that, a back press plays ShowResult, which fades the characters out
 * and reveals the result panel, logo and buttons in timed steps. The home button then leaves for
 * the title scene through GoTitle. The tap, gimmick and location hooks add nothing here beyond the
 * base class.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;
using SimpleJSON;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Debug = UnityEngine.Debug;

//===============================================
//ゲームプレイ時の挙動をまとめたクラス
//===============================================
public class Ending : GameManager
{

    ///////////////////////
    //エンディング用
    /////////////////////
    //リザルト背景
    public GameObject result_obj;
    //リザルトテキスト
    public GameObject result_block;
    public GameObject result_text;
    public GameObject logo;
    public GameObject review;
    public GameObject report;
    public GameObject btnframe;
    //エンディングイメージ
    public GameObject ending_sky;
    public GameObject ending_mountain;
    public GameObject ending_front;
    public GameObject ending_hero;
    public GameObject ending_girl;

    /// <summary>
    /// The blocker goes up before any loading or fading. EndingEvent is started without being
    /// awaited, so Start finishes as soon as the fade-in does.
    /// </summary>
    protected override IEnumerator Start()
    {
        //黒い幕切り忘れないように
        screen.blocker.SetActive(true);
        StartLocationSet(GameEngine.stage_num);
        yield return new WaitForSeconds(1.0f);
        //広告の初期化
        yield return StartCoroutine(AdsInit());
        //対象のBGM再生開始
        AudioController.PlayMusic("bgm_ed");
        //ゲーム全体のフェードイン
        yield return StartCoroutine(MainFadeIn(2f));
        StartCoroutine(EndingEvent());
    }

    protected override void StageUpdate()
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string name3d = string.Empty;
        string name2d = string.Empty;

        if (obj3d != null)
        {
            name3d = obj3d.name;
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
        // clear_flg is raised only at the end of EndingEvent, so back presses during the
        // characters' entrance reach only the base handling.
        if (clear_flg)
        {
            StartCoroutine(ShowResult());
        }
    }

    private IEnumerator EndingToolbar()
    {
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
        ui.tool.bottom.obj.SetActive(true);
        StartCoroutine(bottom_fade.FadeStart(0.01f));
        yield return new WaitForSeconds(0.01f);
       
    }


    // リザルト画面でホーム選択
    public bool btn_limiter { get; set; }

    /// <summary>
    /// btn_limiter lets only the first tap through, and this class never sets it back to false, so
    /// later taps do nothing while the scene change runs.
    /// </summary>
    public void BtnHome()
    {
        if (!btn_limiter)
        {
            btn_limiter = true;
        GoTitle();
        }
    }

    /// <summary>
    /// EndingToolbar is started, not awaited. The 2 second wait that follows covers the characters'
    /// appearance before clear_flg lets a back press open the result.
    /// </summary>
    private IEnumerator EndingEvent()
    {
        AudioController.Play("comm_step");
        yield return new WaitForSeconds(0.5f);
        ending_hero.SetActive(true);
        ending_girl.SetActive(true);
        StartCoroutine(EndingToolbar());
        yield return new WaitForSeconds(2.0f);

        clear_flg = true;
        //クリア用
        UpscreenShow("TextShow", "upscreen");
        TextShow("Ending", -1);
    }

    /// <summary>
    /// Stops bgm_select, the track ShowResult starts, with a 2 second fade while SceneMove loads
    /// the title scene.
    /// </summary>
    private void GoTitle()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);

        ScreenActive(false);

        AudioController.Play("btn_start");
        AudioController.Stop("bgm_select", 2f);
        StartCoroutine(SceneMove("Title"));
    }

    /// <summary>
    /// Timeline from the back press: 0.5 s after the step sound the characters fade out. 3.5 s
    /// later the result background fades in as bgm_ed gives way to bgm_select. The logo follows 4.2
    /// s after that, and the buttons and text 2 s later, about 10.2 s in all.
    /// </summary>
    private IEnumerator ShowResult()
    {
        AudioController.Play("comm_step");
        yield return new WaitForSeconds(0.5f);
        ending_hero.GetComponent<TweenAlpha>().PlayReverse();
        ending_girl.GetComponent<TweenAlpha>().PlayReverse();
        yield return new WaitForSeconds(2.0f);

        yield return new WaitForSeconds(1.5f);
        result_obj.GetComponent<TweenAlpha>().PlayForward();
        AudioController.Play("bgm_select");
        AudioController.StopMusic(2f);
        yield return new WaitForSeconds(4.2f);
        logo.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        review.SetActive(true);
        report.SetActive(true);
        btnframe.SetActive(true);
        result_text.SetActive(true);
    }

   


}
