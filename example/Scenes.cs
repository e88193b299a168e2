/*
 * Builds every scene and prefab of the game in code. Register pairs each scene name with a builder
 * method, and each prefab resource key with a factory, through Engine. The builders create objects
 * with the small helpers below, attach the game's controller components, and point their
 * serialized fields at the labels, buttons and panels just made. They also wire each button's
 * click to a controller method. Object names carry meaning: Host matches buttons by exact object
 * name and prints texts under their names, so renaming an object changes the command that reaches
 * it. Splash also creates the manager objects and fills Configure with the game's tuning values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs as the Unity editor's files would hold them: objects, components, tags,
/// field references and button listeners. Art is not shipped, so sprites are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Letter grids are 2 rows of 7, so each grid has 14 frames. Host tries the full name first, so
	/// "tap Tile 3" reaches the tile named Tile 3 rather than the third button named Tile.
	/// </summary>
	public const int LetterRows = 2, LettersPerRow = 7;

	/// <summary>
	/// Host calls this before it loads Splash. Each prefab key registered here must match the key
	/// later passed to Resources.Load, as Levels does with levelObject.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Splash", Splash);
		Engine.RegisterScene("Main", MainMenu);
		Engine.RegisterScene("Levels", Levels);
		Engine.RegisterScene("Level", Level);
		Engine.RegisterScene("Logo", LogoScene);
		Engine.RegisterScene("Shop", Shop);
		Engine.RegisterScene("Options", Options);
		Engine.RegisterScene("Multiplayer", Multiplayer);

		Engine.RegisterPrefab(ResourceObject.levelObject, LevelBlockPrefab);
		Engine.RegisterPrefab(ResourceObject.levelLogoObject, LevelLogoPrefab);
		Engine.RegisterPrefab(ResourceObject.buttonPopupObject, ButtonPopupPrefab);
		Engine.RegisterPrefab(ResourceObject.checkHintPopup, CheckHintPopupPrefab);
		Engine.RegisterPrefab(ResourceObject.infoPopupObject, InfoPopupPrefab);
		// Both message boxes come from one factory; only the root object's name differs.
		Engine.RegisterPrefab(ResourceObject.messageBoxObject, () => MessageBoxPrefab("Message Box"));
		Engine.RegisterPrefab(ResourceObject.purchaseMessageBoxObject, () => MessageBoxPrefab("Purchase Message Box"));
		Engine.RegisterPrefab(ResourceObject.messageButtonObject, MessageButtonPrefab);
	}

	#region Helpers

	/// <summary>
	/// SetParent with worldPositionStays false keeps the child's local values instead of adjusting
	/// them to hold a world position. Active is applied after parenting, and a null parent leaves
	/// the object at the root.
	/// </summary>
	static GameObject Obj(string name, Component parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Width follows the screen, and height is 0 unless passed: the Levels and Level panels pass
	/// 1500, and the level block's views pass 400 and 250.
	/// </summary>
	static GameObject Panel(string name, Component parent, bool active = true, float height = 0f)
	{
		GameObject go = Obj(name, parent, active);
		go.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, height);
		return go;
	}

	/// <summary>
	/// Makes an active object holding just this one component and returns the component; callers
	/// reach the object through its gameObject.
	/// </summary>
	static T Add<T>(string name, Component parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Text stays null unless given. Host.Screen skips null or empty texts, so a blank label is not
	/// printed at all.
	/// </summary>
	static Text Label(string name, Component parent, string text = null)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The sprite is loaded from Resources by path, and Host.Screen prints its name in brackets
	/// whenever one is set.
	/// </summary>
	static Image Art(string name, Component parent, string sprite)
	{
		Image image = Add<Image>(name, parent);
		image.sprite = Resources.Load<Sprite>(sprite);
		return image;
	}

	/// <summary>
	/// Every button also gets an Image. Some callers reuse that Image as the button's picture:
	/// Previous, Next and the clue sprites. The object name given here is what "tap NAME" must
	/// match.
	/// </summary>
	static Button Tap(string name, Component parent, Action click)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(click);
		return button;
	}

	/// <summary>
	/// Returns the label, a child named NAME Label, not the button. Callers that also need the
	/// Button take it from the label's parent, as LogoScene and Multiplayer do.
	/// </summary>
	static Text TapWithLabel(string name, Component parent, Action click)
	{
		return Label(name + " Label", Tap(name, parent, click));
	}

	static GameObject Canvas()
	{
		return Obj("Canvas");
	}

	/// <summary>
	/// Tag defaults to Untagged. A real tag lets other code find the controller; for example,
	/// AdsManager looks up "Shop Scene Controller" after a video finishes.
	/// </summary>
	static T Controller<T>(Component canvas, string name, string tag = "Untagged") where T : MonoBehaviour
	{
		T controller = Add<T>(name, canvas);
		controller.tag = tag;
		return controller;
	}

	/// <summary>
	/// Clips load from the Sounds folder of Resources by file name.
	/// </summary>
	static AudioClip Sound(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }

	/// <summary>
	/// The bar is tagged "Top Bar Icon". Each icon button holds a caption label and a count label,
	/// and its listener is a lambda that captures this bar.
	/// </summary>
	static void TopBar(Component canvas)
	{
		TopBarIcon bar = Controller<TopBarIcon>(canvas, "Top Bar", "Top Bar Icon");
		Button hints = Tap("Hints", bar, () => bar.OnIconHintButtonClick());
		bar.iconHintButton = hints.gameObject;
		bar.hintText = Label("Hints Label", hints);
		bar.hintNumber = Label("Hint Count", hints);
		Button logos = Tap("Logos", bar, () => bar.OnIconLogoButtonClick());
		bar.iconLogoButton = logos.gameObject;
		bar.logoText = Label("Logos Label", logos);
		bar.logoNumber = Label("Logo Count", logos);
	}

	/// <summary>Rows of letter frames; each frame's child 0 is the tappable letter image.</summary>
	static GameObject Letters<T>(string name, Component parent, string letterName, Func<T, Action> click) where T : MonoBehaviour
	{
		GameObject rows = Obj(name, parent);
		// n keeps counting across rows, so names run 1 to 7 on the first row and 8 to 14 on the
		// second; for example, Tile 10 is the third frame of row two.
		int n = 0;
		for (int r = 0; r < LetterRows; r++)
		{
			GameObject row = Obj("Row", rows.transform);
			for (int c = 0; c < LettersPerRow; c++)
			{
				GameObject frame = Obj(letterName + " Frame", row.transform);
				frame.AddComponent<Image>();
				// The letter component sits on the frame, not on the child. click(letter) turns it
				// into that frame's own handler, such as s => s.SuggestionLetterButtonClick.
				T letter = frame.AddComponent<T>();
				// Serialized string fields hold "" in Unity, not null
				if (letter is LogoLetter logoLetter) { logoLetter.letter = string.Empty; logoLetter.userLetter = string.Empty; }
				if (letter is SuggestionLetter suggestion) suggestion.letter = string.Empty;
				string childName = letterName + " " + (++n);
				// With no click handler, the child is a plain Image and not a button, so Host
				// cannot tap it. The solved answer letters are built this way.
				if (click == null) Add<Image>(childName, frame.transform);
				else Tap(childName, frame.transform, click(letter));
			}
		}
		return rows;
	}

	#endregion

	#region Scenes

	static void Splash()
	{
		// When GameData.LoadGameData finds no save file, it grants defaultHintNumber, so a fresh
		// data folder starts with 10 hints.
		Configure c = Add<Configure>("Configure");
		c.hintShowClue1Cost = 1;
		c.hintShowClue2Cost = 2;
		c.hintBombCost = 2;
		c.hintShowLetterCost = 3;
		c.hintSkipRiddleCost = 8;
		c.hintBombRemoveLetter = 3;
		c.defaultHintNumber = 10;
		c.bonusHintEveryLogo = 3;
		c.bonusHintNumberAdd = 2;
		c.hintPack1Cost = 0.99f; c.hintPack1Hint = 20;
		c.hintPack2Cost = 1.99f; c.hintPack2Hint = 50;
		c.hintPack3Cost = 4.99f; c.hintPack3Hint = 150;
		c.hintPack4Cost = 9.99f; c.hintPack4Hint = 400;
		c.watchVideoHint = 3;
		// Both lists have three entries. GameData reads level sizes and unlock counts through
		// Configure's GetLevelLogoCount and GetLevelRequireLogoCount.
		c.logoQuizLevelLogo = new List<int> { 4, 4, 4 };
		c.logoQuizLevelRequireLogoCount = new List<int> { 0, 3, 6 };
		c.timePerLogo = 15f;
		c.winHintBonus = 3;
		c.winHintPerDifferentLogo = 1;
		c.drawHintBonus = 2;
		c.loseHintBonus = 1;
		c.fakeMultiplayer = true;
		c.fakeShowCountdown = true;
		c.fakeOpponentMaxScore = 3;
		c.faceWaitOpponentTime = 5;
		// With these flags, banners show on every scene except Shop and Multiplayer.
		c.enableGoogleBanner = true;
		c.enableGoogleInterstitial = true;
		c.showBannerOnMainScene = true;
		c.showBannerOnShopScene = false;
		c.showBannerOnOptionScene = true;
		c.showBannerOnMultiplayerScene = false;
		c.showBannerOnLevelsScene = true;
		c.showBannerOnLevelScene = true;
		c.showBannerOnLogoScene = true;
		c.showInterstitialEveryLogo = 3;
		c.googleStoreAppID = "https://play.google.com/store/apps/details?id=com.example.logoquiz";
		c.iOSStoreAppID = "https://apps.apple.com/app/id000000000";

		Add<LevelLoader>("Level Loader");
		Add<Language>("Language");
		// The sound manager gets its own AudioSource for effects, plus five clips loaded by name.
		SoundManager sound = Add<SoundManager>("Sound Manager");
		sound.efxSource = sound.gameObject.AddComponent<AudioSource>();
		sound.buttonClick = Sound("button_click");
		sound.wrongAnswer = Sound("wrong_answer");
		sound.correctAnswer = Sound("correct_answer");
		sound.hintBomb = Sound("hint_bomb");
		sound.finishGame = Sound("finish_game");
		// GameData's Awake keeps the first instance across scene loads and destroys any later
		// copy; AdsManager does the same.
		Add<GameData>("Game Data").dataVersion = 1;
		Add<AdsManager>("Ads Manager");
		Add<MultiplayerPlatform>("Multiplayer Platform");
		// Tagged "IAPManager" so other code can look it up by tag.
		Add<IAPManager>("IAP Manager").tag = "IAPManager";

		Label("Loading", Canvas().transform, Language.textLoading);
		// The splash controller is created last, after every manager above it.
		Add<SplashSceneController>("Splash");
	}

	static void MainMenu()
	{
		GameObject canvas = Canvas();
		// SceneTransition sits on the controller's own object. The Shop button calls
		// GetHintsButtonClick.
		MainSceneController main = Controller<MainSceneController>(canvas.transform, "Main Menu");
		main.gameObject.AddComponent<SceneTransition>();
		main.playText = TapWithLabel("Play", canvas.transform, main.PlayButtonClick);
		main.multiplayerText = TapWithLabel("Multiplayer", canvas.transform, main.MultiplayerButtonClick);
		main.shopText = TapWithLabel("Shop", canvas.transform, main.GetHintsButtonClick);
		main.optionsText = TapWithLabel("Options", canvas.transform, main.OptionsButtonClick);
		TopBar(canvas.transform);
	}

	static void Levels()
	{
		GameObject canvas = Canvas();
		LevelsSceneController scene = Controller<LevelsSceneController>(canvas.transform, "Levels Menu");
		scene.levelsTitle = Label("Title", canvas.transform);
		Tap("Back", canvas.transform, scene.BackButtonClick);
		TopBar(canvas.transform);
		GameObject levels = Panel("Levels", canvas.transform, true, 1500f);
		// The template block Levels hides, at sibling index 0
		((GameObject)UnityEngine.Object.Instantiate(Resources.Load(ResourceObject.levelObject))).transform.SetParent(levels.transform, false);
		// Added after the template is parented, so the template is already at sibling index 0 when
		// Levels is attached.
		levels.AddComponent<Levels>();
	}

	static void Level()
	{
		GameObject canvas = Canvas();
		LevelSceneController scene = Controller<LevelSceneController>(canvas.transform, "Level Menu");
		scene.gameObject.AddComponent<SceneTransition>();
		scene.levelText = Label("Title", canvas.transform);
		Tap("Back", canvas.transform, scene.BackButtonClick);
		TopBar(canvas.transform);
		GameObject logos = Panel("Logos", canvas.transform, true, 1500f);
		// The grid is a child of the Logos panel, with 300 by 300 cells, 30 spacing and a
		// constraintCount of 3.
		GridLayoutGroup grid = Add<GridLayoutGroup>("Grid", logos.transform);
		grid.cellSize = new Vector2(300f, 300f);
		grid.spacing = new Vector2(30f, 30f);
		grid.constraintCount = 3;
		logos.AddComponent<Logos>();
	}

	static void LogoScene()
	{
		GameObject canvas = Canvas();
		LogoSceneController scene = Controller<LogoSceneController>(canvas.transform, "Logo Menu");
		scene.gameObject.AddComponent<SceneTransition>();
		Tap("Back", canvas.transform, scene.BackButtonClick);
		TopBar(canvas.transform);
		Logo logo = BuildLogo(canvas.transform, false);
		// Close sits under openLogoButtons, which only the single-player BuildLogo creates. It
		// calls the same handler as Back, and its Button comes from the label's parent.
		logo.closeButtonText = TapWithLabel("Close", logo.openLogoButtons.transform, scene.BackButtonClick);
		logo.closeButton = logo.closeButtonText.transform.parent.GetComponent<Button>();
	}

	/// <summary>The logo object, tagged "Logo", under the canvas so popups open beside it.</summary>
	static Logo BuildLogo(Transform canvas, bool multiplayer)
	{
		GameObject logoObject = Obj("Logo", canvas);
		logoObject.tag = "Logo";
		logoObject.AddComponent<SceneTransition>();
		Logo logo = logoObject.AddComponent<Logo>();

		logo.closedLogoPanel = Panel("Closed Logo", logoObject.transform);
		Transform closed = logo.closedLogoPanel.transform;
		// The logo picture is a button with an empty listener, so it is listed and tappable but
		// does nothing.
		logo.logoImage = Tap("Logo Image", closed, () => { });
		// Answer slots are named Slot 1 to 14 and suggestion tiles Tile 1 to 14, in frames named
		// Slot Frame and Tile Frame.
		logo.logoLetters = Letters<LogoLetter>("Answer", closed, "Slot", l => l.LogoLetterButtonClick);
		Transform tiles = closed;
		// In multiplayer the tiles get their own panel. Multiplayer takes the tiles' parent as
		// logoButtonPanel and hides it; without this panel, that parent would be the whole closed
		// logo.
		if (multiplayer) tiles = Panel("Logo Button Panel", closed).transform;
		logo.suggestionLetters = Letters<SuggestionLetter>("Suggestions", tiles, "Tile", s => s.SuggestionLetterButtonClick);
		// Clue, Bomb, Show Letter and Skip exist only in single player, so those Logo fields stay
		// unset in multiplayer.
		if (!multiplayer)
		{
			logo.hintShowClue1Button = ClueButton("Clue 1", closed, () => logo.HintShowClueClick(1));
			logo.hintShowClue2Button = ClueButton("Clue 2", closed, () => logo.HintShowClueClick(2));
			logo.hintBombButton = Tap("Bomb", closed, logo.HintBombClick);
			logo.hintShowLetterButton = Tap("Show Letter", closed, logo.HintShowLetter);
			logo.hintSkipRiddleButton = Tap("Skip", closed, logo.HintSkipRiddle);
		}

		// The solved view starts hidden. It holds the full answer, the info text, the point note
		// and a hidden bonus-hint note.
		logo.openLogoPanel = Panel("Open Logo", logoObject.transform, false);
		Transform open = logo.openLogoPanel.transform;
		logo.openLogoImage = Tap("Solved Logo", open, () => { });
		logo.scrollContent = Panel("Scroll Content", open);
		// With a null click, Answer 1 to 14 are images rather than buttons.
		logo.openLogoLetters = Letters<LogoLetter>("Answer Letters", logo.scrollContent.transform, "Answer", null);
		logo.openLogoInfo = Label("Info", logo.scrollContent.transform);
		logo.openLogoInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(1000f, 200f);
		logo.pointPlus = Label("Point Plus", open);
		logo.bonusHint = Obj("Bonus Hint", open, false);
		logo.bonusHintText = Label("Bonus", logo.bonusHint.transform);

		if (multiplayer)
		{
			// MultiplayerLogo is given the same openLogoLetters object. The early return skips the
			// navigation buttons, so openLogoButtons, Previous and Next do not exist in
			// multiplayer.
			logoObject.AddComponent<MultiplayerLogo>().openLogoLetters = logo.openLogoLetters;
			return logo;
		}
		logo.openLogoButtons = Obj("Open Logo Buttons", logoObject.transform, false);
		logo.prevLogoButton = Tap("Previous", logo.openLogoButtons.transform, logo.PrevLogoButtonClick);
		// The previous and next pictures are the Images that Tap added to those buttons.
		logo.prevLogoImage = logo.prevLogoButton.GetComponent<Image>();
		logo.nextLogoButton = Tap("Next", logo.openLogoButtons.transform, logo.NextLogoButtonClick);
		logo.nextLogoImage = logo.nextLogoButton.GetComponent<Image>();
		return logo;
	}

	static Button ClueButton(string name, Transform parent, Action click)
	{
		Button button = Tap(name, parent, click);
		button.GetComponent<Image>().sprite = Resources.Load<Sprite>("UI/clue");
		// Clue buttons start with the clue sprite, and SpriteSwapper holds clue_open as the
		// alternate.
		button.gameObject.AddComponent<SpriteSwapper>().alternateSprite = Resources.Load<Sprite>("UI/clue_open");
		return button;
	}

	static void Shop()
	{
		GameObject canvas = Canvas();
		ShopSceneController shop = Controller<ShopSceneController>(canvas.transform, "Shop", "Shop Scene Controller");
		shop.titleText = Label("Title", canvas.transform);
		shop.hintsPackText = Label("Packs", canvas.transform);
		Text[] packs = new Text[4], costs = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			// pack is copied on each pass so every lambda keeps its own number. Capturing i itself
			// would give all four buttons the loop's final value, 4.
			int pack = i + 1;
			Button button = Tap("Pack " + pack, canvas.transform, () => shop.HintPackButtonClick(pack));
			packs[i] = Label("Pack " + pack + " Hints", button);
			costs[i] = Label("Pack " + pack + " Price", button);
		}
		// Fields are filled in pack order, so Pack 1 Hints and Pack 1 Price become hintPack1Text
		// and hintPack1Cost.
		shop.hintPack1Text = packs[0]; shop.hintPack2Text = packs[1]; shop.hintPack3Text = packs[2]; shop.hintPack4Text = packs[3];
		shop.hintPack1Cost = costs[0]; shop.hintPack2Cost = costs[1]; shop.hintPack3Cost = costs[2]; shop.hintPack4Cost = costs[3];
		shop.freeHintsText = Label("Free", canvas.transform);
		shop.watchVideoText = TapWithLabel("Watch Video", canvas.transform, shop.WatchVideoButtonClick);
		Tap("Back", canvas.transform, shop.BackButtonClick);
		TopBar(canvas.transform);
	}

	static void Options()
	{
		GameObject canvas = Canvas();
		OptionsSceneController options = Controller<OptionsSceneController>(canvas.transform, "Options");
		options.titleText = Label("Title", canvas.transform);
		options.soundText = TapWithLabel("Sound", canvas.transform, options.SoundButtonClick);
		options.vibrateText = TapWithLabel("Vibrate", canvas.transform, options.VibrateButtonClick);
		// Leaderboard, Rate and Back are buttons without labels.
		Tap("Leaderboard", canvas.transform, options.LeaderboardButtonClick);
		Tap("Rate", canvas.transform, options.RateButtonClick);
		Tap("Back", canvas.transform, options.BackButtonClick);
	}

	static void Multiplayer()
	{
		GameObject canvas = Canvas();
		Transform c = canvas.transform;
		// Starts before Logo, so multiplayerMode is set when Logo starts
		MultiplayerSceneController m = Controller<MultiplayerSceneController>(c, "Multiplayer", "Multiplayer Scene Controller");
		m.titleText = Label("Title", c);
		Tap("Back", c, () => m.BackButtonClick());

		// Only this sign-in panel starts active; every other multiplayer panel is built hidden.
		m.signOutPanel = Panel("Sign In Panel", c);
		m.signInText = TapWithLabel("Sign In", m.signOutPanel.transform, m.OnSignInClicked);
		m.signIn = m.signInText.transform.parent.GetComponent<Button>();

		m.menuPanel = Panel("Menu Panel", c, false);
		Transform menu = m.menuPanel.transform;
		m.quickMatchText = TapWithLabel("Quick Match", menu, m.OnQuickMatch);
		m.sendInvitationText = TapWithLabel("Invite Friends", menu, m.OnInvite);
		m.inboxText = TapWithLabel("Invitations", menu, m.OnInboxClicked);
		m.signOutText = TapWithLabel("Sign Out", menu, m.OnSignoutClicked);
		m.quickMatchButton = m.quickMatchText.transform.parent.GetComponent<Button>();
		m.sendInvitationButton = m.sendInvitationText.transform.parent.GetComponent<Button>();
		m.inboxButton = m.inboxText.transform.parent.GetComponent<Button>();
		m.signOutButton = m.signOutText.transform.parent.GetComponent<Button>();

		m.playingPanel = Panel("Playing Panel", c, false);
		Logo logo = BuildLogo(m.playingPanel.transform, true);
		m.logoButtonPanel = logo.suggestionLetters.transform.parent.gameObject;
		// Hidden here even though its own Panel call created it active.
		m.logoButtonPanel.SetActive(false);

		m.myPointPanel = Panel("My Points", c, false);
		m.youText = Label("You Label", m.myPointPanel.transform);
		// Each side gets five marks, named You 1 to You 5 and Opponent 1 to Opponent 5, copied
		// into the five numbered fields.
		GameObject[] mine = Marks("You", m.myPointPanel.transform);
		m.myAnswerObject1 = mine[0]; m.myAnswerObject2 = mine[1]; m.myAnswerObject3 = mine[2]; m.myAnswerObject4 = mine[3]; m.myAnswerObject5 = mine[4];
		m.opponentPointPanel = Panel("Opponent Points", c, false);
		m.opponentText = Label("Opponent Label", m.opponentPointPanel.transform);
		GameObject[] theirs = Marks("Opponent", m.opponentPointPanel.transform);
		m.opponentAnswerObject1 = theirs[0]; m.opponentAnswerObject2 = theirs[1]; m.opponentAnswerObject3 = theirs[2]; m.opponentAnswerObject4 = theirs[3]; m.opponentAnswerObject5 = theirs[4];
		m.playingMessagePanel = Panel("Playing Message", c, false);
		m.playingMessageText = Label("Timer", m.playingMessagePanel.transform);

		m.gameOverPanel = Panel("Game Over Panel", c, false);
		Transform over = m.gameOverPanel.transform;
		m.gameOverText = Label("Result", over);
		m.gameOverYouText = Label("You Label", over);
		m.gameOverYouScoreText = Label("Your Score", over);
		m.gameOverOpponentText = Label("Opponent Label", over);
		m.gameOverOpponentScoreText = Label("Opponent Score", over);
		m.gameOverHintBonusText = Label("Hint Bonus", over);
		// Menu calls the same handler as Back. Its label is set to the fixed word Menu, while
		// Accept and Decline take their text from Language.
		m.gameOverButtonText = TapWithLabel("Menu", over, () => m.BackButtonClick());
		m.gameOverButtonText.text = "Menu";

		m.settingUpPanel = Panel("Setting Up Panel", c, false);
		m.settingUpPanelText = Label("Setting Up", m.settingUpPanel.transform);

		m.invitationPanel = Panel("Invitation Panel", c, false);
		m.invitationPanelText = Label("Invitation", m.invitationPanel.transform);
		m.acceptInvitationButtonText = TapWithLabel("Accept", m.invitationPanel.transform, m.OnAcceptInvitation);
		m.acceptInvitationButtonText.text = Language.textAccept;
		m.declineInvitationButtonText = TapWithLabel("Decline", m.invitationPanel.transform, m.OnDeclineInvitation);
		m.declineInvitationButtonText.text = Language.textDecline;

		m.messagePanel = Panel("Message Panel", c, false);
		m.messagePanelText = Label("Message", m.messagePanel.transform);
		m.messagePanelButtonText = TapWithLabel("Cancel", m.messagePanel.transform, m.MessagePanelCloseButtonClicked);
	}

	/// <summary>Five answer marks; child 0 shows a right answer, child 1 a wrong one.</summary>
	static GameObject[] Marks(string name, Transform parent)
	{
		GameObject[] marks = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			marks[i] = Obj(name + " " + (i + 1), parent);
			// Both children share the mark's name and start hidden, so a mark shows nothing until
			// one of them is turned on.
			Art(marks[i].name, marks[i].transform, "UI/right").gameObject.SetActive(false);
			Art(marks[i].name, marks[i].transform, "UI/wrong").gameObject.SetActive(false);
		}
		return marks;
	}

	#endregion

	#region Prefabs

	static GameObject LevelBlockPrefab()
	{
		// A level block has an open view 400 high and a hidden closed view 250 high. Each view has
		// its own label named Level.
		LevelBlock block = Add<LevelBlock>("Level Block");
		block.gameObject.AddComponent<SceneTransition>();
		block.openPanel = Panel("Open Level", block, true, 400f);
		Transform open = block.openPanel.transform;
		block.openLevelText = Label("Level", open);
		block.pointsText = Label("Points Label", open);
		block.pointNumber = Label("Points", open);
		block.logosText = Label("Solved Label", open);
		block.logoNumber = Label("Solved", open);
		block.slider = Add<Slider>("Progress", open);
		block.sliderPercent = Label("Percent", open);
		// Start calls the block's PlayButtonClick, above the Progress slider and its Percent
		// label.
		block.startButtonText = TapWithLabel("Start", open, block.PlayButtonClick);
		block.closedPanel = Panel("Closed Level", block, false, 250f);
		block.closedLevelText = Label("Level", block.closedPanel.transform);
		block.closedLevelLockedText = Label("Locked", block.closedPanel.transform);
		return block.gameObject;
	}

	static GameObject LevelLogoPrefab()
	{
		GameObject cell = Obj("Logo Cell");
		cell.AddComponent<SceneTransition>();
		LevelLogo levelLogo = cell.AddComponent<LevelLogo>();
		// Each cell holds a Logo button that calls OnLevelLogoClick, a Stars raw image and a
		// Solved check image.
		levelLogo.logoObject = Tap("Logo", cell.transform, levelLogo.OnLevelLogoClick).gameObject;
		levelLogo.starObject = Add<RawImage>("Stars", cell.transform).gameObject;
		levelLogo.checkObject = Art("Solved", cell.transform, "UI/check").gameObject;
		return cell;
	}

	static T Popup<T>(string name, string tag) where T : MonoBehaviour
	{
		// Popups are root objects, tagged with their own names by the prefab factories.
		// PopupHelper is attached before the popup's own component.
		GameObject popup = Obj(name);
		popup.tag = tag;
		popup.AddComponent<PopupHelper>();
		return popup.AddComponent<T>();
	}

	static GameObject ButtonPopupPrefab()
	{
		ButtonPopup popup = Popup<ButtonPopup>("Button Popup", "Button Popup");
		popup.description = Label("Description", popup);
		// Only the button popup has a Cost label; the check-hint popup has just Description,
		// Cancel and OK.
		popup.hintCost = Label("Cost", popup);
		popup.cancelButtonText = TapWithLabel("Cancel", popup, popup.CancelButtonClick);
		popup.okButtonText = TapWithLabel("OK", popup, popup.OKButtonClick);
		return popup.gameObject;
	}

	static GameObject CheckHintPopupPrefab()
	{
		CheckHintPopup popup = Popup<CheckHintPopup>("Check Hint Popup", "Check Hint Popup");
		popup.description = Label("Description", popup);
		popup.cancelButtonText = TapWithLabel("Cancel", popup, popup.CancelButtonClick);
		popup.okButtonText = TapWithLabel("OK", popup, popup.OKButtonClick);
		return popup.gameObject;
	}

	static GameObject InfoPopupPrefab()
	{
		InfoPopup popup = Popup<InfoPopup>("Info Popup", "Info Popup");
		popup.info = Label("Clue", popup);
		popup.closeButtonText = TapWithLabel("Close", popup, popup.CloseButtonClick);
		return popup.gameObject;
	}

	static GameObject MessageBoxPrefab(string name)
	{
		MessageBox box = Add<MessageBox>(name);
		// Messages wait 1.5 seconds, and the Animator is told to play Open as soon as the box is
		// built.
		box.messageDelay = 1.5f;
		box.messageText = Label("Message", box);
		box.gameObject.AddComponent<Animator>().Play("Open");
		return box.gameObject;
	}

	static GameObject MessageButtonPrefab()
	{
		MessageButton message = Add<MessageButton>("Message Button");
		// Tagged "Message Button" so other code can find it by tag.
		message.tag = "Message Button";
		message.messageText = Label("Message", message);
		return message.gameObject;
	}

	#endregion
}
