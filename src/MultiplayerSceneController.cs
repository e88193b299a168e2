/*
 * Runs a two-player, five-round logo quiz over a Google Play Games multiplayer session. It also
 * covers sign-in, sign-out, quick match, invitations and the results screen. Each frame, Update
 * polls MultiplayerListener's state, and the Playing or Finished state opens the setting-up panel,
 * which starts the PlayFirstLogo coroutine. Each round then ends in the public PlayNextLogo
 * coroutine. The host (ConnectOrder 1) picks each logo and broadcasts it, while the client polls
 * the listener's fields until the values arrive. The flags playingGame, opponentQuit, finishGame,
 * fakeMatch and quickMatchWaiting are shared between Update and the coroutines and are reset
 * together in CancelGame. If a quick match or a broadcast wait runs too long, play switches to a
 * simulated opponent or to a mode that treats the opponent as gone.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames.BasicApi.Multiplayer;

public class MultiplayerSceneController : MonoBehaviour
{
    public Text titleText;

    /// <summary>
    /// Each Show*Panel method below sets the active flag of every panel in this group except
    /// messagePanel. Only EnableMessagePanel and DisableMessagePanel change messagePanel, so it can
    /// stay visible above whichever panel is showing.
    /// </summary>
    [Header("Panel")]
    public GameObject signOutPanel;
    public GameObject menuPanel;
    public GameObject playingPanel;
    public GameObject logoButtonPanel;
    public GameObject myPointPanel;
    public GameObject opponentPointPanel;
    public GameObject playingMessagePanel;
    public GameObject gameOverPanel;
    public GameObject settingUpPanel;
    public GameObject invitationPanel;
    public GameObject messagePanel;

    [Header("Sign Out Panel")]
    public Text signInText;
    public Button signIn;

    [Header("Menu Panel")]
    public Text quickMatchText;
    public Text sendInvitationText;
    public Text inboxText;
    public Text signOutText;
    public Button quickMatchButton;
    public Button sendInvitationButton;
    public Button inboxButton;
    public Button signOutButton;

    [Header("Playing Panel")]
    public int playingLogo;
    /// <summary>
    /// Raised by UpdatePlayerPointUI and UpdateOpponentPointUI on correct answers and reset to 0 in
    /// ShowPlayingPanel. ShowGameOverPanel compares the two scores to pick the result and the hint
    /// bonus.
    /// </summary>
    public int myScore;
    public int opponentScore;
    /// <summary>
    /// Update derives logoLeftTime from this value. With logoStartTime 10, timePerLogo 15 and
    /// Time.time 20, the result is 10 + 15 - 20 = 5 seconds left.
    /// </summary>
    public float logoStartTime;
    public float logoLeftTime;
    public Text youText;
    public Text opponentText;
    /// <summary>
    /// Each answer slot has two children: child 0 is switched on for a correct answer and child 1
    /// for a wrong one. ShowPlayingPanel hides both in every slot.
    /// </summary>
    public GameObject myAnswerObject1;
    public GameObject myAnswerObject2;
    public GameObject myAnswerObject3;
    public GameObject myAnswerObject4;
    public GameObject myAnswerObject5;
    public GameObject opponentAnswerObject1;
    public GameObject opponentAnswerObject2;
    public GameObject opponentAnswerObject3;
    public GameObject opponentAnswerObject4;
    public GameObject opponentAnswerObject5;
    public Text playingMessageText;

    [Header("Game")]
    public bool playingGame = false;
    /// <summary>
    /// Set when the listener reports Aborted, or when a wait in PlayNextLogo times out. While it is
    /// set, the polling loops stop and the opponent is scored wrong. Only CancelGame clears it.
    /// </summary>
    public bool opponentQuit = false;
    /// <summary>
    /// Set by Update when the listener reports Finished. After the fifth round, PlayNextLogo waits
    /// for this flag before showing the results.
    /// </summary>
    public bool finishGame = false;

    [Header("Game Over Panel")]
    public Text gameOverText;
    public Text gameOverYouText;
    public Text gameOverYouScoreText;
    public Text gameOverOpponentText;
    public Text gameOverOpponentScoreText;
    public Text gameOverButtonText;
    public Text gameOverHintBonusText;

    [Header("Setting Up Panel")]
    public Text settingUpPanelText;

    [Header("Invitation Panel")]
    public Text invitationPanelText;
    public Text acceptInvitationButtonText;
    public Text declineInvitationButtonText;

    [Header("Message Panel")]
    public Text messagePanelText;
    public Text messagePanelButtonText;


    /// <summary>
    /// Debounce flag shared by every button handler. A click sets it, further clicks are ignored
    /// while it is set, and ResetClicked clears it after 1 second by default or 5 seconds for the
    /// invitation buttons.
    /// </summary>
    private bool buttonClicked;

    // This client is whether searching for an opponent in the quick match or not
    private bool quickMatchWaiting = false;
    
    // This client is whether fake match mode or not
    private bool fakeMatch;

    // Logo has been given in current game. 
    public List<string> playedLogos = new List<string>();

    /// <summary>
    /// The polling loops add a nominal 0.1 per poll and compare the total with this limit, so the
    /// wait ends after about 600 polls.
    /// </summary>
    private float maxWaitingTime = 60.0f; // seconds
        
    /// <summary>
    /// Replaced with a new lambda on each Authorize call.
    /// </summary>
    private Action<bool> mAuthCallback = null;

    // Use this for initialization
    void Start()
    {
        // Sets the localized title and sign-in labels and marks LevelLoader as being in
        // multiplayer mode. A signed-in user goes straight to the menu; otherwise the panels keep
        // the state the scene starts with.
        titleText.text = Language.instance.TextMultiplayer;
        signInText.text = Language.instance.TextSignInWithGoogle;

        LevelLoader.instance.multiplayerMode = true;

        // If user already signed in, show menu panel
        if (MultiplayerPlatform.Instance.IsAuthenticated())
        {
            ShowMenuPanel();
        }

        // The ratio is height over width. For example, 1920 by 1080 gives 1.78, which counts as
        // tall, while 1024 by 768 gives 1.33. The banner is only shown or hidden on tall screens
        // and is left untouched otherwise.
        float ratio = (float)Screen.height / (float)Screen.width;
        bool tallScreen = ratio >= 1.6f ? true : false;

        // Both branches need the same three conditions, and showBannerOnMultiplayerScene alone
        // decides between showing and hiding the banner.
        if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && tallScreen && Configure.instance.showBannerOnMultiplayerScene)
        {
            AdsManager.instance.GoogleShowBanner();
        }
        else if (Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && tallScreen && !Configure.instance.showBannerOnMultiplayerScene)
        {
            AdsManager.instance.GoogleHideBanner();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame before any other check, even when no listener exists, so an invitation
        // can appear on any panel.
        UpdateInvitation();

        if (playingGame)
        {
            // Update logo left time
            logoLeftTime = logoStartTime + Configure.instance.timePerLogo - Time.time;

            // Close logo if answer time is over
            if (logoLeftTime <= 0)
            {
                logoLeftTime = 0;
                playingMessageText.text = "0";

                // Nothing in this branch clears playingGame, so this lookup and call repeat on
                // every frame until the countdown is stopped or logoStartTime moves forward.
                Logo logo = GameObject.FindGameObjectWithTag("Logo").GetComponent<Logo>();

                logo.MultiplayerWrongAnswer();
            }
            else
            {
                // Rounding up means that 0.2 seconds left still shows 1, and the label reads 0
                // only in the time-over branch above.
                playingMessageText.text = Mathf.Ceil(logoLeftTime).ToString();
            }
        }

        // Without a listener there is no match, so the fake timer and the state switch below are
        // skipped.
        if (MultiplayerListener.Instance == null)
        {
            return;
        }

        // In fake multiplayer, the wait is measured from the listener's RoomSetupStartTime. With
        // faceWaitOpponentTime 10 and 3.4 seconds elapsed, the message shows ceil(6.6) = 7.
        if (Configure.instance.fakeMultiplayer && quickMatchWaiting)
        {
            float waitTime = Time.time - MultiplayerListener.Instance.RoomSetupStartTime;

            if (Configure.instance.fakeShowCountdown)
            {
                messagePanelText.text = Language.instance.TextWaitingOpponent + "\n" + Mathf.CeilToInt(Configure.instance.faceWaitOpponentTime - waitTime);
            }

            if (waitTime > Configure.instance.faceWaitOpponentTime)
            {
                // CancelGame runs first because it resets fakeMatch and quickMatchWaiting. Setting
                // fakeMatch afterwards makes sure PlayFirstLogo, started by ShowSettingUpPanel,
                // sees the fake mode. The return skips the state switch for this frame.
                CancelGame();
                quickMatchWaiting = false;
                fakeMatch = true;
                ShowSettingUpPanel();
                return;
            }
        }
        // Playing and Finished both call ShowSettingUpPanel on every frame. Its guard makes only
        // the first call of a match switch panels and start PlayFirstLogo. SetupFailed cancels the
        // game but leaves the current panel in place.
        switch (MultiplayerListener.Instance.State)
        {
            case MultiplayerListener.GameState.SettingUp:
                break;
            case MultiplayerListener.GameState.SetupFailed:
                CancelGame();
                break;
            case MultiplayerListener.GameState.Aborted:
                if (!opponentQuit)
                {
                    opponentQuit = true;
                }
                break;
            case MultiplayerListener.GameState.Finished:
                ShowSettingUpPanel();

                if (!finishGame)
                {
                    finishGame = true;
                }
                break;
            case MultiplayerListener.GameState.Playing:
                if (quickMatchWaiting)
                {
                   quickMatchWaiting = false;
                }
                ShowSettingUpPanel();
                break;
        }
    }

    // Authorize sign in user
    private void Authorize(bool silent)
    {
        mAuthCallback = (bool success) =>
        {
            if (success)
                ShowMenuPanel();
            else
                Debug.Log("Authorize failed!");
        };

        MultiplayerPlatform.Instance.Authenticate(mAuthCallback, silent);
    }

    /// <summary>
    /// With actualClick false, which OnApplicationPause passes, the debounce and click sound are
    /// skipped. The game is always cancelled first. From any match-related panel or the message
    /// panel the user returns to the menu; from the menu, sign-in or invitation panel the "Main"
    /// scene is loaded.
    /// </summary>
    public void BackButtonClick(bool actualClick = true)
    {
        if (actualClick)
        {
            if (buttonClicked)
            {
                return;
            }

            buttonClicked = true;
            StartCoroutine(ResetClicked());

            SoundManager.instance.ButtonClickAudio();
        }

        CancelGame();

        if (IsShowingSettingUpPanel() || IsShowingPlayingPanel() || IsShowingGameOverPanel() || IsShowingMessagePanel())
        {
            ShowMenuPanel();
        }
        else
        {
            SceneManager.LoadScene("Main");
        }
    }

    /// <summary>
    /// Cancels the pending match and any listener, then returns to the menu, under the same
    /// debounce as the other buttons.
    /// </summary>
    public void MessagePanelCloseButtonClicked()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        CancelGame();
        ShowMenuPanel();
    }

    /// <summary>
    /// Clears the shared debounce flag after the delay, which ends the window in which clicks are
    /// ignored.
    /// </summary>
    IEnumerator ResetClicked(float delay = 1.0f)
    {
        yield return new WaitForSeconds(delay);
        buttonClicked = false;
    }


    /// <summary>
    /// Waits half a second after the click, then starts interactive sign-in by calling Authorize
    /// with silent set to false.
    /// </summary>
    IEnumerator DoSignIn(float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);

        // start the interactive sign-in process
        Authorize(false);
    }

    public void OnSignInClicked()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        StartCoroutine(DoSignIn());
    }

    /// <summary>
    /// The menu buttons are disabled so that only one match request is made; only CancelGame turns
    /// them back on. quickMatchWaiting is set before the room is requested, so Update's
    /// fake-opponent timer covers the whole search.
    /// </summary>
    public void OnQuickMatch()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        DisableMenuButtons();
        quickMatchWaiting = true;
        MultiplayerListener.CreateQuickGame();
    }

    /// <summary>
    /// Returns to the idle state. It resets the game flags and logo history and cleans up the
    /// listener when one exists. It does not switch panels.
    /// </summary>
    public void CancelGame()
    {
        // This is the only call that re-enables the menu buttons after the quick match, invite or
        // inbox handlers, or an accepted invitation, disabled them.
        EnableMenuButtons();

        playingGame = false;
        finishGame = false;
        fakeMatch = false;
        opponentQuit = false;
        quickMatchWaiting = false;

        // Clearing the history lets the next match use any logo again, including ones from the
        // previous match.
        playedLogos.Clear();

        if(MultiplayerListener.Instance != null)
        {
            MultiplayerListener.Instance.CleanUp();
        }
    }

    /// <summary>
    /// Disables the menu buttons, then opens the invitation screen after a short delay. The buttons
    /// stay disabled until CancelGame runs.
    /// </summary>
    public void OnInvite()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        DisableMenuButtons();

        StartCoroutine(DoInvite());
    }

    /// <summary>
    /// CreateWithInvitationScreen is called on the class, not on Instance, so it works before any
    /// listener exists.
    /// </summary>
    IEnumerator DoInvite(float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);
        MultiplayerListener.CreateWithInvitationScreen();
    }

    /// <summary>
    /// Same pattern as OnInvite, but opens the inbox of received invitations.
    /// </summary>
    public void OnInboxClicked()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        DisableMenuButtons();

        StartCoroutine(DoInboxClick());
    }

    /// <summary>
    /// AcceptFromInbox is also called on the class, after the half-second delay.
    /// </summary>
    IEnumerator DoInboxClick(float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);
        MultiplayerListener.AcceptFromInbox();
    }

    /// <summary>
    /// Debounces the click, plays the click sound and runs the sign-out after a short delay.
    /// </summary>
    public void OnSignoutClicked()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked());

        SoundManager.instance.ButtonClickAudio();

        StartCoroutine(DoSignOut());
    }

    /// <summary>
    /// Cleans up any listener before signing out, then shows the sign-in panel. The match flags are
    /// left as they are.
    /// </summary>
    IEnumerator DoSignOut(float delay = 0.5f)
    {
        yield return new WaitForSeconds(delay);
        if (MultiplayerListener.Instance != null)
        {
            MultiplayerListener.Instance.CleanUp();
        }
        MultiplayerPlatform.Instance.SignOut();
        ShowLogInPanel();
    }

    /// <summary>
    /// Turns on the sign-in panel and turns off every other panel in the group, leaving the message
    /// panel alone.
    /// </summary>
    private void ShowLogInPanel()
    {
        signOutPanel.SetActive(true);
        menuPanel.SetActive(false);
        playingPanel.SetActive(false);
        logoButtonPanel.SetActive(false);
        myPointPanel.SetActive(false);
        opponentPointPanel.SetActive(false);
        playingMessagePanel.SetActive(false);
        gameOverPanel.SetActive(false);
        settingUpPanel.SetActive(false);
        invitationPanel.SetActive(false);
    }

    // Show the menu panel
    private void ShowMenuPanel()
    {
        signOutPanel.SetActive(false);
        menuPanel.SetActive(true);
        playingPanel.SetActive(false);
        logoButtonPanel.SetActive(false);
        myPointPanel.SetActive(false);
        opponentPointPanel.SetActive(false);
        playingMessagePanel.SetActive(false);
        gameOverPanel.SetActive(false);
        settingUpPanel.SetActive(false);
        invitationPanel.SetActive(false);

        quickMatchText.text = Language.instance.TextQuickMatch;
        sendInvitationText.text = Language.instance.TextSendInvitation;
        inboxText.text = Language.instance.TextInbox;
        signOutText.text = Language.instance.TextSignOut;
    }

    // Show invitation panel
    private void ShowInvitationPanel()
    {
        if (IsShowingInvitationPanel())
        {
            return;
        }

        signOutPanel.SetActive(false);
        menuPanel.SetActive(false);
        playingPanel.SetActive(false);
        logoButtonPanel.SetActive(false);
        myPointPanel.SetActive(false);
        opponentPointPanel.SetActive(false);
        playingMessagePanel.SetActive(false);
        gameOverPanel.SetActive(false);
        settingUpPanel.SetActive(false);
        // The panel is switched on before the invitation is read. If none is pending, the menu
        // replaces it straight away.
        invitationPanel.SetActive(true);

        Invitation invitation = InvitationManager.Instance.Invitation;

        if (invitation == null)
        {
            Debug.Log("No Invite. Back to menu");
            ShowMenuPanel();
            return;
        }

        // Falls back to the localized "someone" text when the inviter or its display name is null.
        string text = invitation.Inviter == null || invitation.Inviter.DisplayName == null ? Language.instance.TextSomeone : invitation.Inviter.DisplayName;
        invitationPanelText.text = text + " " + Language.instance.TextInvitationPanel;
    }

    // show setting up panel
    private void ShowSettingUpPanel()
    {
        if (IsShowingSettingUpPanel() || IsShowingPlayingPanel() || IsShowingGameOverPanel())
        {
            return;
        }

        signOutPanel.SetActive(false);
        menuPanel.SetActive(false);
        playingPanel.SetActive(false);
        logoButtonPanel.SetActive(false);
        myPointPanel.SetActive(false);
        opponentPointPanel.SetActive(false);
        playingMessagePanel.SetActive(false);
        gameOverPanel.SetActive(false);
        settingUpPanel.SetActive(true);
        invitationPanel.SetActive(false);

        settingUpPanelText.text = Language.instance.TextReady;
        StartCoroutine(PlayFirstLogo());
    }

    // show playing panel
    public void ShowPlayingPanel()
    {
        signOutPanel.SetActive(false);
        menuPanel.SetActive(false);
        playingPanel.SetActive(true);
        logoButtonPanel.SetActive(true);
        myPointPanel.SetActive(true);
        opponentPointPanel.SetActive(true);
        playingMessagePanel.SetActive(true);
        gameOverPanel.SetActive(false);
        settingUpPanel.SetActive(false);
        invitationPanel.SetActive(false);
        youText.text = Language.instance.TextYou;
        opponentText.text = Language.instance.TextOpponent;
        playingMessageText.text = Configure.instance.timePerLogo.ToString();

        myScore = 0;
        opponentScore = 0;
        playingLogo = 0;
        myAnswerObject1.transform.GetChild(0).gameObject.SetActive(false);
        myAnswerObject2.transform.GetChild(0).gameObject.SetActive(false);
        myAnswerObject3.transform.GetChild(0).gameObject.SetActive(false);
        myAnswerObject4.transform.GetChild(0).gameObject.SetActive(false);
        myAnswerObject5.transform.GetChild(0).gameObject.SetActive(false);
        myAnswerObject1.transform.GetChild(1).gameObject.SetActive(false);
        myAnswerObject2.transform.GetChild(1).gameObject.SetActive(false);
        myAnswerObject3.transform.GetChild(1).gameObject.SetActive(false);
        myAnswerObject4.transform.GetChild(1).gameObject.SetActive(false);
        myAnswerObject5.transform.GetChild(1).gameObject.SetActive(false);

        opponentAnswerObject1.transform.GetChild(0).gameObject.SetActive(false);
        opponentAnswerObject2.transform.GetChild(0).gameObject.SetActive(false);
        opponentAnswerObject3.transform.GetChild(0).gameObject.SetActive(false);
        opponentAnswerObject4.transform.GetChild(0).gameObject.SetActive(false);
        opponentAnswerObject5.transform.GetChild(0).gameObject.SetActive(false);
        opponentAnswerObject1.transform.GetChild(1).gameObject.SetActive(false);
        opponentAnswerObject2.transform.GetChild(1).gameObject.SetActive(false);
        opponentAnswerObject3.transform.GetChild(1).gameObject.SetActive(false);
        opponentAnswerObject4.transform.GetChild(1).gameObject.SetActive(false);
        opponentAnswerObject5.transform.GetChild(1).gameObject.SetActive(false);

        // The logo UI is found by its "Logo" tag, so exactly one such object is expected to be
        // active in the scene.
        GameObject logoObject = GameObject.FindGameObjectWithTag("Logo");
        logoObject.GetComponent<MultiplayerLogo>().ResetLogoUI();
        logoObject.GetComponent<Logo>().MultiplayerShowClosedLogoUI();
    }

    // show game over panel
    public void ShowGameOverPanel()
    {
        signOutPanel.SetActive(false);
        menuPanel.SetActive(false);
        playingPanel.SetActive(false);
        logoButtonPanel.SetActive(false);
        myPointPanel.SetActive(false);
        opponentPointPanel.SetActive(false);
        playingMessagePanel.SetActive(false);
        gameOverPanel.SetActive(true);
        SoundManager.instance.FinishGameAudio();

        int earnedHintCount = 0;
        string text = string.Empty;

        // The three comparisons cover every ordering of the two scores, so exactly one branch
        // runs, and earnedHintCount is never left at its initial 0 by an unmatched case.
        if (myScore < opponentScore)
        {
            earnedHintCount = Configure.instance.loseHintBonus;
            text = Language.instance.TextYouLose;
        }
        else if (myScore == opponentScore)
        {
            earnedHintCount = Configure.instance.drawHintBonus;
            text = Language.instance.TextDraw;
        }
        else if (myScore > opponentScore)
        {
            earnedHintCount = Configure.instance.winHintBonus + ((myScore - opponentScore) * Configure.instance.winHintPerDifferentLogo);
            text = Language.instance.TextYouWin;
        }

        // The bonus is added to the hints already stored, not written in their place.
        GameData.instance.SetHint(GameData.instance.GetHint() + earnedHintCount);

        gameOverText.text = text;
        gameOverYouText.text = Language.instance.TextYou;
        gameOverYouScoreText.text = myScore.ToString();
        gameOverOpponentText.text = Language.instance.TextOpponent;
        gameOverOpponentScoreText.text = opponentScore.ToString();
        gameOverHintBonusText.text = Language.instance.TextHintBonus + " " + earnedHintCount.ToString();

        if (Configure.instance.enableGoogleInterstitial)
        {
            AdsManager.instance.GoogleShowInterstitial();
        }    
    }

    // Disable menu buttons
    private void DisableMenuButtons()
    {
        quickMatchButton.interactable = false;
        sendInvitationButton.interactable = false;
        inboxButton.interactable = false;
        signOutButton.interactable = false;
    }

    // Enable menu buttons
    private void EnableMenuButtons()
    {
        quickMatchButton.interactable = true;
        sendInvitationButton.interactable = true;
        inboxButton.interactable = true;
        signOutButton.interactable = true;
    }

    /// <summary>
    /// Only the logo button group is hidden; the rest of the playing panel stays visible.
    /// </summary>
    public void DisableLogoButtonPanel()
    {
        logoButtonPanel.SetActive(false);
    }

    public void EnableLogoButtonPanel()
    {
        logoButtonPanel.SetActive(true);
    }

    public void DisableMessagePanel()
    {
        messagePanel.SetActive(false);
    }

    /// <summary>
    /// Sets the default waiting text. In fake multiplayer, Update overwrites it each frame with a
    /// countdown while a quick match is waiting.
    /// </summary>
    public void EnableMessagePanel()
    {
        messagePanel.SetActive(true);
        messagePanelText.text = Language.instance.TextWaitingOpponent;
        messagePanelButtonText.text = Language.instance.TextCancel;
    }

    // Update player's point UI
    public void UpdatePlayerPointUI(bool isCorrect)
    {
        GameObject answerObject = null;

        switch (playingLogo)
        {
            case 0:
                answerObject = myAnswerObject1;
                break;
            case 1:
                answerObject = myAnswerObject2;
                break;
            case 2:
                answerObject = myAnswerObject3;
                break;
            case 3:
                answerObject = myAnswerObject4;
                break;
            case 4:
                answerObject = myAnswerObject5;
                break;
            default:
                break;
        }

        if (answerObject != null)
        {
            if (isCorrect)
            {
                answerObject.transform.GetChild(0).gameObject.SetActive(true);
                myScore++;
            }
            else
            {
                answerObject.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    // update opponent's point UI
    public void UpdateOpponentPointUI(bool opponentAnswer)
    {
        GameObject answerObject = null;

        switch (playingLogo)
        {
            case 0:
                answerObject = opponentAnswerObject1;
                break;
            case 1:
                answerObject = opponentAnswerObject2;
                break;
            case 2:
                answerObject = opponentAnswerObject3;
                break;
            case 3:
                answerObject = opponentAnswerObject4;
                break;
            case 4:
                answerObject = opponentAnswerObject5;
                break;
            default:
                break;
        }

        if (answerObject != null)
        {
            if (opponentAnswer)
            {
                answerObject.transform.GetChild(0).gameObject.SetActive(true);
                opponentScore++;
            }
            else
            {
                answerObject.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// These checks read activeSelf, which is the panel's own active flag, not whether its parents
    /// are active.
    /// </summary>
    private bool IsShowingMenuPanel()
    {
        if (menuPanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    private bool IsShowingPlayingPanel()
    {
        if (playingPanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    private bool IsShowingGameOverPanel()
    {
        if (gameOverPanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    private bool IsShowingSettingUpPanel()
    {
        if (settingUpPanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    private bool IsShowingInvitationPanel()
    {
        if (invitationPanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    private bool IsShowingMessagePanel()
    {
        if (messagePanel.activeSelf)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// When the app resumes during a real match, the match is abandoned through BackButtonClick
    /// without the click sound or debounce. Because the playing panel is showing, the user lands on
    /// the menu.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (IsShowingPlayingPanel() && MultiplayerListener.Instance != null)
            {
                BackButtonClick(false);
            } 
        }
    }

    /// <summary>
    /// There are three paths. A fake match picks a logo locally. The host picks a logo and
    /// broadcasts it. The client polls the listener until a logo arrives or the wait times out.
    /// </summary>
    private IEnumerator PlayFirstLogo()
    {
        if (fakeMatch)
        {
            GenerateRandomLogo();
            yield return new WaitForSeconds(1.0f);
            ShowPlayingPanel();
            yield break;
        }
        
        if (MultiplayerListener.Instance == null)
        {
            yield break;
        }

        // The host sends the data version, quiz type, level and logo currently held by
        // LevelLoader, which GenerateRandomLogo has just set. It waits one second before opening
        // the playing panel.
        if (MultiplayerListener.Instance.ConnectOrder == 1)
        {
            Debug.Log("I'm host");
            GenerateRandomLogo();
            MultiplayerListener.Instance.BroadCastLogoInfo(GameData.instance.dataVersion, (int)LevelLoader.instance.quizType, LevelLoader.instance.level, LevelLoader.instance.logo);
            yield return new WaitForSeconds(1.0f);
            ShowPlayingPanel();
        }
        else
        {
            Debug.Log("I'm client");
            bool waiting = true;
            int dataVersion = 0;
            int quizType = 0;
            int level = 0;
            int logo = 0;
            float waitingTime = 0.0f;

            // The listener is read every 0.1 seconds. A value of zero or below in quiz type, level
            // or logo counts as not yet received. CleanBroadCastLogoInfo is called once the values
            // arrive, so the next round's poll does not read them again.
            while (waiting && !opponentQuit)
            {
                yield return new WaitForSeconds(0.1f);
                dataVersion = MultiplayerListener.Instance.DataVersion;
                quizType = MultiplayerListener.Instance.QuizType;
                level = MultiplayerListener.Instance.Level;
                logo = MultiplayerListener.Instance.Logo;

                if (quizType > 0 && level > 0 && logo > 0)
                {
                    waiting = false;
                    MultiplayerListener.Instance.CleanBroadCastLogoInfo();
                }

                waitingTime += 0.1f;

                // On timeout, CancelGame cleans up the listener and clears the history. fakeMatch
                // is set afterwards because CancelGame resets it, and the rest of the match then
                // runs against the simulated opponent.
                if (waitingTime > maxWaitingTime)
                {
                    Debug.Log("First logo. Wait logo info too long. Continue play as a fake match mode.");
                    CancelGame();
                    fakeMatch = true;
                    GenerateRandomLogo();
                    ShowPlayingPanel();
                    yield break;
                }
            }

            // Only a matching data version lets the client load the host's logo. Otherwise the
            // client picks its own logo, so the two players may see different logos in that round.
            if (GameData.instance.dataVersion == dataVersion)
            {
                LoadRandomLogo((QUIZ_TYPE)quizType, level, logo);
            }
            else
            {
                GenerateRandomLogo();
            }
            
            ShowPlayingPanel();
        }
    }

    /// <summary>
    /// Finishes one round after this player has answered. It records the opponent's answer,
    /// advances playingLogo, and then either shows the results after the fifth round or loads the
    /// next logo.
    /// </summary>
    public IEnumerator PlayNextLogo(bool isCorrect)
    {
        if (fakeMatch)
        {
            yield return new WaitForSeconds(1.0f);
            bool answer = false;

            // The simulated opponent answers correctly with a 1 in 5 chance, since Range(0, 5)
            // returns 0 to 4. This happens only while its score is below fakeOpponentMaxScore, so
            // it stops at that maximum.
            if (opponentScore < Configure.instance.fakeOpponentMaxScore && UnityEngine.Random.Range(0, 5) == 0)
            {
                answer = true;
            }

            UpdateOpponentPointUI(answer);
            yield return new WaitForSeconds(1.0f);

            // Update current logo
            playingLogo++;

            // In a fake match, reaching the fifth round ends the game at once, with no finish
            // broadcast.
            if (playingLogo >= 5)
            {
                fakeMatch = false;
                ShowGameOverPanel();
                yield break;
            }

            GenerateRandomLogo();

            GameObject fakeLogoObject = GameObject.FindGameObjectWithTag("Logo");
            fakeLogoObject.GetComponent<MultiplayerLogo>().ResetLogoUI();
            fakeLogoObject.GetComponent<Logo>().MultiplayerShowClosedLogoUI();
            yield break;
        }

        if (MultiplayerListener.Instance == null)
        {
            yield break;
        }

        // Once the opponent has quit, they are scored wrong after the same one-second pauses as a
        // normal round.
        if (opponentQuit)
        {
            yield return new WaitForSeconds(1.0f);
            UpdateOpponentPointUI(false);
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            // The answer is sent as 1 for correct and 0 for wrong. The listener's OpponentAnswer
            // stays above -1 only after an answer has arrived, and it is cleared again after being
            // read.
            int answer = isCorrect ? 1 : 0;
            MultiplayerListener.Instance.BroadCastAnswer(answer);
            bool waiting = true;
            float waitingTime = 0.0f;

            while (waiting && !opponentQuit)
            {
                yield return new WaitForSeconds(0.1f);

                // Wait until opponent's answer is coming
                if (MultiplayerListener.Instance.OpponentAnswer > -1)
                {
                    waiting = false;
                    bool opponentAnswer = MultiplayerListener.Instance.OpponentAnswer == 1 ? true : false;
                    UpdateOpponentPointUI(opponentAnswer);
                    MultiplayerListener.Instance.CleanBroadCastOpponentAnswer();
                }

                waitingTime += 0.1f;

                if (waitingTime > maxWaitingTime)
                {
                    Debug.Log("Next logo. Wait opponent answer too long. Continue as opponent quit mode");
                    // The room is left but the listener kept (CancelGame would drop it and the
                    // match would stall). The remaining logos then run in opponent-quit mode.
                    MultiplayerListener.Instance.LeaveRoom();
                    opponentQuit = true;
                    break;
                }   
            }

            // This case covers both a timeout and an Aborted state noticed by Update during the
            // wait. In either case no answer was read, so the opponent is scored wrong.
            if (waiting && opponentQuit)
            {
                UpdateOpponentPointUI(false);
            }
        }

        yield return new WaitForSeconds(1.0f);

        // Update current logo
        playingLogo++;

        // The final round broadcasts the finish and then polls every 0.1 seconds with no time
        // limit. The results appear only after Update sees the Finished state and sets finishGame.
        if (playingLogo >= 5)
        {
            MultiplayerListener.Instance.FinishGameBroadCast();

            // Wait until finish broadcast is coming from opponent
            while (!finishGame)
            {
                yield return new WaitForSeconds(0.1f);
            }

            ShowGameOverPanel();
            yield break;
        }

        // After the opponent quits, each side picks its own logos, and neither broadcasts nor
        // waits.
        if (opponentQuit)
        {
            GenerateRandomLogo();
        }
        else
        {
            // Only host generate new logo when opponent is active, otherwise client also can generate new logo.
            if (MultiplayerListener.Instance.ConnectOrder == 1)
            {
                GenerateRandomLogo();
                MultiplayerListener.Instance.BroadCastLogoInfo(GameData.instance.dataVersion, (int)LevelLoader.instance.quizType, LevelLoader.instance.level, LevelLoader.instance.logo);
            }
            else
            {
                bool waiting = true;
                int dataVersion = 0;
                int quizType = 0;
                int level = 0;
                int logo = 0;
                float waitingTime = 0.0f;

                while (waiting && !opponentQuit)
                {
                    yield return new WaitForSeconds(0.1f);

                    dataVersion = MultiplayerListener.Instance.DataVersion;
                    quizType = MultiplayerListener.Instance.QuizType;
                    level = MultiplayerListener.Instance.Level;
                    logo = MultiplayerListener.Instance.Logo;

                    if (quizType > 0 && level > 0 && logo > 0)
                    {
                        waiting = false;
                        MultiplayerListener.Instance.CleanBroadCastLogoInfo();
                    }

                    waitingTime += 0.1f;

                    if (waitingTime > maxWaitingTime)
                    {
                        Debug.Log("Next logo. Wait next logo info too long. Continue as opponent quit mode");
                        MultiplayerListener.Instance.LeaveRoom();
                        opponentQuit = true;
                        break;
                    }
                }

                // As in the first round, a data-version mismatch, or a timeout that leaves
                // dataVersion at 0, makes the client generate its own logo.
                if (GameData.instance.dataVersion == dataVersion)
                {
                    LoadRandomLogo((QUIZ_TYPE)quizType, level, logo);
                }
                else
                {
                    GenerateRandomLogo();
                }
            }
        }

        // Closes and resets the logo UI so the new round starts from the closed logo.
        GameObject logoObject = GameObject.FindGameObjectWithTag("Logo");
        logoObject.GetComponent<MultiplayerLogo>().ResetLogoUI();
        logoObject.GetComponent<Logo>().MultiplayerShowClosedLogoUI();
    }

    // Generate and load next logo
    private void GenerateRandomLogo()
    {
        string logoID = MakeRandom();

        // If there is no logo, add first logo id
        if (playedLogos.Count == 0)
        {
            playedLogos.Add(logoID);
        }
        else
        {
            bool foundSameID = false;

            // Search for same id is already exist or not.
            foreach (string id in playedLogos)
            {
                if (id.Equals(logoID))
                {
                    foundSameID = true;
                    break;
                }
            }

            if (foundSameID)
            {
                int maxTryCount = 10;
                int currentTryCount = 0;

                // Re random for changing logo id 
                while (foundSameID && currentTryCount < maxTryCount)
                {
                    logoID = MakeRandom();
                    foundSameID = false;
                    currentTryCount++;

                    foreach (string id in playedLogos)
                    {
                        if (id.Equals(logoID))
                        {
                            foundSameID = true;
                            break;
                        }
                    }
                }

                // Add changed id
                playedLogos.Add(logoID);
            }
            else
            {
                // add new id
                playedLogos.Add(logoID);
            }
        }

        LevelLoader.instance.LoadLogoInfo(0);
        GameData.instance.CheckVersion(0);
    }

    
    // Make and return random logo id
    private string MakeRandom()
    {
        // The random choice is written straight into LevelLoader, which is where the host
        // broadcast and the logo loading read it from.
        LevelLoader.instance.quizType = QUIZ_TYPE.LOGO_QUIZ;
        // Unity's integer Random.Range excludes the upper bound, so one is added: with 5 entries,
        // level is 1 to 5 and logo is 1 to the entry. The id looks like LOGO_QUIZ_3_7.
        LevelLoader.instance.level = UnityEngine.Random.Range(1, Configure.instance.logoQuizLevelLogo.Count + 1);
        LevelLoader.instance.logo = UnityEngine.Random.Range(1, Configure.instance.logoQuizLevelLogo[LevelLoader.instance.level - 1] + 1);

        string logoID = LevelLoader.instance.quizType.ToString() + "_" + LevelLoader.instance.level.ToString() + "_" + LevelLoader.instance.logo.ToString();

        return logoID;
    }

    // Load logo by quiz type, level and logo, and add its logo id to history.
    private void LoadRandomLogo(QUIZ_TYPE type, int level, int logo)
    {
        LevelLoader.instance.quizType = type;
        LevelLoader.instance.level = level;
        LevelLoader.instance.logo = logo;

        string logoID = LevelLoader.instance.quizType.ToString() + "_" + LevelLoader.instance.level.ToString() + "_" + LevelLoader.instance.logo.ToString();
        playedLogos.Add(logoID);

        LevelLoader.instance.LoadLogoInfo(0);
        GameData.instance.CheckVersion(0);
    }

    // Update inbox invitations
    public void UpdateInvitation()
    {
        if (InvitationManager.Instance == null)
        {
            return;
        }

        // Do not invite when already inviting
        if (IsShowingInvitationPanel())
        {
            return;
        }

        // Do not invite while fake creating game.
        if (Configure.instance.fakeMultiplayer && IsShowingMessagePanel())
        {
            return;
        }

        Invitation invitation = InvitationManager.Instance.Invitation;

        // Check invitations
        if (invitation != null)
        {
            // Accept the invitation automatically if it should be
            if (InvitationManager.Instance.ShouldAutoAccept)
            {
                // Auto-accept happens only from the menu. On any other panel the invitation stays
                // pending and is checked again next frame.
                if (!IsShowingMenuPanel())
                {
                    return;
                }

                // The manager is cleared before the invitation is accepted. The menu buttons are
                // then disabled until CancelGame runs, as with the other match requests.
                InvitationManager.Instance.Clear();

                MultiplayerListener.AcceptInvitation(invitation.InvitationId);
                ShowMenuPanel();
                DisableMenuButtons();
            }
            // Ask the user whether to accept the invitation
            else
            {
                ShowInvitationPanel();
            }
        }
    }

    /// <summary>
    /// A 5-second debounce guards acceptance. The invitation id is read before Clear is called, and
    /// the menu buttons stay disabled until CancelGame runs.
    /// </summary>
    public void OnAcceptInvitation()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked(5.0f));

        SoundManager.instance.ButtonClickAudio();

        MultiplayerListener.AcceptInvitation(InvitationManager.Instance.Invitation.InvitationId);
        InvitationManager.Instance.Clear();
        ShowMenuPanel();
        DisableMenuButtons();
    }

    /// <summary>
    /// Declining uses the same 5-second debounce and returns to the menu with the menu buttons left
    /// enabled.
    /// </summary>
    public void OnDeclineInvitation()
    {
        if (buttonClicked)
        {
            return;
        }

        buttonClicked = true;
        StartCoroutine(ResetClicked(5.0f));

        SoundManager.instance.ButtonClickAudio();

        InvitationManager.Instance.DeclineInvitation();
        ShowMenuPanel();
    }
}
