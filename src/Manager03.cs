/*
 * Runs another stage on the same GameManager flow. Gimmic maps tapped 3D object names to item
 * steps, TapBtnAction reacts to the current text's gimmick key, and BackBtnAction advances state
 * when a text is dismissed. Items chain from the bucket to the rain-filled bucket; the towel and
 * the filled bucket each clear one dirty spot, while the phone call and the number input lead to
 * the ending. Two private counters share state with BackBtnAction and each goes 0, 1, 2 so its
 * back-button branch runs once. The ending chains ClearEvent, ClearEvent02 through the clear02
 * key, ClearEvent03 and St03StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class Manager03 : GameManager {
	public GameObject st03_phone;
	public GameObject[] st03_phone_light;
	public GameObject[] st03_phone_screen;
	public GameObject st03_towel;
	public GameObject[] st03_bucket;
	public GameObject[] st03_dirt;
	public GameObject[] st03_mud;
	public GameObject[] st03_input;
	public UIInput st03_input_label;
	public TweenAlpha st03_daddy;
	public GameObject event_fade;
	public GameObject st03_bag;
	/// <summary>
	/// 0 before the call, 1 once TalkFather starts, 2 after BackBtnAction has ended the call and
	/// swapped the phone screens.
	/// </summary>
	private int talk_flg;
	/// <summary>
	/// 0 until ClearEvent02 sets it to 1; BackBtnAction then sets 2 and starts ClearEvent03, so the
	/// walk-away runs only once.
	/// </summary>
	private int clear_talk_flg;
	
	protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
		up_screen.blocker.SetActive(true);
		UpscreenShow("TextUp","upscreen");
		TextShow("Intro",0);
	}
	protected override void StageUpdate() {
	}
	//タッチギミックイベント
	protected override void Gimmic(Transform obj3d = null,Transform obj2d = null) {
		base.Gimmic(obj3d, obj2d);
		string name_3d = string.Empty;
		string name_2d = string.Empty;
		if(obj3d != null){
			name_3d = obj3d.name;

			switch(name_3d){
			case "St03_Towel":
				GetTowel();
				break;
			case "St03_Bucket":
				GetBucket();
				break;
			case "St03_Bucket_Rain":
				UseBucket();
				break;
			case "St03_Dirt":
				UseTowel();
				break;
			case "St03_Mud":
				UseBucket02();
				break;
			case "St03_Phone":
				StartCoroutine(TalkFather());
				break;
			case "St03_Phone_02":
				St03InputShow();
				break;
			}
		}
		if(obj2d != null){
			name_2d = obj2d.name;
		}
	}
	
	//視点移動で発生するイベント
	public override void LocationEvent(int screen_num) {
	}
	//タップボタンのアクション
	public override void TapBtnAction() {
		base.TapBtnAction();
		// "phone" starts the ring sound and both phone lights; "clear02" starts ClearEvent02. Any
		// other key does nothing here.
		switch(ui.text.text_gimmic){
		case "phone":
			AudioController.Play("st03_call");
			st03_phone_light[0].SetActive(true);
			st03_phone_light[1].SetActive(true);
			break;
		case "clear02":
			AudioController.Play("comm_walk");
			StartCoroutine(ClearEvent02());
			break;
		default:
			break;
		}
	}
	//終了ボタンのアクション
	public override void BackBtnAction() {
		base.BackBtnAction();
		// The three checks are separate ifs in this order. clear_flg is set only after
		// ClearEvent03's 4 s of waits, so the press that starts ClearEvent03 cannot also start
		// St03StageClear.
		if(talk_flg == 1){
			talk_flg = 2;
			// TalkFather leaves the top toolbar hidden, and it is restored only here.
			ui.tool.top.obj.SetActive(true);
			// Calls ItemGet with "off" for the phone, turns off both ring lights, and swaps phone
			// screen [0] for [1], whose collider St03InputShow and InputNg toggle.
			ItemGet("item_phone_01","off");
			st03_phone_light[0].SetActive(false);
			st03_phone_light[1].SetActive(false);
			st03_phone_screen[0].SetActive(false);
			st03_phone_screen[1].SetActive(true);
		}
		if(clear_talk_flg == 1){
			clear_talk_flg = 2;
			ui.tool.move.obj.SetActive(false);
			StartCoroutine(ClearEvent03());
		}
		if(clear_flg){
			clear_flg = false;
			StartCoroutine(St03StageClear());
		}
	}
	//タオルを取る
	private void GetTowel(){
		ItemGet("item_towel_01","on");
		st03_towel.SetActive(false);
		UpscreenShow("item_towel_01","upscreen");
	}
	//バケツを取る
	private void GetBucket(){
		ItemGet("item_bucket_01","on");
		st03_bucket[0].SetActive(false);
		UpscreenShow("item_bucket_01","upscreen");
	}
	//雨水をくみ上げる
	private void UseBucket() {
		// Without the empty bucket, Stage text 0 is shown.
		if(item.item_state.Contains("item_bucket_01")){
			ItemUse("item_bucket_01");
			StartCoroutine(WaterBucket());
		}else{
			UpscreenShow("TextUp","upscreen");
			TextShow("Stage",0);
		}
	}
	//雨水くみ上げた
	private IEnumerator WaterBucket() 
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		// Shows the bucket sprite and disables its collider so the rain spot cannot be tapped
		// again. After 1.5 s the object is hidden and item_bucket_02 is added. The move toolbar
		// hidden here is not shown again by this coroutine.
		st03_bucket[1].GetComponent<SpriteRenderer>().enabled = true;
		st03_bucket[1].GetComponent<Collider>().enabled = false;
		UpscreenClose();
		ui.tool.move.obj.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		ItemGet("item_bucket_02","on");
		st03_bucket[1].SetActive(false);
		UpscreenShow("item_bucket_02","upscreen");

	}
	//地面の汚れを拭く
	private void UseTowel() {
		// Without the towel, a hint (Stage 2) appears only when the filled bucket is held;
		// otherwise the tap does nothing. UseBucket02 mirrors this for the mud with Stage 6.
		if(item.item_state.Contains("item_towel_01")){
			ItemUse("item_towel_01");
			StartCoroutine(CleanDirt());
		}else{
			if(item.item_state.Contains("item_bucket_02")){
				UpscreenShow("TextUp","upscreen");
				TextShow("Stage",2);
			}
		}
	}
	//地面の汚れ拭いた
	private IEnumerator CleanDirt() 
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		// The collider goes off before the 2 s fade so the spot cannot be wiped twice; both dirt
		// objects are hidden afterwards.
		st03_dirt[1].GetComponent<Collider>().enabled = false;
				st03_dirt[1].GetComponent<TweenAlpha>().PlayForward();
		AudioController.Play("st01_wipe");

		yield return new WaitForSeconds(2f);
		st03_dirt[0].SetActive(false);
		st03_dirt[1].SetActive(false);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		
	}
	//泥を洗い流す
	private void UseBucket02() {
		if(item.item_state.Contains("item_bucket_02")){
			ItemUse("item_bucket_02");
			StartCoroutine(CleanMud());
		}else{
			if(item.item_state.Contains("item_towel_01")){
				UpscreenShow("TextUp","upscreen");
				TextShow("Stage",6);
			}
		}
	}
	//泥流した
	private IEnumerator CleanMud() 
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		st03_mud[1].GetComponent<Collider>().enabled = false;
		st03_mud[1].GetComponent<TweenAlpha>().PlayForward();
		AudioController.Play("st03_water");

		yield return new WaitForSeconds(1.5f);
		st03_mud[0].SetActive(false);
		st03_mud[1].SetActive(false);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
	}
	//父に電話する
	private IEnumerator TalkFather() 
	{
		// Set first so the back press that dismisses the call text takes the talk_flg branch.
		talk_flg = 1;
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		st03_phone.SetActive(false);
		UpscreenClose();
		UpscreenShow("item_phone_01","upscreen");
		// The ring is stopped before its volume is set to 0.6 and replayed, so a ring already
		// started by the "phone" key restarts at the lower level.
		AudioController.Stop("st03_call");
		AudioItem call = AudioController.GetAudioItem("st03_call");
		call.Volume = 0.6f;
		AudioController.Play("st03_call");
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("st03_switch");
		AudioController.Stop("st03_call");
		ScreenActive(true);
		// The top toolbar stays hidden until BackBtnAction handles talk_flg 1.
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Stage",8);
	}

	//パスワード画面を表示
	public void St03InputShow()
	{
		AudioController.Play("btn_tap");
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		// The phone screen's collider stays off while the input panel is open; InputNg turns it
		// back on.
		st03_phone_screen[1].GetComponent<Collider>().enabled = false;
		st03_input[0].SetActive(true);
	}
	//ナンバー入力の初期化処理
	public void InputInit(){
		st03_input_label.value = string.Empty;
	}
	
	//ナンバー判定の分岐処理
	public void InputClear()
	{
		// A correct number starts ClearEvent; a wrong one goes through InputNg instead.
		StartCoroutine(ClearEvent());
	}
	//ナンバー処理失敗
	public void InputNg()
	{
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		st03_phone_screen[1].GetComponent<Collider>().enabled = true;
		st03_input[0].SetActive(false);
		// Closes the panel, resets the label text, and shows Stage text 14.
		st03_input_label.GetComponent<UILabel>().text = "T A P";
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Stage",14);
	}
	
	//クリアの演出
	private IEnumerator ClearEvent() 
	{
		ScreenActive(false);

		AdManager.Instance.BannerHide("上段バナー");
		AdManager.Instance.BannerHide("下段バナー");
		AdManager.Instance.BannerHide("下段バナーUP");

		// Both input colliders are disabled during the 2 s wait so no further input is taken.
		st03_input[1].GetComponent<Collider2D>().enabled = false;
		st03_input[2].GetComponent<Collider2D>().enabled = false;
		AudioController.Play("st03_tap");
		yield return new WaitForSeconds(2f);
		// The top toolbar, hidden by St03InputShow, stays hidden; the view then moves to Screen_01
		// before the Clear text.
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		ads_limiter = true;
		st03_input[0].SetActive(false);

		LocationMove("Screen_01");
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",0);
	}
	//フェードイベント（クリアー演出途中）
	private IEnumerator ClearEvent02() 
	{
		
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		StartCoroutine(bottom_fade.FadeReverse (0.01f));

		st03_bag.SetActive(false);
		st03_daddy.PlayForward();
		// Stopping before playing restarts the walk sound that TapBtnAction has just started.
		AudioController.Stop("comm_walk");
		AudioController.Play("comm_walk");
		yield return new WaitForSeconds(2f);
		// Set before Clear text 7 is shown, so dismissing it with back starts ClearEvent03.
		clear_talk_flg = 1;
		TextShow("Clear",7);
		StartCoroutine(bottom_fade.FadeStart(0.01f));
		
	}
	/// <summary>
	/// Reverses the daddy tween for 2 s, shows event_fade, and waits another 2 s. It then sets
	/// clear_flg and ads_limiter and shows Clear text 10, so the next back press runs
	/// St03StageClear.
	/// </summary>
	private IEnumerator ClearEvent03() 
	{
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		ScreenActive(false);
		AudioController.Play("comm_walk");
		StartCoroutine(bottom_fade.FadeReverse (0.01f));
		
		st03_daddy.PlayReverse();
		yield return new WaitForSeconds(2f);
		event_fade.SetActive(true);
		yield return new WaitForSeconds(2f);
		StartCoroutine(bottom_fade.FadeStart(0.01f));
		clear_flg = true;
		
		
		ads_limiter = true;
		
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",10);
	}
	/// <summary>
	/// Fades the bottom toolbar, stops the rain loop and the music, and after 1 s sends and saves
	/// the clear, then waits for ClearShow.
	/// </summary>
	public IEnumerator St03StageClear() 
	{
		
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		StartCoroutine(bottom_fade.FadeReverse (0.01f));
		AudioController.Stop("bgm_rain",1);
		AudioController.StopMusic (1);
		yield return new WaitForSeconds(1f);
		StartCoroutine(clear.ServerSend ());
		clear.StageSave ();
		// CLEAR 表示
		yield return StartCoroutine(ui.clear.ClearShow (-1));
	}
}
