/*
 * Base MonoBehaviour for the stage scenes. On Awake it takes the stage number from the scene name
 * and splits the scene's text asset into lines. Start shows screen 1 behind the black blocker,
 * shows the banners, starts the music and fades the blocker out. Each frame, Update runs
 * StageUpdate and, while the screen is active, raycasts a tap in 3D and 2D and passes the hits to
 * the virtual Gimmic. Screens, close-ups, text lines and item slots are all switched by activating
 * child objects by name or index. SceneMove blocks input before fading out and loading the next
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//===============================================
//各シーン共通：スクリーン、アップ画面、テキスト、ツールバー、アイテム、クリアをまとめた基底クラス
//===============================================
public class GameManager : MonoBehaviour
{
    [Serializable]
    public class ScreenPart
    {
        //黒い幕（フェード）
        public GameObject blocker;
        //移動ボタンで巡るスクリーン（Screen_0N）
        public GameObject[] screens;
        //今のスクリーン番号
        public int now_screen;
    }

    [Serializable]
    public class UpScreenPart
    {
        //後ろのスクリーンへのタップを止める
        public GameObject blocker;
        //アップ画面とテキストウィンドウを名前で持つレイヤー
        public GameObject layer;
    }

    [Serializable]
    public class TextPart
    {
        public UILabel label;
        public GameObject btn_tap;
        public GameObject btn_back;
        //タップボタンで送った行のギミックタグ
        public string text_gimmic = string.Empty;
    }

    [Serializable]
    public class ToolPart
    {
        public GameObject obj;
        public GameObject btn_right;
    }

    [Serializable]
    public class ToolBar
    {
        public ToolPart top = new ToolPart();
        public ToolPart bottom = new ToolPart();
        public ToolPart action = new ToolPart();
        public ToolPart move = new ToolPart();
    }

    [Serializable]
    public class ClearPart
    {
        public GameObject obj;

        //クリアパネルを表示
        public IEnumerator ClearShow(float wait = -1)
        {
            // A wait of zero or less, such as the default -1, shows the panel at once.
            if (wait > 0)
            {
                yield return new WaitForSeconds(wait);
            }
            obj.SetActive(true);
            Debug.Log("clear panel");
        }
    }

    [Serializable]
    public class UIPart
    {
        public TextPart text = new TextPart();
        public ToolBar tool = new ToolBar();
        public ClearPart clear = new ClearPart();
    }

    [Serializable]
    public class ItemPart
    {
        //持っているアイテムの名前（アイテムバーの順）
        public List<string> item_state = new List<string>();
        //選択中のアイテム
        public string select = string.Empty;
        //アイテムバー（子がスロット）
        public GameObject bar;
    }

    [Serializable]
    public class BtnPart
    {
        //クリア中はトップバーを戻さない
        public bool top_limiter;
    }

    public ScreenPart screen = new ScreenPart();
    public UpScreenPart up_screen = new UpScreenPart();
    public UIPart ui = new UIPart();
    public ItemPart item = new ItemPart();
    public BtnPart btn = new BtnPart();
    public ClearManager clear;

    protected bool intro_flg;
    protected bool clear_flg;
    //クリア中はバナーを戻さない
    protected bool ads_limiter;

    /// <summary>
    /// Set to false by ScreenActive(false) in SceneMove; while it is false, Update ignores taps and
    /// MoveScreen does nothing.
    /// </summary>
    private bool screen_active = true;
    //シーンのテキスト：カテゴリ 番号 ギミック 最後の行か 本文
    private List<string[]> text_lines = new List<string[]>();
    /// <summary>
    /// Index in text_lines of the line on display; TextShow sets it and TapBtnAction reads it.
    /// </summary>
    private int text_now;

    protected virtual void Awake()
    {
        //ステージ番号はシーン名から（Stage03 は 3、ほかは 0）
        int.TryParse(SceneManager.GetActiveScene().name.Replace("Stage", ""), out GameEngine.stage_num);
        // The text asset must sit in a Resources folder under the scene's own name; if Load finds
        // none it returns null and the loop below throws.
        TextAsset text_asset = Resources.Load<TextAsset>(SceneManager.GetActiveScene().name);
        foreach (string line in text_asset.text.Split('\n'))
        {
            if (line.Trim() != string.Empty)
            {
                // A split count of 5 keeps the spaces inside the last field, so "intro 1 - 0 It is
                // raining" gives intro, 1, -, 0 and "It is raining".
                text_lines.Add(line.Trim().Split(new[] { ' ' }, 5));
            }
        }
    }

    protected virtual IEnumerator Start()
    {
        //黒い幕切り忘れないように
        screen.blocker.SetActive(true);
        //初期スクリーンを設定
        StartLocationSet(1);
        // The wait runs with the blocker still up, after LocationEvent has already fired for
        // screen 1.
        yield return new WaitForSeconds(1.0f);
        //広告の初期化
        yield return StartCoroutine(AdsInit());
        //ステージのBGMと雨
        AudioController.PlayMusic("bgm_stage");
        AudioController.Play("bgm_rain");
        //ゲーム全体のフェードイン
        yield return StartCoroutine(MainFadeIn(2f));
    }

    private void Update()
    {
        StageUpdate();
        //画面がアクティブな時だけ、タップしたものをギミックへ
        if (!screen_active || !Input.GetMouseButtonDown(0))
        {
            return;
        }
        RaycastHit hit;
        // The 3D cast follows the camera ray, while the 2D cast has a zero direction, so it only
        // finds a 2D collider under the tap point.
        Transform obj3d = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform : null;
        RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        // A RaycastHit2D that hits nothing has a null collider, so this check comes before its
        // transform is read.
        Gimmic(obj3d, hit2d.collider != null ? hit2d.transform : null);
    }

    protected virtual void StageUpdate()
    {
    }

    //タップしたものと同じ名前のアップ画面があれば開く
    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        // Only the 3D hit can open a close-up here, and only when a direct child of the layer has
        // its name; obj2d is not used.
        if (obj3d != null && up_screen.layer.transform.Find(obj3d.name) != null)
        {
            // Closing everything first leaves at most one close-up open.
            UpscreenClose();
            UpscreenShow(obj3d.name, "upscreen");
        }
    }

    //スクリーンに着いた時
    public virtual void LocationEvent(int screen_num)
    {
    }

    //テキストを次の行へ送り、送った行のギミックタグを残す
    public virtual void TapBtnAction()
    {
        // Field 2 of the shown line is stored, with "-" meaning no tag. The tap button is only
        // active when field 3 is "0", so a following line is expected. TextShow then finds that
        // line by its category and number, and takes the first match if there are duplicates.
        string[] line = text_lines[text_now];
        ui.text.text_gimmic = line[2] == "-" ? string.Empty : line[2];
        string[] next = text_lines[text_now + 1];
        TextShow(next[0], int.Parse(next[1]));
    }

    //アップ画面を閉じて移動ボタンを戻す（クリア中はトップバーとバナーを戻さない）
    public virtual void BackBtnAction()
    {
        UpscreenClose();
        ui.tool.move.obj.SetActive(true);
        if (!btn.top_limiter)
        {
            ui.tool.top.obj.SetActive(true);
        }
        if (!ads_limiter)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
    }

    public void StartLocationSet(int screen_num)
    {
        // One digit is expected here: 1 gives "Screen_01".
        LocationMove("Screen_0" + screen_num);
    }

    public IEnumerator AdsInit()
    {
        AdManager.Instance.BannerShow("上段バナー");
        AdManager.Instance.BannerShow("下段バナー");
        yield return null;
    }

    //黒い幕を消す
    public IEnumerator MainFadeIn(float time)
    {
        // FadeReverse runs the blocker's alpha from 1 to 0 over the given seconds, then
        // deactivates it.
        yield return StartCoroutine(screen.blocker.GetComponent<ImageFade>().FadeReverse(time));
    }

    //黒い幕を下ろし、音楽を止めてシーンを読む
    public IEnumerator SceneMove(string scene_name)
    {
        // Input is blocked first, so no tap or move starts during the one-second fade; LoadScene
        // runs only after FadeStart finishes.
        ScreenActive(false);
        AudioController.StopMusic(1f);
        yield return StartCoroutine(screen.blocker.GetComponent<ImageFade>().FadeStart(1f));
        SceneManager.LoadScene(scene_name);
    }

    public void ScreenActive(bool active)
    {
        screen_active = active;
    }

    //アップ画面のレイヤーで名前の子を開く
    public void UpscreenShow(string up_name, string tag)
    {
        up_screen.blocker.SetActive(true);
        // Find only searches the layer's direct children by name; if the name is unknown it
        // returns null and this line throws.
        up_screen.layer.transform.Find(up_name).gameObject.SetActive(true);
        ui.text.btn_back.SetActive(true);
        Debug.Log(tag + ": " + up_name);
    }

    public void UpscreenClose()
    {
        // Every child of the layer is hidden, text windows included, and the label is cleared, so
        // the next TextShow starts blank.
        foreach (Transform up in up_screen.layer.transform)
        {
            up.gameObject.SetActive(false);
        }
        up_screen.blocker.SetActive(false);
        ui.text.btn_tap.SetActive(false);
        ui.text.btn_back.SetActive(false);
        ui.text.label.text = string.Empty;
        Debug.Log("upscreen closed");
    }

    //テキストを一行表示（index -1 はカテゴリの最初の行）、ブロックの最後の行だけ閉じるボタン
    public void TextShow(string category, int index)
    {
        // With index -1 any number matches, giving the category's first line. TextShow("intro", 2)
        // finds the first line whose first two fields are "intro" and "2". If nothing matches,
        // FindIndex gives -1 and the next line throws.
        text_now = text_lines.FindIndex(l => l[0] == category && (index < 0 || l[1] == index.ToString()));
        string[] line = text_lines[text_now];
        ui.text.label.text = line[4];
        // Field 3 is "0" for a line that continues, which shows the tap button, and "1" for the
        // last line of a block, which shows the back button; any other value shows neither.
        ui.text.btn_tap.SetActive(line[3] == "0");
        ui.text.btn_back.SetActive(line[3] == "1");
        Debug.Log("text: " + category + " " + line[1] + (line[2] == "-" ? "" : " [" + line[2] + "]") + " " + line[4]);
    }

    //アイテムを得る（"on" なら選択中に）
    public void ItemGet(string item_name, string select)
    {
        item.item_state.Add(item_name);
        // Slots light up in the order items are gained: the third item held lights the bar's child
        // at index 2, so the bar needs at least as many children as items held.
        item.bar.transform.GetChild(item.item_state.Count - 1).gameObject.SetActive(true);
        if (select == "on")
        {
            item.select = item_name;
        }
        Debug.Log("item got: " + item_name);
    }

    public void ItemUse(string item_name)
    {
        if (!item.item_state.Remove(item_name))
        {
            return;
        }
        // Since the list shifts down, using any item hides the last lit slot. With three items,
        // using the first leaves two and hides child 2. Remove only takes the first copy of a
        // duplicate name.
        item.bar.transform.GetChild(item.item_state.Count).gameObject.SetActive(false);
        if (item.select == item_name)
        {
            item.select = string.Empty;
        }
        Debug.Log("item used: " + item_name);
    }

    //アイテムバーのスロットをタップ
    public void ItemSelect(int slot)
    {
        // slot indexes item_state directly, so it must be below the number of items held; bar
        // children and list entries share their indexes.
        item.select = item.item_state[slot];
        Debug.Log("item selected: " + item.select);
    }

    //アクションボタン：選択中のアイテムのアップ画面
    public void ItemAction()
    {
        if (item.select != string.Empty)
        {
            UpscreenClose();
            UpscreenShow(item.select, "upscreen");
        }
    }

    //そのスクリーンだけを表示
    public void LocationMove(string screen_name)
    {
        // Every sibling of the first listed screen is switched, not only those in screens, so any
        // other child under that parent is hidden too.
        foreach (Transform s in screen.screens[0].transform.parent)
        {
            s.gameObject.SetActive(s.name == screen_name);
        }
        // The number is the last two characters of the name: "Screen_03" gives 3, which
        // LocationEvent then receives.
        screen.now_screen = int.Parse(screen_name.Substring(screen_name.Length - 2));
        Debug.Log("screen: " + screen_name);
        LocationEvent(screen.now_screen);
    }

    //移動ボタン（-1 左、1 右）
    public void MoveScreen(int dir)
    {
        if (!screen_active)
        {
            return;
        }
        int count = screen.screens.Length;
        // The current screen is the first active one in the array. The added count keeps the index
        // positive before the modulo: with 4 screens at index 0, dir -1 gives (0 - 1 + 4) % 4 = 3.
        int now = Array.FindIndex(screen.screens, s => s.activeSelf);
        LocationMove(screen.screens[(now + dir + count) % count].name);
    }

    //クリアパネルの次へ：次のステージ、Stage07 の次はエンディング
    public void ClearNext()
    {
        ui.clear.obj.SetActive(false);
        // stage_num 0 loads "Stage01" and 3 loads "Stage04"; 7 or more loads "Ending".
        StartCoroutine(SceneMove(GameEngine.stage_num < 7 ? "Stage0" + (GameEngine.stage_num + 1) : "Ending"));
    }
}
