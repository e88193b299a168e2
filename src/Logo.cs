/*
 * Runs one logo puzzle screen. Start loads the current logo through LevelLoader and reads its
 * saved status from GameData, then builds either the closed (guessing) panel or the open (solved)
 * panel. The closed panel rebuilds answer slots and suggestion tiles from saved per-logo strings.
 * Hint buttons test the hint balance and open a ButtonPopup, while BombSuggestionLetter and
 * ShowMessageButtonWithDelay carry out the hint effects. CheckCorrectAnswer sends a solved word to
 * CorrectAnswer, or in multiplayer to MultiplayerCorrectAnswer, which hand scoring and timing to
 * MultiplayerSceneController. The slot lists are filled by appending child objects row by row, so
 * index i matches LevelLoader.logoTexts[i] only while a list starts empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Logo : MonoBehaviour
{
	#region Inspector Variables

	[Header("Closed Logo")]
	public GameObject closedLogoPanel;
	/// <summary>
	/// Parent whose child rows hold the answer slots; the Show methods flatten it row by row into
	/// logoLetterObjects.
	/// </summary>
	public GameObject logoLetters;
	/// <summary>
	/// Parent whose child rows hold the suggestion tiles, flattened into suggestionLetterObjects in
	/// the same row-then-column order as LevelLoader.enableTexts.
	/// </summary>
	public GameObject suggestionLetters;
	public Button logoImage;
	public Button hintShowClue1Button;
	public Button hintShowClue2Button;
	public Button hintBombButton;
	public Button hintShowLetterButton;
	public Button hintSkipRiddleButton;
	/// <summary>
	/// Set to true by CheckCorrectAnswer once every fillable slot holds a user letter, even if the
	/// word then proves wrong; nothing in this class sets it back to false.
	/// </summary>
	public bool filledAllLetters;

	[Header("Open Logo")]
	public GameObject openLogoPanel;
	public Button openLogoImage;
	public GameObject openLogoLetters;
	public Text openLogoInfo;
	public GameObject scrollContent;
	public Text pointPlus;
	public Text closeButtonText;
	public GameObject bonusHint;
	public Text bonusHintText;
	public GameObject openLogoButtons;
	public Button prevLogoButton;
	public Button nextLogoButton;
	public Button closeButton;
	public Image prevLogoImage;
	public Image nextLogoImage;

	#endregion


	#region Private variables

	/// <summary>
	/// Index i is the slot drawn for LevelLoader.logoTexts[i], and the suggestion list lines up
	/// with enableTexts[i] in the same way, so the child layout must have at least that many slots.
	/// </summary>
	public List<GameObject> logoLetterObjects = new List<GameObject>();
	public List<GameObject> suggestionLetterObjects = new List<GameObject>();
	public List<GameObject> openLogoLetterObjects = new List<GameObject>();
	/// <summary>
	/// Blocks a second prev/next click; it is never cleared here because the click reloads the
	/// scene.
	/// </summary>
	private bool buttonClicked = false;

	#endregion


	#region Monobehaviours

	void Start()
	{
		// Multiplayer scene sets up its own UI
		if (LevelLoader.instance.multiplayerMode)
		{
			return;
		}

		// The Show methods below read the logo fields this call fills (logoImage, logoTexts, hint
		// clues), so it must come first.
		LevelLoader.instance.LoadLogoInfo(0);
		if (GameData.instance.GetLogoStatus(null) == Language.statusClosed)
		{
			ShowClosedLogoUI();
		}
		else
		{
			ShowOpenLogoUI();
		}
	}

	#endregion


	#region Show UI

	/// <summary>
	/// bonus is true only when the logo has just been solved, so the bonus-hint award cannot repeat
	/// when an already open logo is viewed again.
	/// </summary>
	private void ShowOpenLogoUI(bool bonus = false)
	{
		openLogoPanel.SetActive(true);
		openLogoButtons.SetActive(true);
		closedLogoPanel.SetActive(false);

		foreach (Transform row in openLogoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				openLogoLetterObjects.Add(letter.gameObject);
			}
		}

		// Show logo image
		openLogoImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);

		// Show logo Texts
		for (int i = 0; i < LevelLoader.instance.logoTexts.Count; i++)
		{
			string letter = LevelLoader.instance.logoTexts[i];
			// If none letters => hide this letter
			if (letter == string.Empty)
			{
				// An empty entry marks an unused slot in the fixed grid, so the slot is hidden
				// instead of drawn.
				openLogoLetterObjects[i].SetActive(false);
			}
			else
			{
				GameObject button = openLogoLetterObjects[i].transform.GetChild(0).gameObject;
				openLogoLetterObjects[i].GetComponent<LogoLetter>().letter = letter;
				// Space => remove button
				if (letter == "_space") // SPACE char
				{
					// A space keeps its slot for layout but makes the frame fully transparent and
					// hides the button; special characters also get a clear frame but still show
					// their own sprite.
					Color newColor = openLogoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					openLogoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.gameObject.SetActive(false);
				}
				else if (GameData.instance.SpecialCharacter(letter))
				{
					Color newColor = openLogoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					openLogoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
				else
				{
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
			}
		}

		// Show hint
		openLogoInfo.text = LevelLoader.instance.hintClue1 + " " + LevelLoader.instance.hintClue2;
		closeButtonText.text = Language.instance.TextClose;
		// Started as a coroutine so the size is measured a frame later, after the new clue text
		// has been laid out.
		StartCoroutine(SetScrollContentSize());

		// Show point plus
		pointPlus.text = Language.instance.TextPointPlus.Replace("%", LevelLoader.instance.star.ToString());

		// PrevLogoButton
		if (LevelLoader.instance.logo <= 1)
		{
			// This runs after the current logo's image, letters and clues are drawn, because
			// LoadLogoInfo replaces logoImage and the other LevelLoader fields they read. With
			// logo 1 the preview is hidden; with logo 2 the preview shows logo 1.
			prevLogoImage.gameObject.SetActive(false);
		}
		else
		{
			prevLogoImage.gameObject.SetActive(true);
			int newID = LevelLoader.instance.logo - 1;
			LevelLoader.instance.LoadLogoInfo(newID);
			prevLogoImage.overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);
		}

		// NextLogoButton
		if (LevelLoader.instance.logo >= Configure.instance.GetLevelLogoCount())
		{
			// At the last logo (logo equal to GetLevelLogoCount) there is no next preview.
			nextLogoImage.gameObject.SetActive(false);
		}
		else
		{
			nextLogoImage.gameObject.SetActive(true);
			int newID = LevelLoader.instance.logo + 1;
			LevelLoader.instance.LoadLogoInfo(newID);
			nextLogoImage.overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);
		}

		// If every logo => show bonus gold
		// (ignore first logo)
		if (GameData.instance.GetTotalOpenLogo() % Configure.instance.bonusHintEveryLogo == 0 && bonus == true)
		{
			bonusHint.SetActive(true);
			bonusHintText.text = Language.instance.TextGetNewHint + " " + Configure.instance.bonusHintNumberAdd.ToString();
			GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.bonusHintNumberAdd);
		}
		else
		{
			bonusHint.SetActive(false);
		}

		// Hint, logo number
		TopBarIcon topBarIcon = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
		if (topBarIcon != null)
		{
			topBarIcon.UpdateLogoNumber(GameData.instance.GetTotalOpenLogo());
			topBarIcon.UpdateHintNumber(GameData.instance.GetHint());
		}
	}

	/// <summary>
	/// Sizes the scroll content after one frame, by which time the clue text rect has its new
	/// height. It places the clue text below the rows of letters and makes the content tall enough
	/// to scroll over both.
	/// </summary>
	private IEnumerator SetScrollContentSize()
	{
		// Wait
		yield return null;
		// Info Height
		Rect info = openLogoInfo.GetComponent<RectTransform>().rect;
		float infoHeight = info.height;
		// Logos height
		int count = 0;
		// Counts rows, not letters: the inner loop breaks at a row's first active slot, so a row
		// adds 1 if it shows anything. With two used rows, count is 2 and logoHeight is 160.
		foreach (Transform row in openLogoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				if (letter.gameObject.activeSelf)
				{
					count++;
					break;
				}
			}
		}
		float logoHeight = (float)count * 80f;
		// Row height + Middle space
		float rowHeight = 80f;
		float space = 30f;
		
		// Set position
		openLogoInfo.GetComponent<RectTransform>().localPosition = new Vector3(openLogoInfo.GetComponent<RectTransform>().localPosition.x, (0 - count) * rowHeight - space, 0f);
		
		// Set size
		RectTransform rt = scrollContent.GetComponent<RectTransform>();
		// With count 2 and clue height 100, the content height is 100 + 160 + 30 = 290.
		rt.sizeDelta = new Vector2(rt.sizeDelta.x, infoHeight + logoHeight + space);
	}

	/// <summary>
	/// Builds the guessing panel from saved progress. Answer slots are filled from the saved
	/// logo-letter entries, and suggestion tiles from the saved suggestion entries. Both lists are
	/// read in order of fillable slots or active tiles, not grid position.
	/// </summary>
	private void ShowClosedLogoUI()
	{
		openLogoPanel.SetActive(false);
		openLogoButtons.SetActive(false);
		closedLogoPanel.SetActive(true);

		// Hint
		// If there is no info => disable button
		if (LevelLoader.instance.hintClue1.Equals(string.Empty))
		{
			// A logo with no first clue cannot be bought, so its button is disabled.
			hintShowClue1Button.interactable = false;
		}
		else
		{
			// A clue bought earlier has its button sprite swapped to show that it is already open.
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 1) == Language.statusOpen)
			{
				// swap
				hintShowClue1Button.GetComponent<SpriteSwapper>().SwapSprite();
			}
		}
		if (LevelLoader.instance.hintClue2.Equals(string.Empty))
		{
			hintShowClue2Button.interactable = false;
		}
		else
		{
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 2) == Language.statusOpen)
			{
				// swap
				hintShowClue2Button.GetComponent<SpriteSwapper>().SwapSprite();
			}
		}

		// Logo letters
		foreach (Transform row in logoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				logoLetterObjects.Add(letter.gameObject);
			}
		}

		// Suggestion letters
		foreach (Transform row in suggestionLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				suggestionLetterObjects.Add(letter.gameObject);
			}
		}

		// Show logo image
		logoImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);

		// Show logo Texts
		int logoLetterOrder = 0;
		for (int i = 0; i < LevelLoader.instance.logoTexts.Count; i++)
		{
			string letter = LevelLoader.instance.logoTexts[i];
			// If none letters => hide this letter
			if (letter == string.Empty)
			{
				logoLetterObjects[i].SetActive(false);
			}
			else
			{
				GameObject button = logoLetterObjects[i].transform.GetChild(0).gameObject;
				logoLetterObjects[i].GetComponent<LogoLetter>().letter = letter;
				// Space => remove button
				if (letter == "_space") // SPACE char
				{
					Color newColor = logoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					logoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.gameObject.SetActive(false);
				}
				else if (GameData.instance.SpecialCharacter(letter))
				{
					Color newColor = logoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					logoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
				else
				{
					List<string> suggestionLetters = GameData.instance.GetListLogoSuggestionLetters(null);
					List<string> logoLetters = GameData.instance.GetListLogoLetters(null);

					// Each saved entry is a 1-based suggestion tile number, 0 for an empty slot,
					// with a trailing x when the letter was placed by a hint and is locked. For
					// example "3x" locks the slot and shows suggestion tile 3.
					string id = logoLetters[logoLetterOrder];
					// Check x string, lock this letter
					if (id.Contains("x"))
					{
						logoLetterObjects[i].GetComponent<LogoLetter>().locked = true;
						logoLetterObjects[i].GetComponent<Image>().color = Configure.instance.lockedLogoLetterColor;
						id = id.Remove(id.Length - 1);
					}
					
					// int.Parse throws on anything but digits, so after the x is removed the entry
					// must be a plain number. A 0 leaves the slot empty with no userLetter.
					if (int.Parse(id) > 0)
					{
						// The entry is 1-based, so tile number 3 reads suggestionLetters[2].
						button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + suggestionLetters[int.Parse(id) - 1]);
						logoLetterObjects[i].GetComponent<LogoLetter>().userLetter = suggestionLetters[int.Parse(id) - 1];
					}
					logoLetterObjects[i].GetComponent<LogoLetter>().order = logoLetterOrder;
					logoLetterOrder++;
				}
			}
		}

		// Enable suggestion letters
		logoLetterOrder = 0;
		for (int i = 0; i < LevelLoader.instance.enableTexts.Count; i++)
		{
			int letter = LevelLoader.instance.enableTexts[i];
			// If none letters => hide this letter
			if (letter == 0)
			{
				// A 0 in enableTexts marks a grid position with no tile.
				suggestionLetterObjects[i].SetActive(false);
			}
			else
			{
				List<string> suggestionLetters = GameData.instance.GetListLogoSuggestionLetters(null);
				List<string> logoLetters = GameData.instance.GetListLogoLetters(null);

				string id = suggestionLetters[logoLetterOrder];
				// Strips the trailing "0" bomb marker to recover the letter name, and hides the
				// tile. A lone "0" is the digit itself, not a bombed tile.
				if (id.Length > 1 && id.EndsWith("0"))
				{
					id = id.Remove(id.Length - 1);
					suggestionLetterObjects[i].transform.GetChild(0).gameObject.SetActive(false);
					suggestionLetterObjects[i].GetComponent<Image>().color = Configure.instance.lockedSuggestionLetterColor;
				}

				GameObject button = suggestionLetterObjects[i].transform.GetChild(0).gameObject;
				button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + id);
				suggestionLetterObjects[i].GetComponent<SuggestionLetter>().letter = id;
				suggestionLetterObjects[i].GetComponent<SuggestionLetter>().order = logoLetterOrder;

				// If correct, hide it
				if (logoLetters.Contains((logoLetterOrder + 1).ToString()) || logoLetters.Contains((logoLetterOrder + 1).ToString() + "x"))
				{
					button.SetActive(false);
					// Lock it
					if (logoLetters.Contains((logoLetterOrder + 1).ToString() + "x"))
					{
						suggestionLetterObjects[i].GetComponent<Image>().color = Configure.instance.lockedSuggestionLetterColor;
					}
				}
				logoLetterOrder++;
			}
		}
	}

	#endregion


	#region Button click

	// Triggered when click correct answer
	public void CorrectAnswer()
    {
		// Saves the logo as open, reports the open total to the leaderboard, optionally starts a
		// delayed interstitial, then switches to the open panel with the bonus check enabled.
		// SkipRiddle goes through here as well.
		SoundManager.instance.CorrectAnswerAudio();
		SoundManager.instance.Vibrate();
        GameData.instance.SetLogoStatus(GameData.instance.GetCurrentLogoID(), Language.statusOpen);

		// Report score
		LeaderboardController.ReportScore(GameData.instance.GetTotalOpenLogo());

		// If Google Ads
		if (Configure.instance.enableGoogleInterstitial)
		{
			// Show interstitial after a delay
			StartCoroutine(CorrectAnswerInterstitial());
		}

        ShowOpenLogoUI(bonus: true);
    }

	// Wait play audio complete before show interstitial
	public IEnumerator CorrectAnswerInterstitial()
	{
		// Delay
		yield return new WaitForSeconds(0.5f);
		// Show interstitial
		if (Configure.instance.enableGoogleInterstitial)
		{
			int lastInterstitialLogo = PlayerPrefs.GetInt(Language.stringLastInterstitialLogo, 0);
			int totalOpenLogo = GameData.instance.GetTotalOpenLogo();
			if (totalOpenLogo - lastInterstitialLogo >= Configure.instance.showInterstitialEveryLogo)
			{
				PlayerPrefs.SetInt(Language.stringLastInterstitialLogo, totalOpenLogo);
				AdsManager.instance.GoogleShowInterstitial();
			}
		}
	}

	// Check after press ANSWER
	public void CheckCorrectAnswer(bool showWrongMessage = true)
	{
		// Check full word
		bool hasEmptyLetter = false;
		foreach (GameObject logoLetterObject in logoLetterObjects)
		{
            string logoLetter = logoLetterObject.GetComponent<LogoLetter>().letter;

            if (!string.IsNullOrEmpty(logoLetter) &&
                !logoLetter.Equals("_space") &&
                !logoLetter.Equals("_enter") &&
                !logoLetter.Equals("_dash") &&
                !logoLetter.Equals("_and") &&
                !logoLetter.Equals("_quote") &&
                !logoLetter.Equals("_exclamation") &&
                !logoLetter.Equals("_plus") &&
                !logoLetter.Equals("_slash"))
            {
                string userLetter = logoLetterObject.GetComponent<LogoLetter>().userLetter;
                if (string.IsNullOrEmpty(userLetter))
                {
					hasEmptyLetter = true;
                    break;
                }
            }
		}
		// Full word
		if (hasEmptyLetter == false)
		{
			filledAllLetters = true;
			// Check correct actually
			bool wrongWord = false;
			foreach (GameObject logoLetterObject in logoLetterObjects)
            {
                string logoLetter = logoLetterObject.GetComponent<LogoLetter>().letter;

                if (!string.IsNullOrEmpty(logoLetter) &&
					!logoLetter.Equals("_space") &&
					!logoLetter.Equals("_enter") &&
					!logoLetter.Equals("_dash") &&
					!logoLetter.Equals("_and") &&
					!logoLetter.Equals("_quote") &&
                    !logoLetter.Equals("_exclamation") &&
                    !logoLetter.Equals("_plus") &&
                    !logoLetter.Equals("_slash"))
                {
					string userLetter = logoLetterObject.GetComponent<LogoLetter>().userLetter;
					// Letter names are compared with ordinal, case-sensitive string equality.
					if (!logoLetter.Equals(userLetter))
					{
						wrongWord = true;
						break;
					}
				}
			}
			// Correct then open this logo
			if (wrongWord == false)
			{
				// If in normal logo scene
				if (LevelLoader.instance.multiplayerMode == false)
				{
					CorrectAnswer();
				}
				else {	// Multiplayer logo scene
					MultiplayerCorrectAnswer();
				}
			}
			else
			{
				SoundManager.instance.Vibrate();
				ShowMessageBox(Language.instance.TextWrongAnswer);
			}
		}
	}

	public void HintFbTwitterClick()
	{
		SoundManager.instance.ButtonClickAudio();
	}

	// Called when click 1 of 2 show clue buttons
	public void HintShowClueClick(int clue)
	{
		SoundManager.instance.ButtonClickAudio();

		// CheckHint only tests the balance and opens the buy-hints popup. The cost is not deducted
		// here, and a clue already bought is not tested, as it is shown again free.
		if (clue == 1)
		{
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 1) == Language.statusClosed && CheckHint(Configure.instance.hintShowClue1Cost) == false)
			{
				return;
			}
		}
		else if (clue == 2)
		{
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 2) == Language.statusClosed && CheckHint(Configure.instance.hintShowClue2Cost) == false)
			{
				return;
			}
		}

		// This clue #1
		if (clue == 1)
		{
			// If closed
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 1) == Language.statusClosed)
			{
				// Find current popup
				GameObject popupInScene = GameObject.FindGameObjectWithTag("Button Popup");
				if (popupInScene == null)
				{
					// Create popup
					GameObject canvas = transform.parent.gameObject;
					GameObject popup = Instantiate(Resources.Load(ResourceObject.buttonPopupObject) as GameObject);
					popup.transform.SetParent(canvas.transform, false);
					// The POPUP_TYPE value tells the popup which hint to carry out when it is
					// confirmed.
					popup.GetComponent<ButtonPopup>().Open(Language.instance.TextLogoHintShowClue1, Configure.instance.hintShowClue1Cost, POPUP_TYPE.HINT_SHOW_CLUE_1);
				}
			}
			else // Already open
			{
				ShowInfoPopup(LevelLoader.instance.hintClue1);
			}
		}
		// This clue #2
		else if (clue == 2)
		{
			// If closed
			if (GameData.instance.GetLogoHintStatus(GameData.instance.GetCurrentLogoID(), 2) == Language.statusClosed)
			{
				// Find current popup
				GameObject popupInScene = GameObject.FindGameObjectWithTag("Button Popup");
				if (popupInScene == null)
				{
					// Create popup
					GameObject canvas = transform.parent.gameObject;
					GameObject popup = Instantiate(Resources.Load(ResourceObject.buttonPopupObject) as GameObject);
					popup.transform.SetParent(canvas.transform, false);
					popup.GetComponent<ButtonPopup>().Open(Language.instance.TextLogoHintShowClue2, Configure.instance.hintShowClue2Cost, POPUP_TYPE.HINT_SHOW_CLUE_2);
				}
			}
			else // Already open
			{
				ShowInfoPopup(LevelLoader.instance.hintClue2);
			}
		}
	}

	// Called when click bomb hint button
	public void HintBombClick()
	{
		SoundManager.instance.ButtonClickAudio();

		if (CheckHint(Configure.instance.hintBombCost) == false)
		{
			return;
		}

		// Find current popup
		GameObject popupInScene = GameObject.FindGameObjectWithTag("Button Popup");
		if (popupInScene == null)
		{
			// Create popup
			GameObject canvas = transform.parent.gameObject;
			GameObject popup = Instantiate(Resources.Load(ResourceObject.buttonPopupObject) as GameObject);
			popup.transform.SetParent(canvas.transform, false);
			popup.GetComponent<ButtonPopup>().Open(Language.instance.TextLogoHintBomb, Configure.instance.hintBombCost, POPUP_TYPE.HINT_BOMB);
		}
	}

	// Called when click show letter
	public void HintShowLetter()
	{
		SoundManager.instance.ButtonClickAudio();

		if (CheckHint(Configure.instance.hintShowLetterCost) == false)
		{
			return;
		}

		// Find current popup
		GameObject popupInScene = GameObject.FindGameObjectWithTag("Button Popup");
		if (popupInScene == null)
		{
			// Create popup
			GameObject canvas = transform.parent.gameObject;
			GameObject popup = Instantiate(Resources.Load(ResourceObject.buttonPopupObject) as GameObject);
			popup.transform.SetParent(canvas.transform, false);
			popup.GetComponent<ButtonPopup>().Open(Language.instance.TextLogoHintShowLetter, Configure.instance.hintShowLetterCost, POPUP_TYPE.HINT_SHOW_LETTER);
		}
	}

	// Called when click skip riddle
	public void HintSkipRiddle()
	{
		SoundManager.instance.ButtonClickAudio();

		if (CheckHint(Configure.instance.hintSkipRiddleCost) == false)
		{
			return;
		}

		// Find current popup
		GameObject popupInScene = GameObject.FindGameObjectWithTag("Button Popup");
		if (popupInScene == null)
		{
			// Create popup
			GameObject canvas = transform.parent.gameObject;
			GameObject popup = Instantiate(Resources.Load(ResourceObject.buttonPopupObject) as GameObject);
			popup.transform.SetParent(canvas.transform, false);
			popup.GetComponent<ButtonPopup>().Open(Language.instance.TextLogoSkipRiddle, Configure.instance.hintSkipRiddleCost, POPUP_TYPE.HINT_SKIP_RIDDLE);
		}
	}

	// Returns true if have enough hint button
	private bool CheckHint(int cost)
	{
		int totalHint = GameData.instance.GetHint();
		if (totalHint < cost)
        {
			// Find current popup
			GameObject popupInScene = GameObject.FindGameObjectWithTag("Check Hint Popup");
			if (popupInScene == null)
			{
				// Create popup
				GameObject canvas = transform.parent.gameObject;
				GameObject popup = Instantiate(Resources.Load(ResourceObject.checkHintPopup) as GameObject);
				popup.transform.SetParent(canvas.transform, false);
				popup.GetComponent<CheckHintPopup>().Open();
			}
			return false;
		}
		return true;
	}

	#endregion


	#region Popup

	// Show Info Popup
	public void ShowInfoPopup(string infoText)
	{
		// Find current popup
		GameObject popupInScene = GameObject.FindGameObjectWithTag("Info Popup");
		if (popupInScene == null)
		{
			// Create popup
			GameObject canvas = transform.parent.gameObject;
			GameObject popup = Instantiate(Resources.Load(ResourceObject.infoPopupObject) as GameObject);
			popup.transform.SetParent(canvas.transform, false);
			popup.GetComponent<InfoPopup>().Open(infoText);
		}
	}

	// Show Info Popup with delay
	public void ShowInfoPopupWithDelay(string infoText)
	{
		// Have to check other while loop instead of wait for one second
		// Because user can click hint multiple times in one second and queue info popup many times
		StartCoroutine(HintShowClueInfoPopup(infoText));
	}

	private IEnumerator HintShowClueInfoPopup(string infoText)
	{
		// Wait until button popup is close
		while(GameObject.FindGameObjectWithTag("Button Popup"))
		{
			yield return new WaitForSeconds(0.1f);
		}

		// Open next popup after 0.2f seconds
		yield return new WaitForSeconds(0.2f);
		ShowInfoPopup(infoText);
    }

	// Show Message Box
	public void ShowMessageBox(string message, float delay = 0f)
	{
		// Create popup
		GameObject canvas = transform.parent.gameObject;
		GameObject popup = Instantiate(Resources.Load(ResourceObject.messageBoxObject) as GameObject);
		popup.transform.SetParent(canvas.transform, false);
		popup.GetComponent<MessageBox>().Open(message, delay);
		if (message.Equals(Language.instance.TextWrongAnswer))
		{
			SoundManager.instance.WrongAnswerAudio();
		}
	}

	/// <summary>
	/// forced destroys the message button at once; otherwise the MessageButton runs its own Close.
	/// </summary>
	public void CloseMessageButton(bool forced = false)
	{
		if (GameObject.FindGameObjectWithTag("Message Button") != null)
		{
			// Destroy immediatelly
			if (forced == true)
			{
				Destroy(GameObject.FindGameObjectWithTag("Message Button").gameObject);
			}
			else
			{
				GameObject.FindGameObjectWithTag("Message Button").GetComponent<MessageButton>().Close();
			}
		}
	}

	public void ShowMessageButtonWithDelay()
	{
		StartCoroutine(ShowMessageButton());
	}


	/// <summary>
	/// After the button popup closes, it shows one Message Button and waits 0.3 s. It then marks
	/// every still-empty answer slot as a target for the show-letter hint and gives each one the
	/// selected-button sprite.
	/// </summary>
	private IEnumerator ShowMessageButton()
	{
		// Wait until button popup is close
		while (GameObject.FindGameObjectWithTag("Button Popup"))
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.2f);

		// Message button
		if (GameObject.FindGameObjectWithTag("Message Button") == null)
		{
			// Create popup
			GameObject canvas = transform.parent.gameObject;
			GameObject popup = Instantiate(Resources.Load(ResourceObject.messageButtonObject) as GameObject);
			popup.transform.SetParent(canvas.transform, false);
			popup.GetComponent<MessageButton>().Open();
		}

		yield return new WaitForSeconds(0.3f);

		// Change letter to yellow color
		// Only letters can be changed (letters which are not filled)
		foreach (GameObject logoLetterObject in logoLetterObjects)
		{
			if (string.IsNullOrEmpty(logoLetterObject.GetComponent<LogoLetter>().userLetter) &&
				!logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_enter") &&
				!logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_dash") &&
				!logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_and") &&
				!logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_quote") &&
                !logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_exclamation") &&
                !logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_plus") &&
                !logoLetterObject.GetComponent<LogoLetter>().letter.Equals("_slash"))
            {
				// Enable show letter hint
				logoLetterObject.GetComponent<LogoLetter>().hintShowLetterEnable = true;
				GameObject button = logoLetterObject.transform.GetChild(0).gameObject;
				button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceObject.selectedLetterButton);
			}
		}
	}

	/// <summary>
	/// Clearing overrideSprite puts back the Image's base sprite; only slots marked by
	/// ShowMessageButton are touched.
	/// </summary>
	public void ResetHintShowLetterEnable()
	{
		// Change all letters back to normal image
		foreach (GameObject logoLetterObject in logoLetterObjects)
		{
			if (logoLetterObject.GetComponent<LogoLetter>().hintShowLetterEnable == true)
			{
				logoLetterObject.GetComponent<LogoLetter>().hintShowLetterEnable = false;
				logoLetterObject.transform.GetChild(0).gameObject.GetComponent<Image>().overrideSprite = null;
			}
		}
	}

	/// <summary>
	/// Finds suggestion tiles the answer does not need and removes up to hintBombRemoveLetter of
	/// them. It builds the remaining needed letters as a multiset: all answer letters minus one per
	/// filled slot. It then removes one copy of each needed letter from the tiles still showing,
	/// and whatever is left can be bombed.
	/// </summary>
	public void BombSuggestionLetter()
	{
		// Logo letters array
		List<string> logoLetters = new List<string>();
		foreach (GameObject logoLetterObject in logoLetterObjects)
		{
            string logoLetter = logoLetterObject.GetComponent<LogoLetter>().letter;

            if (!string.IsNullOrEmpty(logoLetter) &&
                !logoLetter.Equals("_space") &&
                !logoLetter.Equals("_enter") &&
                !logoLetter.Equals("_dash") &&
                !logoLetter.Equals("_and") &&
                !logoLetter.Equals("_quote") &&
                !logoLetter.Equals("_exclamation") &&
                !logoLetter.Equals("_plus") &&
                !logoLetter.Equals("_slash"))
            {
                logoLetters.Add(logoLetter);
            }
        }

		// All filled letters array
		List<string> filledLetters = new List<string>();
		foreach (GameObject logoLetterObject in logoLetterObjects)
		{
            string logoLetter = logoLetterObject.GetComponent<LogoLetter>().letter;

            if (!string.IsNullOrEmpty(logoLetter) &&
                !logoLetter.Equals("_space") &&
                !logoLetter.Equals("_enter") &&
                !logoLetter.Equals("_dash") &&
                !logoLetter.Equals("_and") &&
                !logoLetter.Equals("_quote") &&
                !logoLetter.Equals("_exclamation") &&
                !logoLetter.Equals("_plus") &&
                !logoLetter.Equals("_slash") &&
                !string.IsNullOrEmpty(logoLetterObject.GetComponent<LogoLetter>().userLetter))
			{
				filledLetters.Add(logoLetterObject.GetComponent<LogoLetter>().userLetter);
			}
		}
		
		// Unused logo letters array (remove every letter in filledLetters)
		foreach (string unusedLetter in filledLetters)
		{
			for (int i = 0; i < logoLetters.Count; i++)
			{
				if (unusedLetter.Equals(logoLetters[i]))
				{
					logoLetters.RemoveAt(i);
					break;
				}
			}
		}
		
		// All unused suggestion letters array
		List<string> unusedSuggestionLetters = new List<string>();
		foreach (GameObject suggestionLetterObject in suggestionLetterObjects)
		{
            if (!string.IsNullOrEmpty(suggestionLetterObject.GetComponent<SuggestionLetter>().letter) &&
                suggestionLetterObject.transform.GetChild(0).gameObject.activeSelf)
			{
				unusedSuggestionLetters.Add(suggestionLetterObject.GetComponent<SuggestionLetter>().letter);
			}
		}
		
		// unusedSuggestionLetters array remove every letters in logoLetters array
		foreach (string unusedLetter in logoLetters)
		{
			for (int i = 0; i < unusedSuggestionLetters.Count; i++)
			{
				if (unusedLetter.Equals(unusedSuggestionLetters[i]))
				{
					unusedSuggestionLetters.RemoveAt(i);
					break;
				}
			}
		}
		
		// Shuffle check letters
		unusedSuggestionLetters = GameData.instance.Shuffle(unusedSuggestionLetters);
		
		// Get remove letters array
		int numberOfLetters = unusedSuggestionLetters.Count >= Configure.instance.hintBombRemoveLetter ? Configure.instance.hintBombRemoveLetter : unusedSuggestionLetters.Count;
		List<string> removeLetters = unusedSuggestionLetters.GetRange(0, numberOfLetters);
		
		// If any letters
		if (removeLetters.Count > 0)
		{
			// Play the sound
			SoundManager.instance.HintBombAudio();

			// Remove this object in the suggestion letter's view
			foreach (string letter in removeLetters)
			{
				// Each removed letter bombs the first visible tile that matches. The bombed tile's
				// button is then inactive, so a repeated letter picks a different tile.
				foreach (GameObject suggestionLetterObject in suggestionLetterObjects)
				{
					if (!string.IsNullOrEmpty(suggestionLetterObject.GetComponent<SuggestionLetter>().letter) &&
						suggestionLetterObject.transform.GetChild(0).gameObject.activeSelf &&
						letter.Equals(suggestionLetterObject.GetComponent<SuggestionLetter>().letter))
					{
						suggestionLetterObject.transform.GetChild(0).gameObject.SetActive(false);
						suggestionLetterObject.GetComponent<Image>().color = Configure.instance.lockedSuggestionLetterColor;
						// Game's data
						List<string> suggestionLetters = GameData.instance.GetListLogoSuggestionLetters(null);
						// Appends the 0 bomb marker that ShowClosedLogoUI strips and hides on
						// reload, so "X" is stored as "X0". The list is read again and saved,
						// joined with |, for each tile.
						suggestionLetters[suggestionLetterObject.GetComponent<SuggestionLetter>().order] = suggestionLetters[suggestionLetterObject.GetComponent<SuggestionLetter>().order] + "0";
						GameData.instance.SetLogoSuggestionLetters(GameData.instance.GetCurrentLogoID(), string.Join("|", suggestionLetters.ToArray()));
						break;
					}
				}
			}
			
			// Pay the hint cost
			GameData.instance.SetHint(GameData.instance.GetHint() - Configure.instance.hintBombCost);
			
			// Hint, logo number
			TopBarIcon topBarIcon = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
			if (topBarIcon != null)
			{
				topBarIcon.UpdateHintNumber(GameData.instance.GetHint());
			}
		}
		else
		{
			ShowMessageBox(Language.instance.TextNoMatchingLetters);
		}
	}

	public void SkipRiddle()
    {
		CorrectAnswer();
	}

	#endregion


	#region Logo Button

	/// <summary>
	/// Changes LevelLoader.logo and reloads the Logo scene, where Start builds the neighbouring
	/// logo. buttonClicked stops a second transition from starting while the first is running.
	/// </summary>
	public void PrevLogoButtonClick()
	{
		// Avoid double click
		if (buttonClicked)
		{
			return;
		}
		buttonClicked = true;

		SoundManager.instance.ButtonClickAudio();
		
		// Change the logo id
		int newID = LevelLoader.instance.logo - 1;
		LevelLoader.instance.logo = newID;
		// Reload the scene
		gameObject.GetComponent<SceneTransition>().PerformTransition("Logo");
	}

	public void NextLogoButtonClick()
	{
		// Avoid double click
		if (buttonClicked)
		{
			return;
		}
		buttonClicked = true;

		SoundManager.instance.ButtonClickAudio();
		
		// Change the logo id
		int newID = LevelLoader.instance.logo + 1;
		LevelLoader.instance.logo = newID;
		// Reload the scene
		gameObject.GetComponent<SceneTransition>().PerformTransition("Logo");
	}

	#endregion


	#region Multiplayer

	/// <summary>
	/// Builds the guessing panel for multiplayer without saved user letters, locks or used tiles.
	/// It starts the round timer on MultiplayerSceneController: the start time is now and the time
	/// left is timePerLogo.
	/// </summary>
	public void MultiplayerShowClosedLogoUI()
	{
		openLogoPanel.SetActive(false);
		closedLogoPanel.SetActive(true);

		MultiplayerSceneController msc = GameObject.FindGameObjectWithTag("Multiplayer Scene Controller").GetComponent<MultiplayerSceneController>();
		msc.EnableLogoButtonPanel();

		msc.logoStartTime = Time.time;
		msc.logoLeftTime = Configure.instance.timePerLogo;
		msc.playingGame = true;

		// Logo letters
		foreach (Transform row in logoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				logoLetterObjects.Add(letter.gameObject);
			}
		}

		// Suggestion letters
		foreach (Transform row in suggestionLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				suggestionLetterObjects.Add(letter.gameObject);
			}
		}

		// Show logo image
		logoImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);

		// Show logo Texts
		int logoLetterOrder = 0;
		for (int i = 0; i < LevelLoader.instance.logoTexts.Count; i++)
		{
			string letter = LevelLoader.instance.logoTexts[i];
			if (letter == string.Empty)
			{
				logoLetterObjects[i].SetActive(false);
			}
			else
			{
				GameObject button = logoLetterObjects[i].transform.GetChild(0).gameObject;
				logoLetterObjects[i].GetComponent<LogoLetter>().letter = letter;
				// Space => change alpha to 0
				if (letter == "_space") // SPACE char
				{
					Color newColor = logoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					logoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.gameObject.SetActive(false);
				}
				else if (GameData.instance.SpecialCharacter(letter))
				{
					Color newColor = logoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					logoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
				else
				{
					// Order is counted only over fillable slots, matching the suggestion order
					// used when tiles are placed.
					logoLetterObjects[i].GetComponent<LogoLetter>().order = logoLetterOrder;
					logoLetterOrder++;
				}
			}
		}

		// Enable suggestion letters
		logoLetterOrder = 0;
		for (int i = 0; i < LevelLoader.instance.enableTexts.Count; i++)
		{
			int letter = LevelLoader.instance.enableTexts[i];
			if (letter == 0)
			{
				suggestionLetterObjects[i].SetActive(false);
			}
			else
			{
				List<string> suggestionLetters = GameData.instance.GetListLogoSuggestionLetters(null);
				string id = suggestionLetters[logoLetterOrder];
				// The bomb marker is stripped from the name, but unlike the single-player path the
				// tile is left visible.
				if (id.Length > 1 && id.EndsWith("0"))
				{
					id = id.Remove(id.Length - 1);
				}
				GameObject button = suggestionLetterObjects[i].transform.GetChild(0).gameObject;
				button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + id);
				suggestionLetterObjects[i].GetComponent<SuggestionLetter>().letter = id;
				suggestionLetterObjects[i].GetComponent<SuggestionLetter>().order = logoLetterOrder;
				logoLetterOrder++;
			}
		}
	}

	// Correct answer => change logo and add point for player
	public void MultiplayerCorrectAnswer()
	{
		// Unlike CorrectAnswer, no open status is saved and no score is reported here; only the
		// open panel and the controller's point update follow.
		SoundManager.instance.CorrectAnswerAudio();

		// Show open logo UI
		MultiplayerShowOpenLogoUI();
	}

	/// <summary>
	/// Shows the solved logo, disables the letter buttons and sets the waiting-for-opponent text.
	/// It credits the point through the controller and starts PlayNextLogo; the coroutine runs on
	/// this component, so it stops if this object is destroyed.
	/// </summary>
	public void MultiplayerShowOpenLogoUI()
	{
		openLogoPanel.SetActive(true);
		closedLogoPanel.SetActive(false);
		
		MultiplayerSceneController msc = GameObject.FindGameObjectWithTag("Multiplayer Scene Controller").GetComponent<MultiplayerSceneController>();
		msc.DisableLogoButtonPanel();
		
		msc.playingGame = false;
		msc.playingMessageText.text = Language.instance.TextWaitingOpponent;

		foreach (Transform row in openLogoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				openLogoLetterObjects.Add(letter.gameObject);
			}
		}

		// Show logo image
		openLogoImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);
		// Show logo Texts
		for (int i = 0; i < LevelLoader.instance.logoTexts.Count; i++)
		{
			string letter = LevelLoader.instance.logoTexts[i];
			// If none letters => hide this letter
			if (letter == string.Empty)
			{
				openLogoLetterObjects[i].SetActive(false);
			}
			else
			{
				GameObject button = openLogoLetterObjects[i].transform.GetChild(0).gameObject;
				openLogoLetterObjects[i].GetComponent<LogoLetter>().letter = letter;
				// Space => remove button
				if (letter == "_space") // SPACE char
				{
					Color newColor = openLogoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					openLogoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.gameObject.SetActive(false);
				}
				else if (GameData.instance.SpecialCharacter(letter))
				{
					Color newColor = openLogoLetterObjects[i].GetComponent<Image>().color;
					newColor.a = 0f;
					openLogoLetterObjects[i].GetComponent<Image>().color = newColor;
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
				else
				{
					button.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
				}
			}
		}
		
		// Show hint
		openLogoInfo.text = LevelLoader.instance.hintClue1 + " " + LevelLoader.instance.hintClue2;
		StartCoroutine(SetScrollContentSize());
		
		// Show point plus
		pointPlus.text = Language.instance.TextCorrectAnswer;
		
		msc.UpdatePlayerPointUI(isCorrect:true);
		StartCoroutine(msc.PlayNextLogo(isCorrect:true));
	}

	// Wrong answer => show next logo
	public void MultiplayerWrongAnswer()
	{
		// Shows the open panel with the logo image, but hides every answer slot and clears the
		// clue text, so the answer is not displayed. It then records the miss and moves on through
		// PlayNextLogo.
		SoundManager.instance.WrongAnswerAudio();
		
		openLogoPanel.SetActive(true);
		closedLogoPanel.SetActive(false);
		
		MultiplayerSceneController msc = GameObject.FindGameObjectWithTag("Multiplayer Scene Controller").GetComponent<MultiplayerSceneController>();
		msc.DisableLogoButtonPanel();
		msc.playingGame = false;
		msc.playingMessageText.text = Language.instance.TextWaitingOpponent;
		
		foreach (Transform row in openLogoLetters.transform)
		{
			GameObject letters = row.gameObject;
			foreach (Transform letter in letters.transform)
			{
				openLogoLetterObjects.Add(letter.gameObject);
			}
		}
		
		// Show logo image
		openLogoImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);
		foreach(GameObject letter in openLogoLetterObjects)
		{
			letter.SetActive(false);
		}
		
		// Hide hint
		openLogoInfo.text = string.Empty;
		
		// Show wrong answer text
		pointPlus.text = Language.instance.TextWrongAnswer;
		
		// Update user logo step
		msc.UpdatePlayerPointUI(isCorrect:false);
		StartCoroutine(msc.PlayNextLogo(isCorrect:false));
	}

	#endregion

}
