/*
 * Titles the level scene with the level that LevelBlock stored in LevelLoader, and shows or hides
 * the banner by this scene's flag; if banners are disabled or IsShowBanner is false, the banner is
 * left as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSceneController : MonoBehaviour
{
	public Text levelText;
	bool buttonClicked;
	void Start ()
	{
		levelText.text = Language.instance.TextLevel + " " + LevelLoader.instance.level.ToString();
		if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && Configure.instance.showBannerOnLevelScene)
		{
			AdsManager.instance.GoogleShowBanner();
		}
		else if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && !Configure.instance.showBannerOnLevelScene)
		{
			AdsManager.instance.GoogleHideBanner();
		}
	}
	public void BackButtonClick()
	{
		if (buttonClicked)
			return;
		buttonClicked = true;
		SoundManager.instance.ButtonClickAudio();
		gameObject.GetComponent<SceneTransition>().PerformTransition("Levels");
	}
}
