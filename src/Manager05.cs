/*
 * Runs a stage with the same tap-dispatch pattern: Gimmic maps each tapped object's name to a
 * handler, and coroutines hide the toolbars for timed displays. A keypad opens the sewing set,
 * which is given to the grandma. The back press after that talk grants a coin. The coin works the
 * machine for cocoa and a second coin, which is used at the phone once she has been spoken to
 * again. Arriving at screen 5 then starts the clear sequence. bba_talk and coin_flg record these
 * steps, and UseSewing's branches read both them and whether st05_sewing_top is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Manager05 : GameManager
{
	//Gimmic
	public GameObject		st05_sewingset;
	public Gimmic_Tenkey	st05_input;
	public GameObject[]		st05_input_btn;		
	public GameObject		st05_sewing_top;	
	public GameObject		sc03_machine_empty;
	public GameObject		st05_machine_ok;
	public GameObject		st05_machine_light;	
	public TweenAlpha		st05_car;	
	public TweenAlpha		st05_boy;	

	/// <summary>
	/// Holds 0 until the sewing set is given, 1 while that talk is on screen, and 2 once the
	/// following back press has granted coin_01.
	/// </summary>
	private int				bba_talk = 0;
	/// <summary>
	/// Holds 0 at first, 1 after the grandma is spoken to while coin_02 is held, 2 after the phone
	/// call, and 3 once the clear event has started.
	/// </summary>
	private int				coin_flg = 0;

	//展示物リスト
	private static Dictionary<string, int> mExhibits3d = new Dictionary<string, int>();
	private static Dictionary<string, int> mExhibits2d = new Dictionary<string, int>();


	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());

		up_screen.blocker.SetActive(true);

		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);
	}


	protected override void StageUpdate(){}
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
			case "St05_Sewingset":		GetSewingset();			break;
			case "St05_Grandma":		UseSewing();			break;
			case "Sc03_Up_Machine":		UseCoin_01();		break;
			case "St05_Machine_Ok":		StartCoroutine(GetCocoa());		break;
			case "St05_Phone":			UseCoin_02();		break;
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
		switch(screen_num)
		{
		// The BBA event starts only on the first visit to screen 3, guarded by intro_flg.
		case 3:			// BBAイベント

			if(!intro_flg)
			{
				intro_flg = true;
				StartCoroutine(BBAEvent());
			}

			break;

		case 5:

			// The clear event needs the phone call done. Setting 3 stops later visits to screen 5
			// from starting it again.
			if(coin_flg == 2)
			{
				coin_flg = 3;
				StartCoroutine(ClearEvent05());
			}

			break;
		}
	}
	
	public override void TapBtnAction()
	{
		base.TapBtnAction();

		switch(ui.text.text_gimmic)
		{
		// There are no gimmick tags for this stage, so only the base handling runs.
		default:
			break;
		}
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();

		if(bba_talk == 1)
		{
			bba_talk = 2;
			GetCoin_01();
		}

		if(clear_flg)
		{
			clear_flg = false;
			StartCoroutine(St05StageClear());
		}

		// Runs on every back press, so any partial keypad entry is dropped whenever a page is
		// closed.
		st05_input.TenkeyReset();
	}



	IEnumerator BBAEvent ()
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
	/// The sewing set is added and hidden at once, then shown for 1.5 s before Stage page 0.
	/// </summary>
	private void GetSewingset()
	{
		ItemGet("item_sewingset_01", "on");
		st05_sewingset.SetActive(false);
		StartCoroutine(GetSewingsetSub());
	}

	IEnumerator GetSewingsetSub()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		UpscreenShow("item_sewingset_01", "upscreen");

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

	public void InputNum(int num)
	{
		StartCoroutine(St05_Input(num));
	}

	IEnumerator St05_Input(int num)
	{
		AudioController.Play("comm_switch");

		// The pressed button's collider is off for 0.2 s while its colour tween plays, then the
		// number goes to the keypad.
		st05_input_btn[num].GetComponent<Collider>().enabled = false;
		st05_input_btn[num].GetComponent<TweenColor>().PlayForward();
		yield return new WaitForSeconds(0.2f);
		st05_input_btn[num].GetComponent<Collider>().enabled = true;
		st05_input_btn[num].GetComponent<TweenColor>().ResetToBeginning();

		st05_input.TenkeyInput(num);
	}
	
	/// <summary>
	/// Called on a correct code: the sewing set opens.
	/// </summary>
	public void St05_InputOK()
	{
		StartCoroutine(SewingOpen());
	}
	
	/// <summary>
	/// Called on a wrong code: the upper screen is replaced with Stage page 4.
	/// </summary>
	public void St05_InputNG()
	{
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 4);
	}



	IEnumerator SewingOpen()
	{
		UpscreenClose();
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ScreenActive(false);
		AudioController.Play("st05_switch");

		// Hiding st05_sewing_top is the open state that UseSewing tests with activeSelf.
		st05_sewing_top.SetActive(false);

		UpscreenShow("item_sewingset_01", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 6);
	}

	//*************************************************

	private void UseSewing()
	{
		if(item.item_state.Contains("item_sewingset_01") && !st05_sewing_top.activeSelf)
		{
			ItemUse("item_sewingset_01");
			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 8);
			
			bba_talk = 1;
		}
		else if(item.item_state.Contains("item_coin_02") && coin_flg == 0)
		{
			coin_flg = 1;
			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 16);
		}
		else if(st05_sewing_top.activeSelf)
		{
			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 2);
		}
		else if(coin_flg == 1)
		{
			UpscreenShow("TextUp", "upscreen");
			TextShow("Stage", 24);
		}
	}

	/// <summary>
	/// Runs from BackBtnAction after the sewing-set page, replacing it with the coin display
	/// without a wait.
	/// </summary>
	private void GetCoin_01()
	{
		ItemGet("item_coin_01", "on");

		UpscreenClose();
		UpscreenShow("item_coin_01", "upscreen");
	}

	private void UseCoin_01()
	{
		// The coin is consumed, and the ok and light objects are switched on, which makes
		// St05_Machine_Ok tappable for GetCocoa.
		if(item.item_state.Contains("item_coin_01"))
		{
			AudioController.Play("st05_coin");
			ItemUse("item_coin_01");
			st05_machine_ok.SetActive(true);
			st05_machine_light.SetActive(true);
		}
	}

	IEnumerator GetCocoa()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ScreenActive(false);
		AudioController.Play("st05_vender");

		// The machine is switched to its empty look before the wait, so the ok object cannot start
		// this twice.
		st05_machine_ok.SetActive(false);
		sc03_machine_empty.SetActive(true);
		st05_machine_light.SetActive(false);

		yield return new WaitForSeconds(1.5f);

		// coin_02 is registered with "off" and cocoa_01 with "on" halfway through the three
		// seconds.
		ItemGet("item_coin_02", "off");
		ItemGet("item_cocoa_01", "on");
		UpscreenShow("item_cocoa_01", "upscreen");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 14);
	}

	private void UseCoin_02()
	{
		// coin_flg is 1 only after UseSewing's coin branch, so the phone does nothing before that
		// talk. Setting 2 first keeps a second tap out.
		if(item.item_state.Contains("item_coin_02") && coin_flg == 1)
		{
			coin_flg = 2;
			ItemUse("item_coin_02");
			StartCoroutine(CallMother());
		}
	}

	IEnumerator CallMother()
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		ScreenActive(false);

		// Three clips play 0.5 s apart, and then 1.5 s more pass before the toolbars return, 2.5 s
		// in all.
		AudioController.Play("st05_phone_01");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("st05_phone_02");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("st05_phone_03");

		yield return new WaitForSeconds(1.5f);

		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);

		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 0);
	}

	//*************************************************

	IEnumerator ClearEvent05 ()
	{
		var _top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
		var _bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		ScreenActive(false);

		// The same banner and toolbar handling as the other stage's clear event, with the car
		// tween and Clear page 6.
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		btn.top_limiter = true;
		StartCoroutine(_top_fade.FadeReverse(1f));
		StartCoroutine(_bottom_fade.FadeReverse(0.01f));

		yield return new WaitForSeconds(1f);

		AudioController.Play("st05_horn");
		st05_car.PlayForward();

		yield return new WaitForSeconds(2f);

		StartCoroutine(_bottom_fade.FadeStart(0.01f));
		clear_flg = true;
		ads_limiter = true;

		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 6);
	}

	public IEnumerator St05StageClear()
	{
		var _bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		StartCoroutine(_bottom_fade.FadeReverse(0.01f));
		ScreenActive(false);
		// The boy's tween plays for two seconds, and then both the car and the boy reverse for two
		// more.
		st05_boy.PlayForward();

		yield return new WaitForSeconds(2f);

		st05_car.PlayReverse();
		st05_boy.PlayReverse();

		yield return new WaitForSeconds(2f);

		AudioController.Stop("bgm_rain", 1f);
		AudioController.StopMusic(1f);

		// The send is started without waiting; the save and the clear screen follow at once.
		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		yield return StartCoroutine(ui.clear.ClearShow(-1f));
	}

	//*************************************************
}
