/*
 * Runs one escape stage as a GameManager subclass. Gimmic maps the name of each tapped 3D object
 * to a pick-up or use step, and each use step checks item.item_state before consuming items and
 * starting a timed coroutine. The item chain runs broom to trash, ball to bag, scissors with the
 * bag to make item_bag_02, and item_bag_02 at the door to start the ending. Timed coroutines hide
 * the top, bottom and action toolbars and call ScreenActive(false) while they run, then restore
 * them. The ending has two steps: ClearEvent sets clear_flg, and the next BackBtnAction consumes
 * it to run St02StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class Manager02 : GameManager {
	public GameObject st02_broom;
	public GameObject[] st02_trush;
	public GameObject st02_ball;
	public GameObject st02_scissors;
	public GameObject[] st02_bag;
	public GameObject st02_input;
	public GameObject sc00_locker02_l;
	public Animation st02_ball_anim;
	public TweenPosition st02_locker_01;
	public TweenAlpha st02_girl;
	public TweenAlpha st02_kids;
	
	protected override IEnumerator Start() {
		yield return StartCoroutine(base.Start());
		// The intro text opens with the up-screen blocker active; intro_flg stays false until the
		// first BackBtnAction.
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

			Debug.Log(name_3d);

			// Names must match scene object names exactly; any other name does nothing beyond
			// base.Gimmic. up_bag_01 routes to UseScissors and up_scissors_01 to UseBag, so either
			// pairing combines the two items.
			switch(name_3d){
			case "St02_Broom":
				GetBroom();
				break;
			case "St02_Trash":
				UseBroom();
				break;
			case "St02_Ball":
				GetBall();
				break;
			case "St02_Bag":
				UseBall();
				break;
			case "St02_Scissors":
				GetScissors();
				break;
			case "up_bag_01":
				UseScissors();
				break;
			case "up_scissors_01":
				UseBag();
				break;
			case "St02_Door":
				St02_Door();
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
		switch(ui.text.text_gimmic){
		default:
			break;
		}
	}
	//終了ボタンのアクション
	public override void BackBtnAction() {
		base.BackBtnAction();
		// The first press only marks the intro as dismissed. Later presses start the ending only
		// after ClearEvent has set clear_flg, and the flag is reset first so repeated presses
		// cannot start St02StageClear twice.
		if(intro_flg == false){
			intro_flg = true;
		}else if(clear_flg){
			clear_flg = false;
			StartCoroutine(St02StageClear());
		}
	}
	//ほうきを取る
	private void GetBroom(){
		ItemGet("item_broom_01","on");
		st02_broom.SetActive(false);
		UpscreenShow("item_broom_01","upscreen");
	}
	private void UseBroom() {
		// Without the broom the tap does nothing, and no hint text is shown.
		if(item.item_state.Contains("item_broom_01")){
			ItemUse("item_broom_01");
			StartCoroutine(CleanTile());
		}
	}
	private IEnumerator CleanTile() 
	{
		AudioController.Play ("st02_broom");
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		// The collider is disabled before the fade so the trash cannot be tapped again
		// mid-animation; st02_trush[0] disappears at once while [1] fades out.
		st02_trush[1].GetComponent<Collider>().enabled = false;
		st02_trush[1].GetComponent<TweenAlpha>().PlayForward();
		st02_trush[0].SetActive(false);
		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		
	}
	//ロッカー開閉
	public void SwitchSound()
	{
		AudioController.Play ("comm_switch");
	}
	/// <summary>
	/// Starts OpenLocker. After 1.5 s it hides the input panel, enables the locker's collider and
	/// shows the locker close-up in place of the current up-screen.
	/// </summary>
	public void InputClear()
	{
		StartCoroutine(OpenLocker());
	}
	private IEnumerator OpenLocker() 
	{
		AudioController.Play ("comm_key");
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		st02_input.SetActive(false);
		sc00_locker02_l.GetComponent<Collider>().enabled = true;
		UpscreenClose();
		UpscreenShow("Sc00_Locker02","upscreen");
	}
	//サッカーボールを取る
	private void GetBall(){
		ItemGet("item_ball_01","on");
		st02_ball.SetActive(false);
		UpscreenShow("item_ball_01","upscreen");
	}
	private void UseBall() {
		// Without the ball, the Stage text at index 10 is shown instead.
		if(item.item_state.Contains("item_ball_01")){
			ItemUse("item_ball_01");
			StartCoroutine(AttackLocker());
		}else{
			UpscreenShow("TextUp","upscreen");
			TextShow("Stage",10);
		}
	}
	/// <summary>
	/// Timeline: the kick sound and ball animation start at 0 s. At 0.4 s come the impact sound,
	/// the locker tween and the bag fade. At 0.9 s the bag is added and shown. Controls return at
	/// 2.4 s, followed by Stage text 0.
	/// </summary>
	private IEnumerator AttackLocker() 
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);
		AudioController.Play("st02_soccer_01");
		st02_ball_anim.Play("St02_Ball");
		yield return new WaitForSeconds(0.4f);
		AudioController.Play("st02_soccer_02");
		st02_locker_01.PlayForward();
		// The bag's collider goes off so it cannot be tapped during the fade; both bag objects are
		// hidden once the item is granted.
		st02_bag[1].GetComponent<Collider>().enabled = false;
		st02_bag[1].GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(0.5f);

		UpscreenClose();
		ItemGet("item_bag_01","on");
		st02_bag[0].SetActive(false);
		st02_bag[1].SetActive(false);
		UpscreenShow("item_bag_01","upscreen");
		ui.tool.action.obj.SetActive(false);

		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Stage",0);

	}
	//はさみを取る
	private void GetScissors(){
		ItemGet("item_scissors_01","on");
		st02_scissors.SetActive(false);
		UpscreenShow("item_scissors_01","upscreen");
	}
	/// <summary>
	/// UseScissors and UseBag both consume item_bag_01 and item_scissors_01 and start GetRainCoat;
	/// they differ only in which item they check for.
	/// </summary>
	private void UseScissors() {
		if(item.item_state.Contains("item_scissors_01")){
			ItemUse("item_bag_01");
			ItemUse("item_scissors_01");
			StartCoroutine(GetRainCoat());
		}
	}
	private void UseBag() {
		if(item.item_state.Contains("item_bag_01")){
			ItemUse("item_bag_01");
			ItemUse("item_scissors_01");
			StartCoroutine(GetRainCoat());
		}
	}
	/// <summary>
	/// Grants item_bag_02, the only item St02_Door accepts, then shows Stage text 4 after 1.5 s.
	/// </summary>
	private IEnumerator GetRainCoat() 
	{
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
		ui.tool.action.obj.SetActive(false);
		ScreenActive(false);

		ItemGet("item_bag_02","on");
		UpscreenShow("item_bag_02","upscreen");
		yield return new WaitForSeconds(1.5f);
		ScreenActive(true);
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		ui.tool.action.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow("TextUp","upscreen");
		TextShow("Stage",4);

	}
	//ドアを開ける
	private void St02_Door() {
		// Without item_bag_02 the door shows Stage text 8 and nothing is consumed.
		if(item.item_state.Contains("item_bag_02")){
			ItemUse("item_bag_02");
			StartCoroutine(ClearEvent());
		}else{
			UpscreenShow("TextUp","upscreen");
			TextShow("Stage",8);
		}

	}
	/// <summary>
	/// Hides the three banners, fades the top toolbar over 1 s and the bottom one almost at once,
	/// and starts the girl tween at 1 s. At 2 s it fades the bottom toolbar back in and sets
	/// clear_flg, so dismissing the Clear text with back finishes the stage.
	/// </summary>
	private IEnumerator ClearEvent() 
	{
		ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		ScreenActive(false);

		AdManager.Instance.BannerHide("上段バナー");
		AdManager.Instance.BannerHide("下段バナー");
		AdManager.Instance.BannerHide("下段バナーUP");

		btn.top_limiter=true;
		StartCoroutine(top_fade.FadeReverse (1));
		StartCoroutine(bottom_fade.FadeReverse (0.01f));
		yield return new WaitForSeconds(1);
		st02_girl.PlayForward();
		yield return new WaitForSeconds(1);
		StartCoroutine(bottom_fade.FadeStart(0.01f));
		clear_flg = true;
		
		
		ads_limiter = true;
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",0);
	}
	/// <summary>
	/// Plays about 3 s of girl and kids tweens, stops the rain loop and the music with a 1 s
	/// argument, then sends and saves the clear and waits for ClearShow to finish.
	/// </summary>
	public IEnumerator St02StageClear() 
	{
		
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		StartCoroutine(bottom_fade.FadeReverse (0.01f));
		ScreenActive(false);
		AudioController.Play ("comm_umbrella");
		
		st02_girl.PlayReverse();
		yield return new WaitForSeconds(0.5f);
		st02_kids.PlayForward();
		yield return new WaitForSeconds(1.5f);
		st02_kids.PlayReverse();
		yield return new WaitForSeconds(1f);
		AudioController.Stop("bgm_rain",1);
		AudioController.StopMusic (1);
		StartCoroutine(clear.ServerSend ());
		clear.StageSave ();
		// CLEAR 表示
		yield return StartCoroutine(ui.clear.ClearShow (-1));
	}

	
}
