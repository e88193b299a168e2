/*
 * Loads saved game data, requests Google banner and interstitial ads when Configure enables them,
 * then starts a one-second coroutine that loads the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SplashSceneController : MonoBehaviour 
{	
	void Start () 
	{
		GameData.instance.LoadGameData();

		if(Configure.instance.enableGoogleBanner) // optional, adjust with its monetization strategy
		{
			AdsManager.instance.GoogleRequestBanner();
		}

        if (Configure.instance.enableGoogleInterstitial) // optional, adjust with its monetization strategy
		{
			AdsManager.instance.GoogleRequestInterstitial();
		}

        StartCoroutine(LoadMainScene());
	}
	
	IEnumerator LoadMainScene()
	{
		yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("Main");
	}
}
