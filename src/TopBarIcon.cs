/*
 * Shows the hint and logo counts in the top bar, and swaps between a hint icon button and a logo
 * icon button. The choice is saved in PlayerPrefs under Language.stringTopBarIconHint. ButtonPopup
 * and ShopSceneController call UpdateHintNumber after they change the hint total in GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarIcon : MonoBehaviour 
{
	public GameObject iconHintButton;
	public GameObject iconLogoButton;
	public Text hintText;
	public Text hintNumber;
	public Text logoText;
	public Text logoNumber;
	
	void Start()
	{
		hintText.text = Language.instance.TextHints;
		hintNumber.text = GameData.instance.GetHint().ToString();
		logoText.text = Language.instance.TextLogos;
		logoNumber.text = GameData.instance.GetTotalOpenLogo().ToString();
		
		// A stored 1 shows the hint button; a 0, or no stored key, since GetInt then returns 0,
		// shows the logo button.
		if(PlayerPrefs.GetInt(Language.stringTopBarIconHint) == 1)
		{
			iconHintButton.SetActive(true);
			iconLogoButton.SetActive(false);
		}
		else
		{
			iconHintButton.SetActive(false);
			iconLogoButton.SetActive(true);
		}
	}
	
	/// <summary>
	/// Each click hides the clicked button, shows the other and saves the matching value, so the
	/// next Start restores the same view.
	/// </summary>
	public void OnIconHintButtonClick()
	{
        SoundManager.instance.ButtonClickAudio();
		iconHintButton.SetActive(false);
		iconLogoButton.SetActive(true);
		PlayerPrefs.SetInt(Language.stringTopBarIconHint, 0);
	}
	
	public void OnIconLogoButtonClick()
	{
        SoundManager.instance.ButtonClickAudio();
		iconHintButton.SetActive(true);
		iconLogoButton.SetActive(false);
		PlayerPrefs.SetInt(Language.stringTopBarIconHint, 1);	
	}
	
	public void UpdateHintNumber(int number)
	{
		hintNumber.text = number.ToString();
	}
	
	public void UpdateLogoNumber(int number)
	{
		logoNumber.text = number.ToString();
	}
}
