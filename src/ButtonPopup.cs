/*
 * Drives the popup that confirms spending hints. Open fills the labels from Language, stores the
 * requested hint type, and tells the Logo object to close its message button. OKButtonClick later
 * branches on that stored type. The two clue actions and skip-riddle deduct their Configure cost
 * from GameData, refresh the top bar count and then act on the Logo. Bomb and show-letter only
 * close the popup and hand off to the Logo. Open must run before OKButtonClick, because myType is
 * set only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPopup : MonoBehaviour 
{
	public Text description;
	public Text hintCost;
	public Text cancelButtonText;
	public Text okButtonText;
	
	/// <summary>
	/// Written by Open and read by OKButtonClick; until Open runs it holds the enum's default
	/// value.
	/// </summary>
	private POPUP_TYPE myType;
	
	public void Open(string text, int cost, POPUP_TYPE popupType)
	{
		myType = popupType;
		description.text = text;
		
		// The cost text carries a % placeholder that is replaced by the number; with "Cost: %
		// hint" and cost 3 the label reads "Cost: 3 hint".
		string h = Language.instance.TextLogoCostHint.Replace("%", cost.ToString());
		hintCost.text = h;
		cancelButtonText.text = Language.instance.TextCancel;
		okButtonText.text = Language.instance.TextOK;
		
		this.gameObject.GetComponent<PopupHelper>().AddBackground();
        GameObject obj = GameObject.FindGameObjectWithTag("Logo"); // find the logo directly
        // Both Logo calls run as the popup opens, before the player picks OK or Cancel.
        obj.GetComponent<Logo>().CloseMessageButton(false);
        obj.GetComponent<Logo>().ResetHintShowLetterEnable();
    }
	
	public void CancelButtonClick()
	{
        SoundManager.instance.ButtonClickAudio();
		this.gameObject.GetComponent<PopupHelper>().Close();
	}
	
	public void OKButtonClick()
	{
        SoundManager.instance.ButtonClickAudio();
        // A POPUP_TYPE with no case here makes OK play only the click sound and leaves the popup
        // open.
        switch(myType)
		{
			case POPUP_TYPE.HINT_SHOW_CLUE_1:
				HintShowClue1Click();
				break;
			case POPUP_TYPE.HINT_SHOW_CLUE_2:
				HintShowClue2Click();
				break;
			case POPUP_TYPE.HINT_BOMB:
				HintBombClick();
				break;
			case POPUP_TYPE.HINT_SHOW_LETTER:
				HintShowLetterClick();
				break;
			case POPUP_TYPE.HINT_SKIP_RIDDLE:
				HintSkipRiddle();
				break;
		} // switch
	}
	
	private void HintShowClue1Click()
	{
		// set new total hint
		GameData.instance.SetHint(GameData.instance.GetHint() - Configure.instance.hintShowClue1Cost);
		// The new total is saved before the top bar is refreshed so the label reads it; 10 hints
		// minus a cost of 3 shows 7.
		TopBarIcon t = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
		
		if(t != null)
		{
			t.UpdateHintNumber(GameData.instance.GetHint());
		}

		// set logo hint status
        GameData.instance.SetLogoHintStatus(GameData.instance.GetCurrentLogoID(), Language.statusOpen, 1);
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
		// Index 1 in the status call above marks clue 1 as open; the button's sprite swap shows
		// this on screen.
		logo.GetComponent<Logo>().hintShowClue1Button.GetComponent<SpriteSwapper>().SwapSprite();
		
		// The popup closes first, then the Logo shows the clue text that LevelLoader read from the
		// logo file.
		this.gameObject.GetComponent<PopupHelper>().Close();
		logo.GetComponent<Logo>().ShowInfoPopupWithDelay(LevelLoader.instance.hintClue1);
	}
	
	/// <summary>
	/// Same flow as clue 1, with the clue 2 cost, status index 2, the clue 2 button and hintClue2.
	/// </summary>
	private void HintShowClue2Click()
	{
		// set new total hint
		GameData.instance.SetHint(GameData.instance.GetHint() - Configure.instance.hintShowClue2Cost);
		TopBarIcon t = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
		
		if(t != null)
		{
			t.UpdateHintNumber(GameData.instance.GetHint());
		}

		// set logo hint status
        GameData.instance.SetLogoHintStatus(GameData.instance.GetCurrentLogoID(), Language.statusOpen, 2);
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
		logo.GetComponent<Logo>().hintShowClue2Button.GetComponent<SpriteSwapper>().SwapSprite();
		
		this.gameObject.GetComponent<PopupHelper>().Close();
		logo.GetComponent<Logo>().ShowInfoPopupWithDelay(LevelLoader.instance.hintClue2);
	}

	private void HintBombClick()
	{
		// No hints are deducted in this method; after the popup closes, BombSuggestionLetter on
		// the Logo does the rest.
		this.gameObject.GetComponent<PopupHelper>().Close();
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
        logo.GetComponent<Logo> ().BombSuggestionLetter();
	}

	private void HintShowLetterClick()
	{
		this.gameObject.GetComponent<PopupHelper>().Close();
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
        logo.GetComponent<Logo> ().ShowMessageButtonWithDelay();
	}
	
	private void HintSkipRiddle()
	{	
		// set new total hint
		GameData.instance.SetHint(GameData.instance.GetHint() - Configure.instance.hintSkipRiddleCost);
		// Deducts the skip cost but sets no logo hint status; SkipRiddle on the Logo runs after
		// the popup closes.
		TopBarIcon t = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
		
		if(t != null)
		{
			t.UpdateHintNumber(GameData.instance.GetHint());
		}
		
		this.gameObject.GetComponent<PopupHelper>().Close();
        GameObject logo = GameObject.FindGameObjectWithTag("Logo");
        logo.GetComponent<Logo>().SkipRiddle();
	}
}
