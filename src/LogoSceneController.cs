/*
 * Shows or hides the banner ad when the logo scene opens, and returns to the "Level" scene from
 * its back button.
 */
using UnityEngine;

public class LogoSceneController : MonoBehaviour
{
    bool buttonClicked = false;
    // Use this for initialization
    void Start()
    {
        float Aspect = (float)Screen.height / (float)Screen.width;
        // Height over width of at least 1.6 counts as wide: 1920 by 1080 portrait gives 1.78,
        // while 1024 by 768 gives 1.33 and leaves the banner untouched.
        bool isWideScreen = Aspect >= 1.6f;
        if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && isWideScreen && Configure.instance.showBannerOnLogoScene)
        {
            AdsManager.instance.GoogleShowBanner();
        }
        else if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && isWideScreen && !Configure.instance.showBannerOnLogoScene)
        {
            AdsManager.instance.GoogleHideBanner();
        }
    }
    public void BackButtonClick()
    {
        // Only the first tap starts a transition; later taps are ignored for as long as this scene
        // lives.
        if (buttonClicked) return;
        buttonClicked = true;
        SoundManager.instance.ButtonClickAudio();

        gameObject.GetComponent<SceneTransition>().PerformTransition("Level");
    }
}
