/*
 * Titles the levels scene and shows or hides the banner by this scene's flag when banners are
 * enabled and allowed; Back loads the main scene directly, not through a SceneTransition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelsSceneController : MonoBehaviour
{
	public Text levelsTitle;

	void Start ()
	{
		levelsTitle.text = Language.instance.TextLevels;
		if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && Configure.instance.showBannerOnLevelsScene)
		{
			AdsManager.instance.GoogleShowBanner();
		}
		else if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && !Configure.instance.showBannerOnLevelsScene)
		{
			AdsManager.instance.GoogleHideBanner();
		}
	}
	public void BackButtonClick()
	{
		SoundManager.instance.ButtonClickAudio();
		SceneManager.LoadScene("Main");
	}
}
