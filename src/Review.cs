/*
 * Opens a review page, a second link, or a prefilled bug-report email. Each public Pre method
 * first sets AdInterstitial.IsExclusion when AdInterstitial.IsAd is true, then passes a menu key
 * to ReviewAction. Start must run first so the URLs, address and subject are set.
 */
using UnityEngine;

public class Review : MonoBehaviour
{
	string review_url;
	string asobi_url;

	public string email = "None";
	public string subject; 

	void Start() {
		// ActDataクラスよりreviewurlを初期化する
		review_url = Act.ActData.GetString ("reviewurl");
		asobi_url = "http://bit.ly/1ICIzbc";
		email = "support@mail.example";
		subject = "脱出ゲーム 雨宿り：不具合報告";
		//v1.2 スペース問題対応（WWW.EscapeURLの使い方）
		subject = WWW.EscapeURL (subject).Replace ("+", "%20");
		subject += "ver102"; 
	}

	public void PreReview ()
	{
		if (AdInterstitial.IsAd) 
		{
			AdInterstitial.IsExclusion = true;
		}

		ReviewAction ("Review");
	}

	public void PreAsobi ()
	{
		if (AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}

		ReviewAction ("Asobi");
	}

	public void PreReport ()
	{
		if (AdInterstitial.IsAd) {
			AdInterstitial.IsExclusion = true;
		}
		
		ReviewAction ("Report");
	}

	void ReviewAction(string menu)
	{
		switch (menu) {
		case "Review":
			// Either branch opens review_url; the first call also stores ReviewFin as 1.
			if (PlayerPrefs.GetInt ("ReviewFin") != 1) {
				PlayerPrefs.SetInt ("ReviewFin", 1);
				Application.OpenURL (review_url);
			} else if (PlayerPrefs.GetInt ("ReviewFin") == 1) {
				Application.OpenURL (review_url);
			}
			break;
		case "Report":
			Application.OpenURL ("mailto:" + email + "?subject=" + subject); 
			break;
		case "Asobi":
			Application.OpenURL (asobi_url);
			break;
		default:
			break;
		}
	
	}
}
