/*
 * Records the current GameEngine.stage_num as cleared in PlayerPrefs and, as a coroutine, logs
 * that clear to the server.
 */
using UnityEngine;
using System.Collections;

public class ClearManager : MonoBehaviour {

	public ClearManager(){
	}

	public void StageSave(){
		// For stage 3 this stores "Clear" under the key ClearStage3.
		PlayerPrefs.SetString ("ClearStage"+GameEngine.stage_num,"Clear");
		PlayerPrefs.SetInt ("LastStage", GameEngine.stage_num);
	}
	public IEnumerator ServerSend(){
		ActTransmission.PostData clearstage = new ActTransmission.PostData("clearstage",GameEngine.stage_num);
		yield return StartCoroutine (ActTransmission.DataTransmission.LogToServer(new ActTransmission.PostData[]{clearstage}));

		yield return null;
	}
}
