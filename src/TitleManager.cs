/*
 * Runs the title screen. Awake prepares the fade and records the device type in PlayerPrefs. Start
 * plays music and uses a stored server-check flag plus ad data to decide whether the package view
 * appears. The start and select buttons share btn_limiter, so only the first press hides the
 * banner and runs SceneMove, which fades out the music and screen before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;


public class TitleManager : MonoBehaviour
{
    public ActPackage actpackage;
    public AdEscapeBaner adescapebanner;
    private static Dictionary<string, int> switchTable;
    public GameObject btn_policy;
    /// <summary>
    /// Set on the first start or select press and never cleared here, so later presses are ignored
    /// until the scene changes.
    /// </summary>
    public bool btn_limiter{ get; set; } 
    public UI_Fade fade;
    private string policy_url = "https://games.example/api/template/escape/privacypolicy.html";

    void Awake()
    {   //タイトル準備
       
        fade.Init();
        if (DeviceInfo.IsTablet)
        {
            PlayerPrefs.SetString("use_terminal", "and_tablet");
        }
        else
        {
            PlayerPrefs.SetString("use_terminal", "smartphone");
        }
    }


    IEnumerator Start()
    {
        AudioController.PlayMusic("game_start");
        adescapebanner.Init();

        // An unset flag reads as "off". It is reset to "off" only after the package view loads.
        if (PlayerPrefs.GetString("servercheck", "off") == "on")
        {
            // Waits one frame before touching the ad singletons.
            yield return null;

            if (Singleton<AdInterstitial>.Instance != null)
            {
                Singleton<AdInterstitial>.Instance.Init();
            }

            if(Act.ActData.GetString("adenable") == "adon")
            {
                if(actpackage.EnableDisplay())
                {
                    actpackage.LoadUniWebView();
                    PlayerPrefs.SetString("servercheck", "off");
                }
            }
            else
            {
                actpackage.gameObject.SetActive(false);
            }
        }
        else
        {
            actpackage.gameObject.SetActive(false);
        }
    }

    public void ActPackageClose()
    {
        actpackage.Close();
        adescapebanner.Show();
    }


    public void BtnStart()
    {
        if (!btn_limiter)
        {
            btn_limiter = true;
            AudioController.Play("btn_imp");
            adescapebanner.Hide();
            StartCoroutine(SceneMove("Stage01"));
        }
    }


    public void BtnSelect()
    {
        if (!btn_limiter)
        {
            btn_limiter = true;
            AudioController.Play("btn_imp");
            adescapebanner.Hide();
            StartCoroutine(SceneMove("Select"));
        }
    }


    public void BtnPolicy()
    {
        Application.OpenURL(policy_url);
    }


    public IEnumerator SceneMove(string scene_name)
    {
        AudioController.StopMusic(2.0f);
        // Waits for the 2 second fade and then 1 more second, so the scene loads about 3 seconds
        // after the press.
        yield return StartCoroutine(fade.FadeOut(2.0f));
        yield return new WaitForSeconds(1.0f);
        // Any name other than these two cases loads nothing.
        switch (scene_name)
        {
            case "Stage01":
                SceneManager.LoadScene("Stage01"); break;
            case "Select":
                SceneManager.LoadScene("Select"); break;
        }
    }
}
