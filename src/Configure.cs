/*
 * Holds the game's tunable settings in one scene-persistent singleton reached through
 * Configure.instance, plus lookups that turn a quiz type and a 1-based level number into per-level
 * values. Hint costs, shop packs, multiplayer rewards, ad switches and store IDs are plain fields
 * filled in the Inspector and read directly by other scenes. When callers pass the default
 * arguments, the level lookups take the current quiz type and level from LevelLoader.instance, so
 * LevelLoader must exist before they run. Only LOGO_QUIZ has level data, and every other quiz type
 * yields 0.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LogoQuizLevels
{
	public List<int> logoIndexes = new List<int> ();
}

public class Configure : MonoBehaviour {

	public const int multiplayerLogoPerGame = 5;

	[Header("Hint Cost")]
	public int hintShowClue1Cost;
	public int hintShowClue2Cost;
	public int hintBombCost;
	public int hintShowLetterCost;
	public int hintSkipRiddleCost;

	[Header("Settings")]
	public int hintBombRemoveLetter;
	public int defaultHintNumber;
	public Font loadingTextFont;

	[Header("Bonus")]
	public int bonusHintEveryLogo;
	public int bonusHintNumberAdd;

	[Header("Shop")]
	public float hintPack1Cost;
	public int hintPack1Hint;
	
	public float hintPack2Cost;
	public int hintPack2Hint;
	
	public float hintPack3Cost;
	public int hintPack3Hint;
	
	public float hintPack4Cost;
	public int hintPack4Hint;

	public int watchVideoHint;

	[Header("Level Color")]
	public Color lockedLogoLetterColor	= new Color (200.0f / 255.0f, 200.0f / 255.0f, 200.0f / 255.0f);


	public Color lockedSuggestionLetterColor = new Color (255.0f, 255.0f, 255.0f, 0.0f);

	public Color loadingTextColor		= new Color (102.0f / 255.0f, 153.0f / 255.0f, 51.0f / 255.0f);

	[Header("Logo Quiz/Level Settings")]
	public List<int> logoQuizLevelLogo					= new List<int>();
	public List<int> logoQuizLevelRequireLogoCount		= new List<int>();

	[Header("Multiplayer")]		
	public float timePerLogo;
	public int winHintBonus;
	public int winHintPerDifferentLogo;
	public int drawHintBonus;
	public int loseHintBonus;

	[Header("Enable Fake Multiplayer")]		
	public bool fakeMultiplayer;
	public bool fakeShowCountdown;
	public int fakeOpponentMaxScore;
	public int faceWaitOpponentTime;

	[Header("Ads")]		
	public bool enableGoogleBanner;
	public bool enableGoogleInterstitial;

	[Header("Show Ads")]
	public bool showBannerOnMainScene;
	public bool showBannerOnShopScene;
	public bool showBannerOnOptionScene;
	public bool showBannerOnMultiplayerScene;
	public bool showBannerOnLevelsScene;
	public bool showBannerOnLevelScene;
	public bool showBannerOnLogoScene;
	public int showInterstitialEveryLogo;

	[Header("Rate")]
	public string googleStoreAppID;
	public string iOSStoreAppID;

	[Header("Debug")]	
	public bool debugOn;

	/// <summary>
	/// The first Awake sets this. Later copies destroy their game object and leave it pointing at
	/// the first.
	/// </summary>
	public static Configure instance = null;

	/// <summary>
	/// Unity runs Awake before Start, so Start methods of other objects in the same scene can
	/// already read instance.
	/// </summary>
	void Awake ()
	{
		//Check if instance already exists
		if (instance == null)
			
			//if not, set instance to this
			instance = this;
		
		//If instance already exists:
		else if (instance != null)
			
			//Then destroy this. This enforces our singleton pattern.
			Destroy(gameObject);    
		
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// For the logo quiz the level count comes from logoQuizLevelLogo.Count, and any other type
	/// gives 0.
	/// </summary>
	public int GetLevelCount(QUIZ_TYPE quizType)
	{
		switch (quizType)
		{
		case QUIZ_TYPE.NONE:
			{
				return 0;
			}
			
		case QUIZ_TYPE.LOGO_QUIZ:
			{
				return logoQuizLevelLogo.Count;
			}
			
		case QUIZ_TYPE.SLOGAN_QUIZ:
			{
				return 0;
			}
			
		case QUIZ_TYPE.MINIMALIST_QUIZ:
			{
				return 0;
			}
			
		case QUIZ_TYPE.EXPERT_QUIZ:
			{
				return 0;
			}
			
		default:
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Passing NONE or 0 means the current value from LevelLoader, so level 0 can't be asked for
	/// directly. Levels are 1-based: for the logo quiz, level 3 reads logoQuizLevelLogo[2], and a
	/// level above the list Count throws ArgumentOutOfRangeException.
	/// </summary>
	public int GetLevelLogoCount(QUIZ_TYPE quizType = QUIZ_TYPE.NONE, int level = 0)
	{
		if (quizType == QUIZ_TYPE.NONE)
		{
			quizType = LevelLoader.instance.quizType;
		}
		
		if (level == 0)
		{
			level = LevelLoader.instance.level;
		}

		switch (quizType)
		{
		case QUIZ_TYPE.NONE:
			{
				return 0;
			}
			
		case QUIZ_TYPE.LOGO_QUIZ:
			{
				return logoQuizLevelLogo[level-1];
			}
			
		case QUIZ_TYPE.SLOGAN_QUIZ:
			{
				return 0;
			}
			
		case QUIZ_TYPE.MINIMALIST_QUIZ:
			{
				return 0;
			}
			
		case QUIZ_TYPE.EXPERT_QUIZ:
			{
				return 0;
			}
			
		default:
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Unlike the neighbouring lookups, this always takes the quiz type from LevelLoader and only
	/// the level from the caller. Level 0 returns 0 without reading the list. For the logo quiz,
	/// level 4 returns logoQuizLevelRequireLogoCount[3], and other types leave num at 0.
	/// </summary>
	public int GetLevelRequireLogoCount(int level)
	{
		QUIZ_TYPE quizType	= LevelLoader.instance.quizType;
		
		// 选择的关数为0
		if (quizType == QUIZ_TYPE.NONE || level == 0)
		{
			return 0;
		}
		
		// 初始为0
		int num = 0;

		switch (quizType)
		{
		case QUIZ_TYPE.LOGO_QUIZ:
			{
				num = Configure.instance.logoQuizLevelRequireLogoCount[level-1];
				break;
			}
			
		case QUIZ_TYPE.SLOGAN_QUIZ:
			{
				break;
			}
			
		case QUIZ_TYPE.MINIMALIST_QUIZ:
			{
				break;
			}
			
		case QUIZ_TYPE.EXPERT_QUIZ:
			{
				break;
			}
		}
		
		return num;
	}

	/// <summary>
	/// Resolves the defaults like GetLevelLogoCount, but every branch returns Color.black, so the
	/// result doesn't depend on quiz type or level.
	/// </summary>
	public Color GetLevelColor(QUIZ_TYPE quizType = QUIZ_TYPE.NONE, int level = 0)
	{
		if (quizType == QUIZ_TYPE.NONE)
		{
			quizType = LevelLoader.instance.quizType;
		}
		
		if (level == 0)
		{
			level = LevelLoader.instance.level;
		}
		
		switch (quizType)
		{
		case QUIZ_TYPE.NONE:
			{
				return Color.black;
			}
			
		case QUIZ_TYPE.LOGO_QUIZ:
			{
				return Color.black;
			}
			
		case QUIZ_TYPE.SLOGAN_QUIZ:
			{
				return Color.black;
			}
			
		case QUIZ_TYPE.MINIMALIST_QUIZ:
			{
				return Color.black;
			}
			
		case QUIZ_TYPE.EXPERT_QUIZ:
			{
				return Color.black;
			}
			
		default:
			{
				return Color.black;
			}
		}
	}

	/// <summary>
	/// Always returns true, so banner checks in callers such as OptionsSceneController depend only
	/// on their own flags.
	/// </summary>
	public bool IsShowBanner()
	{
		return true;
	}
}
