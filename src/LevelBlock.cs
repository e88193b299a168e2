/*
 * Fills one entry of the level list from its place among its siblings. It shows an open panel or a
 * locked panel, based on saved progress or the debug flag. It stores that panel's height in
 * blockHeight so the list can stack the entries. Pressing play saves the level in the shared
 * LevelLoader and starts a transition to the level scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelBlock : MonoBehaviour
{
	public int level;
	[Header("Open Level")]
	public GameObject openPanel;
	public Text openLevelText;
	public Text pointNumber;
	public Text logoNumber;
	public Slider slider;
	public Text sliderPercent;
	public Text pointsText;
	public Text logosText;
	public Text startButtonText;
	
	[Header("Closed Level")]
	public GameObject closedPanel;
	public Text closedLevelText;
	public Text closedLevelLockedText;
	
	[Header("Share")]
	public bool levelOpen;
	public float blockHeight;
	bool buttonClicked;

	public void Show()
	{
		// The sibling index is the level number, so Show must run after the block is parented; the
		// block at index 0 is hidden.
		level = transform.GetSiblingIndex();
		if (level == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		
		if (GameData.instance.LevelOpen(level) || Configure.instance.debugOn)
		{
			levelOpen = true;
			openPanel.SetActive(true);
			closedPanel.SetActive(false);

			openLevelText.text = Language.instance.TextLevel + " " + level.ToString();
			// The height of the first child, which Levels reads to place the next block below this
			// one.
			blockHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.height;

			pointNumber.text = GameData.instance.GetLevelLogoPoint(LevelLoader.instance.quizType, level).ToString();

			int openLogo = GameData.instance.GetLevelOpenLogo(LevelLoader.instance.quizType, level);
			int logoCount = Configure.instance.GetLevelLogoCount(LevelLoader.instance.quizType, level);
			logoNumber.text = openLogo + "/" + logoCount;
			// The ratio is rounded to two decimals: for 3 of 7 logos, 0.42857 becomes 42.857,
			// which rounds to 43, giving 0.43 and "43%".
			float sliderPercentForRate = Mathf.Round((float)openLogo / (float)logoCount * 100f)/100f;
			slider.value = sliderPercentForRate;
			sliderPercent.text = ((sliderPercentForRate * 100f)).ToString() + "%";
			
			pointsText.text = Language.instance.TextPoints;
			logosText.text = Language.instance.TextLogos;
			startButtonText.text = Language.instance.TextStart;
		}
		else
		{
			levelOpen = false;
			openPanel.SetActive(false);
			closedPanel.SetActive(true);

			closedLevelText.text = Language.instance.TextLevel + " " + level.ToString();
			blockHeight = transform.GetChild(1).GetComponent<RectTransform>().rect.height;

			// Logos still needed: the level's requirement minus the logos opened across the whole
			// quiz type, put in place of "%" in the locked text.
			int requireLogo = Configure.instance.GetLevelRequireLogoCount(level) - GameData.instance.GetQuizTypeOpenLogo(LevelLoader.instance.quizType);
			closedLevelLockedText.text = Language.instance.TextLevelLocked.Replace("%", requireLogo.ToString());
		}
	}

	public void PlayButtonClick()
	{
		// Ignores repeated clicks so only one transition starts.
		if (buttonClicked)
			return;
		buttonClicked = true;
		SoundManager.instance.ButtonClickAudio();
		LevelLoader.instance.level = level;
		gameObject.GetComponent<SceneTransition>().PerformTransition("Level");
	}
}
