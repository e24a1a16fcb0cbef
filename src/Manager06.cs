/*
 * Stage logic that turns taps on named 3D objects into a chain of item pickups and item uses:
 * grass and a tissue from a bag, the tissue wiping dirt, the grass fed to a cat through a numeric
 * keypad, a key from the cat for a lock, then an umbrella for the door. Each item use proceeds
 * only when item.item_state contains that item's id. Timed steps hide the three toolbars and call
 * ScreenActive(false), wait, then restore them. The door starts ClearEvent06, which ends by
 * setting clear_flg. BackBtnAction later consumes that flag and runs St06StageClear, which saves
 * and shows the clear UI.
 */
using UnityEngine;
using System.Collections;

public class Manager06 : GameManager
{
	public GameObject st06_grass;
	public GameObject st06_bag;
	public GameObject st06_pocket;
	public GameObject st06_tissue;
	public GameObject[] st06_use_tissue;
	public GameObject[] st06_dirt;
	public Gimmic_Tenkey st06_input;
	public GameObject[] st06_input_arrow;

	public GameObject[] st06_cat;
	public GameObject[] st06_use_grass;

	public GameObject st06_key;
	public GameObject sc04_up_locker_close;
	public GameObject st06_lock;

	public GameObject st06_umbrella;
	public TweenAlpha st06_man;
	public TweenAlpha st06_cat02;
	public GameObject st06_bag_dummy;
	public GameObject event_fade;

	public GameObject[] st06_use_key;

	#region start
	protected override IEnumerator Start()
	{
		// Yielding on the base coroutine makes the intro text wait until base setup has finished.
		yield return StartCoroutine (base.Start ());
		up_screen.blocker.SetActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 0);
	}
	#endregion

	#region StageUpdate
	protected override void StageUpdate()
	{

	}
	#endregion

	#region Gimmic
	/// <summary>
	/// Dispatches on the exact name of the tapped 3D object after the base handling runs; a null
	/// object or a name with no case does nothing here.
	/// </summary>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
        base.Gimmic(obj3d, obj2d);
		string name_3d = string.Empty, name_2d = string.Empty;
		if (obj3d != null) {
			name_3d = obj3d.name;
			switch (name_3d) {
			case "St06_Grass": GetGrass (); break;
			case "St06_Bag": OpenPocket (); break;
			case "St06_Tissue": GetTissue (); break;
			case "St06_Up_Dirt": UseTissue(); break;
			case "St06_Up_Cat_01": 	UseGrass (); break;

			case "St06_Key": GetKey (); break;
			case "St06_Lock": UseKey (); break;

			case "St06_Umbrella": GetUmbrella (); break;
			case "St06_Door": St06_Door(); break;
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
		// Entering screen 3 plays the cat event once; intro_flg stays true, so later visits skip
		// it.
		case 03:
			if (!intro_flg)
			{
				intro_flg = true;
				StartCoroutine(CatEvent());
			}
			break;
		}
	}
	#endregion

	#region TapBtnAction
	public override void TapBtnAction(){
		base.TapBtnAction ();
		switch (ui.text.text_gimmic) {
		default:
			break;
		}
	}
	#endregion

	#region BackBtnAction
	/// <summary>
	/// The clear sequence starts from the back button only after ClearEvent06 has set clear_flg, so
	/// the player dismisses the clear text first.
	/// </summary>
	public override void BackBtnAction(){
		base.BackBtnAction ();
		// Runs on every back press, so a partly entered keypad code is discarded whenever the
		// player backs out.
		st06_input.TenkeyReset ();
		if (clear_flg) {
			clear_flg = false;
			StartCoroutine (St06StageClear());
		}
	}
	#endregion

	/// <summary>
	/// Blocks input for the 1.5 second cat sound, then restores the toolbars and shows intro text
	/// 4.
	/// </summary>
	IEnumerator CatEvent()
	{
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);

		AudioController.Play ("st06_cat");
		yield return new WaitForSeconds (1.5f);

		ScreenActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
		
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 4);
	}

	void GetGrass()
	{
		ItemGet ("item_grass_01", "on");
		st06_grass.SetActive (false);
		UpscreenShow ("item_grass_01", "upscreen");
	}

	void OpenPocket()
	{
		AudioController.Play ("st06_zipper");
		// Turning off the bag's collider means the zipper opens only once; later taps on the bag
		// never reach OpenPocket.
		st06_bag.GetComponent<Collider> ().enabled = false;
		st06_pocket.SetActive (true);
	}

	void GetTissue()
	{
		ItemGet ("item_tissue_01", "on");
		st06_tissue.SetActive (false);
		UpscreenShow ("item_tissue_01", "upscreen");
	}

    void UseTissue()
    {
        // Without the tissue in the inventory, tapping the dirt does nothing.
        if (item.item_state.Contains("item_tissue_01"))
        {
            ItemUse("item_tissue_01");
            StartCoroutine(CleanWindow());
        }
    }

	IEnumerator CleanWindow()
	{
		AudioController.Play ("st01_wipe");

		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		ScreenActive (false);

		// The collider is turned off before the fade starts so the dirt can't be tapped again
		// mid-fade and start a second CleanWindow.
		st06_dirt[2].GetComponent<Collider>().enabled = false;
		st06_dirt [2].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (2f);

		st06_use_tissue [0].SetActive (true);
		st06_use_tissue [1].SetActive (true);

		// After the 2 second fade, every dirt object is hidden, not just index 2.
		for (int i = 0; i < st06_dirt.Length; i++) {
			st06_dirt [i].SetActive (false);
		}

		ScreenActive (true);
		ui.tool.top.obj.SetActive (true);
		ui.tool.bottom.obj.SetActive (true);
		ui.tool.action.obj.SetActive (true);
	}

    /// <summary>
    /// Turning off the cat's collider stops repeat feeding; from here on, keypad presses arrive
    /// through St06_InputNum.
    /// </summary>
    void UseGrass()
    {
        if (item.item_state.Contains("item_grass_01"))
        {
            ItemUse("item_grass_01");
            st06_input_arrow[0].SetActive(true);
            st06_use_grass[0].SetActive(true);

            st06_cat[0].GetComponent<Collider>().enabled = false;
        }
    }

    public void St06_InputNum(int num)
    {
        StartCoroutine(St06_Input(num));
    }

	/// <summary>
	/// Animates one keypad digit over about 1.5 seconds. Grass overlay 0 and overlay num fade in,
	/// cat sprites 2 and 3 fade in, the grass fades back out, and the cat tweens reset. Only then
	/// is the digit passed to the keypad. For example, num 3 fades st06_use_grass[3], so num must
	/// be a valid index into that array; num 0 tweens overlay 0 twice.
	/// </summary>
	IEnumerator St06_Input(int num)
	{
		AudioController.Play ("st06_grass");

		st06_input_arrow[0].SetActive(false);

		st06_use_grass[0].GetComponent<TweenAlpha> ().PlayForward ();
		st06_use_grass[num].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (0.5f);

		st06_cat [2].GetComponent<TweenAlpha> ().PlayForward ();
		st06_cat [3].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (0.5f);

		st06_use_grass[0].GetComponent<TweenAlpha> ().PlayReverse ();
		st06_use_grass[num].GetComponent<TweenAlpha> ().PlayReverse ();
		yield return new WaitForSeconds (0.5f);

		st06_cat [2].GetComponent<TweenAlpha> ().ResetToBeginning ();
		st06_cat [3].GetComponent<TweenAlpha> ().ResetToBeginning ();
		st06_input_arrow[0].SetActive(true);
		
		// The digit reaches the keypad only after the animation, so the input arrow is hidden for
		// the whole 1.5 seconds.
		st06_input.TenkeyInput (num);
	}

    /// <summary>
    /// Swaps cat sprite 0 for sprite 1 and enables the key's collider, which makes the key pickable
    /// only after a correct code.
    /// </summary>
    public void St06_InputOK()
    {
        AudioController.Play("st06_cat");

        st06_input_arrow[0].SetActive(false);

        st06_cat[0].SetActive(false);
        st06_cat[1].SetActive(true);

        st06_use_grass[0].SetActive(false);

        st06_key.GetComponent<Collider>().enabled = true;
    }

    public void St06_InputNG()
    {
        UpscreenClose();
        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 0);
    }


    /// <summary>
    /// Reverses the sprite swap made by St06_InputOK once the key is taken.
    /// </summary>
    void GetKey()
    {
        ItemGet("item_key_01", "on");
        st06_key.SetActive(false);

        st06_cat[0].SetActive(true);
        st06_cat[1].SetActive(false);

        UpscreenShow("item_key_01", "upscreen");
    }

    void UseKey()
    {
        if (item.item_state.Contains("item_key_01"))
        {
            AudioController.Play("comm_key");

            st06_use_key[0].SetActive(true);
            st06_use_key[1].SetActive(true);

            ItemUse("item_key_01");
            st06_lock.SetActive(false);

            // The locker becomes tappable only after the lock is opened with the key.
            sc04_up_locker_close.GetComponent<Collider>().enabled = true;
        }
    }

    void GetUmbrella()
    {
        ItemGet("item_umbrella_07", "on");
        st06_umbrella.SetActive(false);

        // The umbrella is added to the inventory at once; the coroutine only handles the locked
        // display and the follow-up text.
        StartCoroutine(GetUmbrellaSub());
    }

    IEnumerator GetUmbrellaSub()
    {
        ui.tool.top.obj.SetActive(false);
        ui.tool.bottom.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        ScreenActive(false);

        UpscreenShow("item_umbrella_07", "upscreen");

        yield return new WaitForSeconds(1.5f);

        ScreenActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.bottom.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        // Closes the item popup before showing stage text 2 in its place.
        UpscreenClose();

        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 2);
    }

    /// <summary>
    /// With the umbrella this starts the clear sequence; otherwise it shows stage text 4.
    /// </summary>
    void St06_Door()
    {
        if (item.item_state.Contains("item_umbrella_07"))
        {
            ItemUse("item_umbrella_07");
            StartCoroutine(ClearEvent06());
        }
        else
        {
            UpscreenShow("TextUp", "upscreen");
            TextShow("Stage", 4);
        }
    }

    /// <summary>
    /// Clear timeline of about 7 seconds. Banners are hidden and the top and bottom bars fade out
    /// over 1 second. The man and cat tween in for 2 seconds and out for 2 seconds. event_fade
    /// shows for 2 seconds, then the bottom bar fades back in, clear_flg is set and the clear text
    /// is shown.
    /// </summary>
    IEnumerator ClearEvent06()
    {
        ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
        ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();

        ScreenActive(false);

        AdManager.Instance.BannerHide("上段バナー");
        AdManager.Instance.BannerHide("下段バナー");
        AdManager.Instance.BannerHide("下段バナーUP");
        btn.top_limiter = true;

        StartCoroutine(top_fade.FadeReverse(1.0f));
        StartCoroutine(bottom_fade.FadeReverse());

        yield return new WaitForSeconds(1.0f);

        AudioController.Play("comm_umbrella");

        st06_bag_dummy.SetActive(false);
        st06_man.PlayForward();
        st06_cat02.PlayForward();
        yield return new WaitForSeconds(2.0f);

        st06_man.PlayReverse();
        st06_cat02.PlayReverse();
        yield return new WaitForSeconds(2.0f);

        event_fade.SetActive(true);

        yield return new WaitForSeconds(2.0f);

        StartCoroutine(bottom_fade.FadeStart());
        clear_flg = true;

        ads_limiter = true;

        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
    }

	/// <summary>
	/// The bottom bar fades while music stops over 1 second, then the rain loop stops. ServerSend
	/// runs as its own coroutine alongside StageSave, and this coroutine waits only for ClearShow
	/// to finish.
	/// </summary>
	public IEnumerator St06StageClear()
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
}
