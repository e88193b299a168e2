/*
 * Holds the game's display strings and storage key names in static fields, plus a singleton that
 * exposes the display text through read-only properties. Scripts such as ButtonPopup,
 * ShopSceneController and TopBarIcon read UI text through Language.instance. They read key and
 * status strings through the class name. The fields are static but not readonly, so assigning one
 * changes the text every later reader gets. Some strings carry a % placeholder that callers
 * replace with a number before display.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake that runs; a later copy destroys its own GameObject, so callers
	/// should always go through this reference.
	/// </summary>
	public static Language instance;
	
	public static string textLevel = "Level";
	public static string textWrongAnswer = "Salah";
	public static string textLogoHintShowClue1 = "Petunjuk Jawaban!";
	public static string textLogoHintShowClue2 = "Petunjuk Jawaban Kedua!";
	public static string textLogoHintBomb = "Menghilangkan Huruf yang tak berhubungan!";
	public static string textLogoHintShowLetter = "Jawaban Huruf Yang Benar!";
	public static string textLogoSkipRiddle = "Jawaban Lengkap!";
	/// <summary>
	/// ButtonPopup.Open replaces the % with the hint cost; keep the % if this wording changes, or
	/// the number will not appear.
	/// </summary>
	public static string textLogoCostHint = "Cost: % hint";
	public static string textNoMatchingLetters = "Gak Ada yang Cocok";
	/// <summary>
	/// Like textLogoCostHint, this holds a % placeholder for a number.
	/// </summary>
	public static string textPointPlus = "Points: +%";
	/// <summary>
	/// Also holds a % placeholder, here for a count of items to answer.
	/// </summary>
	public static string textLevelLocked = "Jawab % Gambar untuk unlock";
	public static string textLoading = "Loading";
	public static string textCheckHintDescription = "Kehabisan hints. Klik shop utk mendapatkan hints.";
	
	public static string textPlay = "Play";
	public static string textMultiplayer = "Multiplayer";
	public static string textShop = "Shop";
	public static string textOptions = "Options";
	public static string textLevels = "Levels";
	public static string textPoints = "Points";
	public static string textLogos = "Gambar";
	
	public static string textStart = "Mulai";
	public static string textClose = "Tutup";
	public static string textCancel = "Batal";
	public static string textOK = "OK";
	public static string textChooseLetter = "Pilih Huruf atau";
	
	public static string textHintsPack = "Hints pack";
	public static string textHints = "Hints";
	public static string textFreeHints = "Free hints";
	public static string textWatchVideo = "Lihat video";
	/// <summary>
	/// ShopSceneController puts this sign directly in front of each pack price, with no space
	/// between.
	/// </summary>
	public static string textDollarSign = "$";
	
	public static string textSignInWithGoogle = "Sign in with Google";
	public static string textQuickMatch = "Quick Match";
	public static string textSendInvitation = "Invite Friends";	
	public static string textInbox = "Invitations";
	public static string textSignOut = "Sign Out";
	public static string textCorrectAnswer = "Correct answer!";
	
	public static string textYou = "You";
	public static string textOpponent = "Opponent";
	public static string textWaitingOpponent = "Waiting for opponent";
	public static string textHintBonus = "Hint bonus:";
	public static string textYouWin = "You Win!";
	public static string textDraw = "Draw!";
	public static string textYouLose = "You Lose!";
	public static string textReady = "Ready!";
	public static string textAccept = "Accept";
	public static string textDecline = "Decline";
	public static string textSomeone = "Someone";
	public static string textInvitationPanel = "is challenging you to a quiz.";
	public static string textGetNewHint = "Nice! You get new hint:";
	
	public static string textPurchaseSuccessful = "Thank you. Your purchase was successful.";
	public static string textSoundOn = "Sound On";
	public static string textSoundOff = "Sound Off";
	public static string textVibrateOn = "Vibrate On";
	public static string textVibrateOff = "Vibrate Off";
	
	/// <summary>
	/// These are storage key names, not display text, so they have no instance properties below.
	/// TopBarIcon saves its 0 or 1 icon choice in PlayerPrefs under stringTopBarIconHint.
	/// </summary>
	public static string stringSoundOn = "SoundOn";
	public static string stringVibrateOn = "VibrateOn";
	public static string stringTopBarIconHint = "TopBarIconHint";
	public static string stringLastInterstitialLogo = "LastInterstitialLogo";
	
	/// <summary>
	/// A file name kept with the key strings, not meant for display.
	/// </summary>
	public static string fileName = "data.dat";
	
	/// <summary>
	/// Key names for saved hint and per-logo data; changing one means earlier saved values are
	/// stored under the old name.
	/// </summary>
	public static string hint = "Hint";
	public static string logos = "Logos";
		
	public static string logoID = "Logo_ID";
	public static string logoStatus = "Logo_Status";
	public static string logoHint1Status = "Logo_Hint_1_Status";
	public static string logoHint2Status = "Logo_Hint_2_Status";
	public static string logoLetters = "Logo_Letters";
	public static string logoSuggestionLetters = "Logo_Suggestion_Letters";
	public static string logoDataVersion = "Logo_Data_Version";
	public static string logoStar = "Logo_Star";
	
	/// <summary>
	/// Status values; ButtonPopup passes statusOpen to GameData.SetLogoHintStatus when a clue is
	/// bought.
	/// </summary>
	public static string statusOpen = "Open";
	public static string statusClosed = "Closed";

	/// <summary>
	/// Each property reads its static field on every call, so it returns the current value even
	/// after the field is changed. Only display text gets a property.
	/// </summary>
	public string TextLevel { get { return textLevel; } }
	public string TextWrongAnswer { get { return textWrongAnswer; } }	
	public string TextLogoHintShowClue1 { get { return textLogoHintShowClue1; } }
	public string TextLogoHintShowClue2 { get { return textLogoHintShowClue2; } }
	public string TextLogoHintBomb { get { return textLogoHintBomb; } }
	public string TextLogoHintShowLetter { get { return textLogoHintShowLetter; } }
	public string TextLogoSkipRiddle { get { return textLogoSkipRiddle; } }
	public string TextLogoCostHint { get { return textLogoCostHint; } }	
	public string TextNoMatchingLetters { get { return textNoMatchingLetters; } }
	public string TextPointPlus { get { return textPointPlus; } }
	public string TextLevelLocked { get { return textLevelLocked; } }
	public string TextLoading { get { return textLoading; } }
	public string TextCheckHintDescription { get { return textCheckHintDescription; } }

	public string TextPlay { get { return textPlay; } }
	public string TextMultiplayer { get { return textMultiplayer; } }
	public string TextShop { get { return textShop; } }
	public string TextOptions { get { return textOptions; } }
	public string TextLevels { get { return textLevels; } }	
	public string TextPoints { get { return textPoints; } }
	public string TextLogos { get { return textLogos; } }
	
	public string TextStart { get { return textStart; } }
	public string TextClose { get { return textClose; } }
	public string TextCancel { get { return textCancel; } }
	public string TextOK { get { return textOK; } }
	public string TextChooseLetter { get { return textChooseLetter; } }
	
	public string TextHintsPack { get { return textHintsPack; } }
	public string TextHints { get { return textHints; } }
	public string TextFreeHints { get { return textFreeHints; } }
	public string TextWatchVideo { get { return textWatchVideo; } }
	public string TextDollarSign { get { return textDollarSign; } }
	
	public string TextSignInWithGoogle { get { return textSignInWithGoogle; } }
	public string TextQuickMatch { get { return textQuickMatch; } }
	public string TextSendInvitation { get { return textSendInvitation; } }
	public string TextInbox { get { return textInbox; } }
	public string TextSignOut { get { return textSignOut; } }
	public string TextCorrectAnswer { get { return textCorrectAnswer; } }
	
	public string TextYou { get { return textYou; } }
	public string TextOpponent { get { return textOpponent; } }
	public string TextWaitingOpponent { get { return textWaitingOpponent; } }
	public string TextHintBonus { get { return textHintBonus; } }
	public string TextYouWin { get { return textYouWin; } }
	public string TextDraw { get { return textDraw; } }
	public string TextYouLose { get { return textYouLose; } }
	public string TextReady { get { return textReady; } }
	public string TextAccept { get { return textAccept; } }
	public string TextDecline { get { return textDecline; } }
	public string TextSomeone { get { return textSomeone; } }
	public string TextInvitationPanel { get { return textInvitationPanel; } }
	public string TextGetNewHint { get { return textGetNewHint; } }
	
	public string TextPurchaseSuccessful { get { return textPurchaseSuccessful; } }
	public string TextSoundOn { get { return textSoundOn; } }
	public string TextSoundOff { get { return textSoundOff; } }
	public string TextVibrateOn { get { return textVibrateOn; } }
	public string TextVibrateOff { get { return textVibrateOff; } }
	
	/// <summary>
	/// Keeps a single Language across scene loads: the first instance stores itself in instance and
	/// any later one destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
        
        // DontDestroyOnLoad keeps the object alive through SceneManager.LoadScene, so
        // Language.instance stays usable in every scene after the first.
        DontDestroyOnLoad(gameObject);
	}
}
