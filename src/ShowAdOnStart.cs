/*
 * Once the scene starts, checks every half second until ads are initialized and the rewarded video
 * placement is ready. It then shows that video, and the callback logs how it ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAdOnStart : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start () {
		while (!Advertisement.isInitialized || !Advertisement.IsReady("rewardedVideo")) {
			yield return new WaitForSeconds(0.5f);
		}

		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show("rewardedVideo", options);
	}

	void HandleShowResult(ShowResult result)
	{
		// Finished and Skipped are logged as information, and Failed is logged as an error.
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;

		}
	}

}
