/*
 * Stage logic that mixes a main scene with a phone mini-scene. Tapping the phone screen runs
 * CatEvent, which stores the current screen, moves to Screen_06, stops the audio and hides the
 * banners. ExitPhone reverses those steps. Inside the phone, a light switch moves a cat through
 * st07_cat_pos, and InputClear unlocks a door; opening it leaves the phone and makes the wallet
 * tappable. The wallet and four pins share pin_cnt. Using the machine reveals a student, and
 * visiting screen 5 after that sets clear_flg. BackBtnAction then runs ClearEvent07, which chains
 * into St07StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager07 : GameManager
{
	public GameObject st07_phone;
	public GameObject st07_wallet;
	public GameObject[] st07_case;
	public GameObject[] st07_pin;
	public GameObject st07_lubber;
	public GameObject st07_student;
	public GameObject st07_students;
	public GameObject st07_bag;

	public GameObject st07_phone_screen;
	public GameObject st07_gradation;

	public GameObject st07_cat_toolbar;
	public GameObject st07_cat_black;
	public GameObject[] st07_cat_switch;
	public GameObject[] st07_cat;
	public Vector3[] st07_cat_pos;
	public GameObject st07_cat_up;
	public GameObject st07_cat_door;
	public GameObject[] st07_cat_doorlamp;

	/// <summary>
	/// Index into st07_cat_pos that cycles 0 to 3, so that array needs at least four entries.
	/// </summary>
	int warp_num = 0;
	/// <summary>
	/// Screen to return to when leaving the phone, saved by CatEvent and read by ExitPhone.
	/// </summary>
	int temp_screen_num;
	/// <summary>
	/// Progress counter: 0 before the wallet is first tapped, 1 after the case drops, then one more
	/// per pin. Example: 1 + 4 pins = 5, which unlocks the wallet.
	/// </summary>
	int pin_cnt = 0;

	#region start
	protected override IEnumerator Start()
	{
		yield return StartCoroutine (base.Start ());
		up_screen.blocker.SetActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 0);

		// Hidden until the wallet is taken; ExitPhone hides it again on every exit from the phone.
		ui.tool.move.btn_right.SetActive (false);
	}
	#endregion

	#region StageUpdate
	protected override void StageUpdate()
    {

	}
	#endregion

	#region Gimmic
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
        base.Gimmic(obj3d, obj2d);
		string name_3d = string.Empty, name_2d = string.Empty;
		if (obj3d != null) {
			name_3d = obj3d.name;
			switch (name_3d) {
			case "St07_Phone": GetPhone (); break;
			case "St07_PhoneScreen": StartCoroutine (CatEvent ()); break;
			// The object names give the switch's current state and the argument gives the new one,
			// so tapping the "on" switch turns the light off.
			case "SubScreen_SwitchOn": CatSwitch ("Off"); break;
			case "SubScreen_SwitchOff": CatSwitch ("On"); break;
			case "SubScreen_Cat": StartCoroutine (CatAnimation ()); break;
			case "St07_Panel": CatUp ("Up"); break;
			case "St07_UpClose": CatUp ("Close"); break;
			case "SubScreen_Door_Close": StartCoroutine(CatDoorOpen ()); break;

			case "St07_Wallet": GetWallet (); break;
			case "St07_Pin_01": PickUpPin (0); break;
			case "St07_Pin_02": PickUpPin (1); break;
			case "St07_Pin_03": PickUpPin (2); break;
			case "St07_Pin_04": PickUpPin (3); break;
			case "Sc03_Machine":
				// The machine reacts only after the wallet is taken and before the student
				// appears, so EventMachine cannot run again once it has shown the student.
				if(!st07_wallet.activeSelf && !st07_student.activeSelf)StartCoroutine (EventMachine ());break;
			default:
				break;
			}
		}
		if (obj2d != null) {
			name_2d = obj2d.name;
		}
	}
    #endregion

	#region LocationEvent
	public override void LocationEvent(int screen_num)
	{
		switch (screen_num) {
		case 5:
			// Every visit to screen 5 while the student is active replays this and sets clear_flg
			// again.
			if (st07_student.activeSelf) {
				StartCoroutine (ClearEvent07Sub ());
			}
			break;
		}
	}
	#endregion

	#region TapBtnAction
	public override void TapBtnAction(){
        base.TapBtnAction();
        switch (ui.text.text_gimmic) { 
        case "vender":
            AudioController.Play("st05_vender");
            break;
        case "drink":
            AudioController.Play("st07_drink");
            break;
        default:
            break;
        }
	}
	#endregion

	#region BackBtnAction
	public override void BackBtnAction(){
		base.BackBtnAction ();
		if (clear_flg) {
			clear_flg = false;
			StartCoroutine (ClearEvent07 ());
		}
	}
	#endregion

	void GetPhone()
	{
		ItemGet ("item_phone_02", "on");
		st07_phone.SetActive (false);
		UpscreenShow ("item_phone_02", "upscreen");
	}

	void GetWallet()
	{
		// First tap (count 0) drops the case, a tap at count 5 grants the wallet, and any count in
		// between shows stage text 8.
		if (pin_cnt == 0) {
			pin_cnt++;
			AudioController.Play ("st07_drop");
			StartCoroutine (DropCase ());
		} else if (pin_cnt == 5) {
			UpscreenClose ();
			ItemGet ("item_wallet_01", "on");
			st07_wallet.SetActive (false);
			UpscreenShow ("item_wallet_01", "upscreen");
			ui.tool.move.btn_right.SetActive (true);
		} else {
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Stage", 8);
		}
	}

	IEnumerator DropCase()
	{
		UpscreenClose ();
		UpscreenShow ("Sc05_Floor", "upscreen");
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);

		// Shows case parts 0 and 1 and hides 2; PickUpPin reverses this once all pins are
		// collected.
		st07_case [0].SetActive (true);
		st07_case [1].SetActive (true);
		st07_case [2].SetActive (false);
		st07_lubber.SetActive (true);
		yield return new WaitForSeconds (1.5f);

		ScreenActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);

		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Stage", 4);
	}

	/// <summary>
	/// Each pin hides itself when tapped, so each of the four counts only once toward pin_cnt.
	/// </summary>
	void PickUpPin(int num)
	{
		st07_pin [num].SetActive (false);
		pin_cnt++;
		if (pin_cnt == 5) {
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Stage", 6);

			st07_case [0].SetActive (false);
			st07_case [1].SetActive (false);
			st07_case [2].SetActive (true);
		}
	}

	IEnumerator EventMachine()
	{
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);

		yield return new WaitForSeconds (1.5f);

		ScreenActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);

		st07_student.SetActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Stage", 10);
	}

	IEnumerator ClearEvent07Sub()
	{
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);

		yield return new WaitForSeconds (0.5f);

		ScreenActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);

		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Clear", 0);

		clear_flg = true;
	}

	/// <summary>
	/// Same fade-out pattern as a clear event, but it shows no clear text and goes straight into
	/// St07StageClear after about 5 seconds.
	/// </summary>
	IEnumerator ClearEvent07()
	{
		ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade> ();
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade> ();

		ScreenActive (false);

		AdManager.Instance.BannerHide ("上段バナー");
		AdManager.Instance.BannerHide ("下段バナー");
		AdManager.Instance.BannerHide ("下段バナーUP");
		btn.top_limiter = true;

		StartCoroutine (top_fade.FadeReverse (1.0f));
		StartCoroutine (bottom_fade.FadeReverse ());

		yield return new WaitForSeconds (1.0f);

		AudioController.Play ("comm_umbrella");

		st07_bag.SetActive (false);
		st07_student.GetComponent<TweenAlpha> ().PlayForward ();
		st07_students.GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (2.0f);

		st07_students.GetComponent<TweenAlpha> ().PlayReverse ();
		yield return new WaitForSeconds (2.0f);

		StartCoroutine (bottom_fade.FadeStart ());

		ads_limiter = true;

		StartCoroutine (St07StageClear ());
	}

	public IEnumerator St07StageClear()
	{
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

		StartCoroutine(bottom_fade.FadeReverse());

		AudioController.StopMusic(1f);
		yield return new WaitForSeconds(1.0f);

		AudioController.Stop("bgm_rain", 1f);

		AudioController.StopMusic(1f);

		StartCoroutine (clear.ServerSend ());
		clear.StageSave ();
		yield return StartCoroutine (ui.clear.ClearShow ());
    }

	/// <summary>
	/// The phone screen's collider is turned off so the event can't restart while it runs. The
	/// screen number is stored before moving to Screen_06 so ExitPhone can come back to it.
	/// </summary>
	IEnumerator CatEvent()
	{
		AudioController.Play ("st07_cat_01");
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);
		st07_phone_screen.GetComponent<Collider> ().enabled = false;
		st07_phone_screen.GetComponent<SpriteRenderer> ().enabled = true;

		yield return new WaitForSeconds (1.5f);

		AudioController.Stop ("bgm_rain");
		AudioController.StopMusic ();

		ScreenActive (true);
		UpscreenClose ();
		temp_screen_num = screen.now_screen;
		LocationMove ("Screen_06");
		st07_cat_toolbar.SetActive (true);
		st07_gradation.SetActive (false);

		AdManager.Instance.BannerHide ("上段バナー");
		AdManager.Instance.BannerHide ("下段バナー");
	}

	/// <summary>
	/// Called with false from CatDoorOpen, so the exit plays no sound; otherwise it undoes
	/// CatEvent's collider, sprite, toolbar, audio and banner changes.
	/// </summary>
	public void ExitPhone(bool on_sound = true)
	{
		if (on_sound) {
			AudioController.Play ("st07_cat_02");
		}
		st07_phone_screen.GetComponent<Collider> ().enabled = true;
		st07_phone_screen.GetComponent<SpriteRenderer> ().enabled = false;

		st07_cat_toolbar.SetActive (false);
		st07_gradation.SetActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);

		AudioController.Play ("bgm_rain");
		AudioController.PlayMusic ("bgm_stage");
		UpscreenClose ();
		// Rebuilds the screen name with a fixed "Screen_0" prefix. For example, 3 becomes
		// "Screen_03", but a two-digit number such as 12 would give "Screen_012".
		LocationMove ("Screen_0" + temp_screen_num);

		ui.tool.move.btn_right.SetActive (false);

		AdManager.Instance.BannerShow ("上段バナー");
		AdManager.Instance.BannerShow ("下段バナー");
	}

	public void ExitPhoneSub()
	{
		ExitPhone ();
	}

	void CatSwitch(string toggle)
	{
		AudioController.Play ("st07_switch");
		if (toggle == "On") {
			st07_cat_black.SetActive (true);
			st07_cat_switch [0].SetActive (false);
			st07_cat_switch [1].SetActive (true);
		} else {
			// The move happens in the same call that hides st07_cat_black, so the cat is at its
			// new spot when the light returns.
			CatChangePos ();
			st07_cat_black.SetActive (false);
			st07_cat_switch [0].SetActive (true);
			st07_cat_switch [1].SetActive (false);
		}
	}

	/// <summary>
	/// Steps warp_num 0, 1, 2, 3, 0 and so on; starting from 0, the first switch-off places the cat
	/// at st07_cat_pos[1].
	/// </summary>
	void CatChangePos()
	{
		if (warp_num == 3) {
			warp_num = 0;
		} else {
			warp_num++;
		}

		st07_cat [0].transform.localPosition = st07_cat_pos [warp_num];
	}

	/// <summary>
	/// Two quick 0.1 second swaps between sprites 1 and 2, then sprite 2 is held for 2 seconds
	/// before sprite 1 returns.
	/// </summary>
	IEnumerator CatAnimation()
	{
		st07_cat [1].SetActive (false);
		st07_cat [2].SetActive (true);
		yield return new WaitForSeconds (0.1f);

		st07_cat [1].SetActive (true);
		st07_cat [2].SetActive (false);
		yield return new WaitForSeconds (0.1f);

		st07_cat [1].SetActive (false);
		st07_cat [2].SetActive (true);
		yield return new WaitForSeconds (2.0f);

		st07_cat [1].SetActive (true);
		st07_cat [2].SetActive (false);
	}

	void CatUp(string toggle)
	{
		if (toggle == "Up") {
			AudioController.Play ("st07_up");
			st07_cat_up.SetActive (true);
		} else {
			AudioController.Play ("st07_up");
			st07_cat_up.SetActive (false);
		}
	}

	/// <summary>
	/// Enables the door's collider and swaps lamp 0 for lamp 1; only after this can the door be
	/// tapped to start CatDoorOpen.
	/// </summary>
	public void InputClear()
	{
		AudioController.Play ("st07_clear");
		st07_cat_door.GetComponent<Collider> ().enabled = true;
		st07_cat_doorlamp [0].SetActive (false);
		st07_cat_doorlamp [1].SetActive (true);
	}

	IEnumerator CatDoorOpen()
	{
		AudioController.Play ("st07_door");
		st07_cat_toolbar.SetActive (false);
		ScreenActive (false);
		st07_cat_door.GetComponent<TweenPosition> ().PlayForward ();

		yield return new WaitForSeconds (2.5f);

		ScreenActive (true);
		ExitPhone (false);
		// Turning off the phone screen object means the mini-scene can't be entered again after
		// the door opens.
		st07_phone_screen.SetActive (false);
		st07_wallet.GetComponent<Collider> ().enabled = true;
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Stage", 0);

	}

	public void SwitchSound()
	{
		AudioController.Play ("st07_switch");
	}
}
