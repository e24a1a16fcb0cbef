/*
 * Runs one stage as a puzzle. Gimmic takes each tapped object and dispatches on its name to
 * handlers that add or consume inventory entries with ItemGet and ItemUse and show text pages with
 * UpscreenShow and TextShow. Most handlers start a coroutine that hides the top, bottom and action
 * toolbars and calls ScreenActive(false), waits a fixed time, then restores them. The umbrella
 * chain, the girl's fade, the frog keypad and the bag combination lead into a clear sequence.
 * Back-button presses pace that sequence through clear_talk_flg and the inherited clear_flg.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Manager04 : GameManager
{
	//Gimmic
	public GameObject		st04_umbrella_01;
	public GameObject		st04_umbrella_02;
	/// <summary>
	/// Index 0 carries the collider and fades forward only, while index 1 fades forward and
	/// reverses two seconds later.
	/// </summary>
	public TweenAlpha[]		st04_girl;
	public GameObject		st04_print;
	public Gimmic_Tenkey	st04_input;
	/// <summary>
	/// St04_Input disables every entry's collider while a note plays; GirlHide activates entries 0,
	/// 1 and 3.
	/// </summary>
	public GameObject[]		st04_frog;
	/// <summary>
	/// Indexed by the key number passed to St04_Input, as is st04_note, so both need an entry for
	/// every number the keypad can send.
	/// </summary>
	public GameObject[]		st04_sing;
	/// <summary>
	/// Each entry needs TweenAlpha, TweenScale and TweenPosition components, because St04_Input
	/// plays and resets all three.
	/// </summary>
	public GameObject[]		st04_note;
	/// <summary>
	/// MoveFrog plays these two tweens one after the other.
	/// </summary>
	public TweenAlpha[]		st04_move_frog;
	public GameObject		sc02_under;
	public GameObject		st04_bag;
	public TweenAlpha		st04_man;

	/// <summary>
	/// Holds 0 until UseBagSub sets 1 after the first clear page; the next back press sets 2 and
	/// starts ClearEvent04, and moving past 1 keeps that event from starting twice.
	/// </summary>
	private int clear_talk_flg = 0;

	//展示物リスト
	private static Dictionary<string, int> mExhibits3d = new Dictionary<string, int>();
	private static Dictionary<string, int> mExhibits2d = new Dictionary<string, int>();


	protected override IEnumerator Start()
	{
		// This runs before the base start-up is awaited, so the bag_03 entry is registered with
		// "off" ahead of anything base.Start does.
		ItemGet("item_bag_03", "off");

		yield return StartCoroutine(base.Start());

		// The blocker is switched on only after base.Start has finished, just before the intro
		// page.
		up_screen.blocker.SetActive(true);

		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);
	}


	protected override void StageUpdate(){}
	/// <summary>
	/// The base handler runs first. Then names beginning "St04_" are scene objects and names
	/// beginning "up_" are pieces on the upper screen. Any other name does nothing, and obj2d's
	/// name is read but not dispatched.
	/// </summary>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);

		string name_3d = string.Empty;
		string name_2d = string.Empty;

		//3d takeout
		if(obj3d != null)
		{
			name_3d = obj3d.name;

			switch(name_3d)
			{
			case "St04_Umbrella_01":	GetUmbrella_01();		break;
			case "St04_Umbrella_02":	GetUmbrella_02();		break;
			case "up_umbrella_02":		GetUmbrella_03();		break;
			case "up_umbrella_03":		GetUmbrella_04();		break;
			// The two parts cross-check. Tapping part 04 requires umbrella_05 to be held, and
			// tapping part 05 requires umbrella_04, so either order reaches GetUmbrella_05.
			case "up_umbrella_04":		UseUmbrellaBone();		break;
			case "up_umbrella_05":		UseUmbrellaCloth();		break;
			case "St04_Girl_01":		UseUmbrella06();		break;
			case "St04_Print":			GetPrint();				break;
			case "St04_Bag":			GetBag();				break;
			case "up_bag_03":			UsePlasticBag();		break;
			case "up_bag_05":			UseBag();				break;
			default:												break;
			}
		}

		if(obj2d != null)
		{
			name_2d = obj2d.name;
		}
	}

	public override void LocationEvent(int screen_num)
	{
		// Only screen 2 has an event, and the inherited intro_flg lets it start once.
		switch(screen_num)
		{
		case 2:

			if(!intro_flg)
			{
				intro_flg = true;
				StartCoroutine(GirlEvent());
			}

			break;
		}
	}

	public override void TapBtnAction()
	{
		base.TapBtnAction();

		// A text page whose gimmick tag is "girl_fade" starts the girl's disappearance when it is
		// tapped.
		switch(ui.text.text_gimmic)
		{
		case "girl_fade":
			StartCoroutine(GirlHide());
			break;
		}
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();

		// ClearEvent04 sets clear_flg only after three seconds, so one press cannot start both
		// branches. The press that follows the second clear page runs St04StageClear.
		if(clear_talk_flg == 1)
		{
			clear_talk_flg = 2;
			ui.tool.move.obj.SetActive(false);
			StartCoroutine(ClearEvent04());
		}

		if(clear_flg)
		{
			clear_flg = false;
			StartCoroutine(St04StageClear());
		}
	}



	IEnumerator GirlEvent ()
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

		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 4);
	}



	/// <summary>
	/// The item is added and the scene object is hidden at once, before the coroutine's 1.5 s
	/// display. Pages shown are item_umbrella_02, then Stage 0.
	/// </summary>
	private void GetUmbrella_01()
	{
		ItemGet("item_umbrella_02", "on");
		st04_umbrella_01.SetActive(false);
		StartCoroutine(GetUmbrella_01Sub());
	}

	IEnumerator GetUmbrella_01Sub()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_umbrella_02", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 0);
	}

	//*************************************************

	private void GetUmbrella_02()
	{
		ItemGet("item_umbrella_03", "on");
		st04_umbrella_02.SetActive(false);
		StartCoroutine(GetUmbrella_02Sub());
	}

	IEnumerator GetUmbrella_02Sub()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_umbrella_03", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 2);
	}

	//*************************************************

	private void GetUmbrella_03()
	{
		// Trades umbrella_02 for umbrella_04 and swaps the upper screen to the new item, with no
		// wait.
		ItemGet("item_umbrella_04", "on");
		ItemUse("item_umbrella_02");
		UpscreenClose();
		UpscreenShow("item_umbrella_04", "upscreen");
	}

	private void GetUmbrella_04()
	{
		ItemGet("item_umbrella_05", "on");
		ItemUse("item_umbrella_03");
		UpscreenClose();
		UpscreenShow("item_umbrella_05", "upscreen");
	}

	private void UseUmbrellaCloth()
	{
		if(!item.item_state.Contains("item_umbrella_04"))
		{
			return;
		}

		GetUmbrella_05();
	}

	private void UseUmbrellaBone()
	{
		if(!item.item_state.Contains("item_umbrella_05"))
		{
			return;
		}

		GetUmbrella_05();
	}

	/// <summary>
	/// Consumes both parts and gives umbrella_06. For example, with 04 and 05 held, tapping either
	/// up_umbrella_04 or up_umbrella_05 ends here.
	/// </summary>
	private void GetUmbrella_05()
	{
		ItemUse("item_umbrella_04");
		ItemUse("item_umbrella_05");
		ItemGet("item_umbrella_06", "on");
		UpscreenClose();
		UpscreenShow("item_umbrella_06", "upscreen");
	}

	//*************************************************

	private void UseUmbrella06()
	{
		// With umbrella_06 held it is consumed and page 6 shows; otherwise page 4 shows and
		// nothing changes.
		if(item.item_state.Contains("item_umbrella_06"))
		{
			ItemUse("item_umbrella_06");

			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 6);
		}
		else
		{
			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 4);
		}
	}



	IEnumerator GirlHide()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);

		// The girl's collider is turned off before her fade, so she cannot be tapped again during
		// the four seconds.
		st04_girl[0].GetComponent<Collider>().enabled = false;
		st04_girl[0].PlayForward();
		st04_girl[1].PlayForward();
		AudioController.Play("comm_umbrella");

		yield return new WaitForSeconds(2f);

		st04_girl[1].PlayReverse();

		yield return new WaitForSeconds(2f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);

		// After the fade, the print becomes tappable and frogs 0, 1 and 3 become active, which
		// opens the keypad step.
		st04_print.GetComponent<Collider>().enabled = true;
		st04_frog[0].SetActive(true);
		st04_frog[1].SetActive(true);
		st04_frog[3].SetActive(true);
		
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 10);
	}

	//*************************************************

	private void GetPrint()
	{
		ItemGet("item_print_01", "on");
		st04_print.SetActive(false);
		StartCoroutine(GetPrintSub());
	}

	IEnumerator GetPrintSub()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_print_01", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 12);
	}

	//*************************************************

	public void St04_InputNum(int num)
	{
		// Public wrapper so a caller outside a coroutine can start St04_Input.
		StartCoroutine(St04_Input(num));
	}

	IEnumerator St04_Input(int num)
	{
		// The clip name is built from the key, so key 3 plays "st04_flog_03"; a two-digit key such
		// as 12 would give "st04_flog_012".
		AudioController.Play("st04_flog_0" + num);

		// Every frog collider stays off for the one-second note, so only one note animates at a
		// time.
		for(int i=0; i<st04_frog.Length; i++)
		{
			st04_frog[i].GetComponent<Collider>().enabled = false;
		}

		st04_sing[num].GetComponent<TweenAlpha>().PlayForward();
		st04_note[num].GetComponent<TweenAlpha>().PlayForward();
		st04_note[num].GetComponent<TweenScale>().PlayForward();
		st04_note[num].GetComponent<TweenPosition>().PlayForward();

		yield return new WaitForSeconds(1f);

		for(int i=0; i<st04_frog.Length; i++)
		{
			st04_frog[i].GetComponent<Collider>().enabled = true;
		}
		st04_sing[num].GetComponent<TweenAlpha>().ResetToBeginning();
		st04_note[num].GetComponent<TweenAlpha>().ResetToBeginning();
		st04_note[num].GetComponent<TweenScale>().ResetToBeginning();
		st04_note[num].GetComponent<TweenPosition>().ResetToBeginning();

		// The number reaches the keypad only after the animation has reset, one second after the
		// tap.
		st04_input.TenkeyInput(num);
	}

	public void St04_InputOK()
	{
		// Called on a correct code: the frog jump follows.
		StartCoroutine(MoveFrog());
	}

	public void St04_InputNG()
	{
		// Called on a wrong code: the upper screen is replaced with Stage page 14.
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 14);
	}



	IEnumerator MoveFrog()
	{
		UpscreenClose();
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		// This sequence also hides the move toolbar; the three tweens take 4.5 s in all.
		ui.tool.move.obj.SetActive(false);
		ScreenActive(false);
		AudioController.Play("st04_jump");

		st04_move_frog[0].PlayForward();
		yield return new WaitForSeconds(1.5f);
		st04_move_frog[0].PlayReverse();
		st04_move_frog[1].PlayForward();

		yield return new WaitForSeconds(1.5f);
		st04_move_frog[1].PlayReverse();

		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);

		// sc02_under is shown only after the frogs have moved.
		sc02_under.SetActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 16);
	}

	//*************************************************

	private void GetBag()
	{
		// As with the other pickups, the object is hidden at once and Stage page 18 follows a 1.5
		// s item display.
		ItemGet("item_bag_05", "on");
		st04_bag.SetActive(false);
		StartCoroutine(GetBagSub());
	}

	IEnumerator GetBagSub()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_bag_05", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 18);
	}

	private void UseBag()
	{
		// Tapping up_bag_05 needs bag_03 held, and tapping up_bag_03 needs bag_05, so either order
		// starts the combination.
		if(item.item_state.Contains("item_bag_03"))
		{
			StartCoroutine(UseBagSub());
		}
	}

	private void UsePlasticBag()
	{
		if(item.item_state.Contains("item_bag_05"))
		{
			StartCoroutine(UseBagSub());
		}
	}

	IEnumerator UseBagSub()
	{
		// Both bag parts are consumed and bag_04 is given before the display wait.
		ItemUse("item_bag_03");
		ItemUse("item_bag_05");
		ItemGet("item_bag_04", "on");
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_bag_04", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 0);
		// Set last, after Clear page 0 is shown, so the back press that closes that page starts
		// ClearEvent04.
		clear_talk_flg = 1;
	}

	IEnumerator ClearEvent04 ()
	{
		var _top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
		var _bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		ScreenActive(false);

		// Hides three banners by name and sets btn.top_limiter before the toolbars fade.
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		btn.top_limiter = true;
		// The top bar fades over one second; the bottom bar fades almost instantly.
		StartCoroutine(_top_fade.FadeReverse(1f));
		StartCoroutine(_bottom_fade.FadeReverse(0.01f));

		yield return new WaitForSeconds(1f);

		AudioController.Play("comm_run");
		st04_man.PlayForward();

		yield return new WaitForSeconds(2f);

		// After three seconds the bottom bar fades back, and clear_flg is armed so the next back
		// press ends the stage.
		StartCoroutine(_bottom_fade.FadeStart(0.01f));
		clear_flg = true;
		ads_limiter = true;

		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 2);
	}

	public IEnumerator St04StageClear()
	{
		var _bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		ScreenActive(false);
		StartCoroutine(_bottom_fade.FadeReverse(0.01f));
		st04_man.PlayReverse();

		yield return new WaitForSeconds(2f);

		// Rain and music fade over one second, after the two-second reverse of the man's tween.
		AudioController.Stop("bgm_rain", 1f);
		AudioController.StopMusic(1f);

		// ServerSend is started without waiting, so StageSave and ClearShow go ahead at once.
		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		yield return StartCoroutine(ui.clear.ClearShow(-1f));
	}

	//*************************************************
}
