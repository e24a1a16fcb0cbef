/*
 * Runs the opening scene: Start fades in with the opening music, brings up the bottom toolbar and
 * shows the first opening text. Back presses then advance opening_cnt. The first runs CharacterIn,
 * which shows the two characters and the next text, and the second leaves for Stage01 through
 * GoStage01.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using ExitGames.Client.Photon;
using GameDataEditor;

public class Opening : GameManager
{

    /// <summary>
    /// 0 before the characters appear, 1 once CharacterIn has started, 2 after GoStage01. From 2
    /// on, back presses reach only the base handling.
    /// </summary>
    int opening_cnt;

    //オープニングイメージ
    public GameObject opening_hero;
    public GameObject opening_bba;

    protected override IEnumerator Start()
    {
        //黒い幕切り忘れないように
        screen.blocker.SetActive(true);
        //初期スクリーンを設定
        StartLocationSet(GameEngine.stage_num);
        yield return new WaitForSeconds(1.0f);
        //広告の初期化
        yield return StartCoroutine(AdsInit());
        //対象のBGM再生開始
        AudioController.PlayMusic("bgm_op");
        //ゲーム全体のフェードイン
        yield return StartCoroutine(MainFadeIn(2f));


        //タイトル表示
        yield return StartCoroutine(OpeningToolbar());
        UpscreenShow("TextShow", "upscreen");
        TextShow("Opening", 0);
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
        if (opening_cnt == 0)
        {
            StartCoroutine(CharacterIn());
        }
        else if (opening_cnt == 1)
        {
            GoStage01();
        }


    }


    private IEnumerator OpeningToolbar()
    {
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
        ui.tool.bottom.obj.SetActive(true);
        StartCoroutine(bottom_fade.FadeStart(0.5f));
        yield return new WaitForSeconds(0.5f);
    }

    private IEnumerator CharacterIn()
    {
        // The counter rises before the 2.5 s of waits, so a back press during them already goes to
        // GoStage01.
        opening_cnt += 1;
        AudioController.Play("comm_step");
        yield return new WaitForSeconds(0.5f);
        opening_hero.SetActive(true);
        opening_bba.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        UpscreenShow("TextShow", "upscreen");
        TextShow("Opening",4);

    }

    private void GoStage01()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);

        ScreenActive(false);
        opening_cnt += 1;
        AudioController.StopMusic(1f);
        // Music fades over 1 s while SceneMove loads Stage01.
        StartCoroutine(SceneMove("Stage01"));
    }
}
