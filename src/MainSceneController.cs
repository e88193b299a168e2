/*
 * Drives the main menu. On start it clears the mode, quiz type, level and logo held by
 * LevelLoader, fills the localized labels, sets banner visibility and starts a silent Google Play
 * Games sign-in. Menu taps then lead to the level list, shop, options or multiplayer scenes, and
 * Escape quits. All buttons share one flag, so only the first tap acts until the scene loads
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainSceneController : MonoBehaviour
{
    // Header text
    public Text playText, multiplayerText, shopText, optionsText;

    // Other stuff
    private bool buttonClicked = false;

    // Use this for initialization
    void Start()
    {
        // First, revert back values
        LevelLoader.instance.multiplayerMode = false;
        // Resetting here means every return to the menu starts from single play with nothing
        // selected.
        LevelLoader.instance.quizType = QUIZ_TYPE.NONE;
        LevelLoader.instance.level = 0;
        LevelLoader.instance.logo = 0;

        playText.text = Language.instance.TextPlay;
        multiplayerText.text = Language.instance.TextMultiplayer;
        shopText.text = Language.instance.TextShop;
        optionsText.text = Language.instance.TextOptions;

        // The banner is touched only when ads are enabled and IsShowBanner allows it; the
        // per-scene setting then picks show or hide.
        if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && Configure.instance.showBannerOnMainScene)
        {
            AdsManager.instance.GoogleShowBanner();
        }
        else if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && !Configure.instance.showBannerOnMainScene)
        {
            AdsManager.instance.GoogleHideBanner();
        }

        // InitializeInstance runs before Authenticate, which calls PlayGamesPlatform.Instance
        // directly.
        MultiplayerPlatform.Instance.InitializeInstance();
        System.Action<bool> authCallback = (bool success) =>
        {
            if (success)
            {

            }
            else
            {
                Debug.Log("Auto Authorize failed!");
            }
        };

        // true asks for a silent sign-in; a failure is only logged and the menu stays usable.
        MultiplayerPlatform.Instance.Authenticate(authCallback, true);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Exit the application
            Application.Quit();
        }
    }

    public void PlayButtonClick()
    {
        if (buttonClicked) return;
        buttonClicked = true;
        SoundManager.instance.ButtonClickAudio();

        // The quiz type is set before the transition so the next scene can read it.
        LevelLoader.instance.quizType = QUIZ_TYPE.LOGO_QUIZ;

        gameObject.GetComponent<SceneTransition>().PerformTransition("Levels");
    }

    public void ExtraLevelsButtonClick()
    {

    }

    public void GetHintsButtonClick()
    {
        if (buttonClicked) return;
        buttonClicked = true;
        SoundManager.instance.ButtonClickAudio();
        // Unlike Play, these buttons load their scene directly without the SceneTransition effect.
        SceneManager.LoadScene("Shop");
    }

    public void OptionsButtonClick()
    {
        if (buttonClicked) return;
        buttonClicked = true;
        SoundManager.instance.ButtonClickAudio();
        SceneManager.LoadScene("Options");
    }

    public void MultiplayerButtonClick()
    {
        if (buttonClicked) return;
        buttonClicked = true;
        SoundManager.instance.ButtonClickAudio();
        SceneManager.LoadScene("Multiplayer");
    }
}
