/*
 * Drives the options screen. It labels the sound and vibration toggles from PlayerPrefs, where 1
 * means on and a missing key counts as off, and each click flips and saves the matching setting.
 * The leaderboard and the store link open half a second after their click. All buttons share the
 * buttonClicked flag as a debounce, and on entry the banner ad is shown or hidden according to
 * Configure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class OptionsSceneController : MonoBehaviour {

	public Text titleText;
	public Text soundText;
	public Text vibrateText;

	/// <summary>
	/// Blocks further clicks while true. ResetButtonClicked clears it one second later, except
	/// after Back, which loads the Main scene instead.
	/// </summary>
	private bool buttonClicked;

	// Use this for initialization
	void Start ()
	{
		titleText.text = Language.instance.TextOptions;

		if (PlayerPrefs.GetInt(Language.stringSoundOn, 0) == 1)
		{
			soundText.text = Language.instance.TextSoundOn;
		}

		else
		{
			soundText.text = Language.instance.TextSoundOff;
		}

		if (PlayerPrefs.GetInt(Language.stringVibrateOn, 0) == 1)
		{
			vibrateText.text = Language.instance.TextVibrateOn;
		}

		else
		{
			vibrateText.text = Language.instance.TextVibrateOff;
		}

		// When the Google banner is disabled, neither branch runs and the banner is left as it
		// was.
		if (Configure.instance.enableGoogleBanner &&
			Configure.instance.IsShowBanner() &&
			Configure.instance.showBannerOnOptionScene)
		{
			AdsManager.instance.GoogleShowBanner();
		}

		else if (Configure.instance.enableGoogleBanner &&
			Configure.instance.IsShowBanner() &&
			!Configure.instance.showBannerOnOptionScene)
		{
			AdsManager.instance.GoogleHideBanner();
		}
	}

	public void BackButtonClick()
	{
		if (buttonClicked)
		{
			return;
		}

		buttonClicked = true;

		SoundManager.instance.ButtonClickAudio();

		SceneManager.LoadScene("Main");
	}
	
	IEnumerator ResetButtonClicked()
	{
		yield return new WaitForSeconds(1.0f);
		buttonClicked = false;
	}

	public void SoundButtonClick()
	{
		if (buttonClicked)
		{
			return;
		}
		
		buttonClicked = true;

		StartCoroutine(ResetButtonClicked());

		if (PlayerPrefs.GetInt(Language.stringSoundOn, 0) == 1)
		{
			PlayerPrefs.SetInt(Language.stringSoundOn, 0);
			soundText.text = Language.instance.TextSoundOff;
		}
		
		else
		{
			PlayerPrefs.SetInt(Language.stringSoundOn, 1);
			soundText.text = Language.instance.TextSoundOn;
		}

		SoundManager.instance.ButtonClickAudio();
	}

	public void VibrateButtonClick()
	{
		if (buttonClicked)
		{
			return;
		}
		
		buttonClicked = true;

		StartCoroutine(ResetButtonClicked());

		SoundManager.instance.ButtonClickAudio();

		// The label shows the state after the toggle: a stored 1 becomes 0 and reads as Off.
		if (PlayerPrefs.GetInt(Language.stringVibrateOn, 0) == 1)
		{
			PlayerPrefs.SetInt(Language.stringVibrateOn, 0);
			vibrateText.text = Language.instance.TextVibrateOff;
		}
		
		else
		{
			PlayerPrefs.SetInt(Language.stringVibrateOn, 1);
			vibrateText.text = Language.instance.TextVibrateOn;
		}

		SoundManager.instance.Vibrate();
	}

	public void LeaderboardButtonClick()
	{
		if (buttonClicked)
		{
			return;
		}

		buttonClicked = true;

		StartCoroutine(ResetButtonClicked());
		
		SoundManager.instance.ButtonClickAudio();

		// The leaderboard call runs half a second after the click, once the click sound has
		// started.
		StartCoroutine(ShowLeaderboard());
	}

	IEnumerator ShowLeaderboard()
	{
		yield return new WaitForSeconds (0.5f);

		LeaderboardController.Show ();
	}

	public void RateButtonClick()
	{
		if (buttonClicked)
		{
			return;
		}
		
		buttonClicked = true;

		StartCoroutine(ResetButtonClicked());
		
		SoundManager.instance.ButtonClickAudio();

		StartCoroutine(OpenULR ());
	}

	IEnumerator OpenULR()
	{
		yield return new WaitForSeconds (0.5f);

		// Passes the Google store ID string from Configure straight to Application.OpenURL.
		Application.OpenURL (Configure.instance.googleStoreAppID);
	}
}
