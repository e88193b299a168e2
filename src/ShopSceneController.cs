/*
 * Runs the shop screen. Start fills the labels from Language and the pack sizes and prices from
 * Configure, then shows or hides the banner. The pack and video buttons start a purchase or a
 * rewarded video after a half-second delay that lets the click sound play. OnPurchaseSuccess and
 * OnVideoWatched add hints to GameData and refresh the top bar. The buttonClicked flag blocks
 * repeated taps: the pack and video buttons clear it after one second, while Back leaves it set
 * because a new scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class ShopSceneController : MonoBehaviour 
{
	public Text titleText;
	public Text hintsPackText;
	public Text freeHintsText;
	public Text hintPack1Text;
	public Text hintPack2Text;
	public Text hintPack3Text;
	public Text hintPack4Text;
	public Text hintPack1Cost;
	public Text hintPack2Cost;
	public Text hintPack3Cost;
	public Text hintPack4Cost;
	public Text watchVideoText;
	
	private bool buttonClicked;
	
	void Start()
	{
		titleText.text = Language.instance.TextShop;
		hintsPackText.text = Language.instance.TextHintsPack;
		freeHintsText.text = Language.instance.TextFreeHints;
		// With watchVideoHint 5 this shows the video text, a line break, then "+5 Hints".
		watchVideoText.text = Language.instance.TextWatchVideo + "\n+" + Configure.instance.watchVideoHint.ToString() + " " + Language.instance.TextHints;
		hintPack1Text.text = "+ " + Configure.instance.hintPack1Hint.ToString() + " " + Language.instance.TextHints;
		hintPack2Text.text = "+ " + Configure.instance.hintPack2Hint.ToString() + " " + Language.instance.TextHints;
		hintPack3Text.text = "+ " + Configure.instance.hintPack3Hint.ToString() + " " + Language.instance.TextHints;
		hintPack4Text.text = "+ " + Configure.instance.hintPack4Hint.ToString() + " " + Language.instance.TextHints;
		hintPack1Cost.text = Language.instance.TextDollarSign + Configure.instance.hintPack1Cost.ToString();
		hintPack2Cost.text = Language.instance.TextDollarSign + Configure.instance.hintPack2Cost.ToString();
		hintPack3Cost.text = Language.instance.TextDollarSign + Configure.instance.hintPack3Cost.ToString();
		hintPack4Cost.text = Language.instance.TextDollarSign + Configure.instance.hintPack4Cost.ToString();

		// A banner call is made only when banners are enabled and IsShowBanner is true;
		// showBannerOnShopScene then picks show or hide, and otherwise nothing is called.
		if(Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && Configure.instance.showBannerOnShopScene)
		{
			AdsManager.instance.GoogleShowBanner();
		}
		else if(Configure.instance.enableGoogleBanner && Configure.instance.IsShowBanner() && !Configure.instance.showBannerOnShopScene)
		{
			AdsManager.instance.GoogleHideBanner();
		}
	}
	
	public void BackButtonClick()
	{
		if(buttonClicked) return;
		buttonClicked = true;

        SoundManager.instance.ButtonClickAudio();

		// When keepLogoStatus is set, it is cleared and the Logo scene loads; otherwise Main
		// loads.
		if(LevelLoader.instance.keepLogoStatus)
		{
			LevelLoader.instance.keepLogoStatus = false;
			SceneManager.LoadScene("Logo");
		}
		else
		{
			SceneManager.LoadScene("Main");
		}
	}
	
	public void HintPackButtonClick(int pack)
	{
		if(buttonClicked) return;
		buttonClicked = true;
		
		// The reset fires after 1 s, half a second after the purchase starts, so further taps
		// during that second are ignored.
		StartCoroutine(ResetButtonClicked());
		
        SoundManager.instance.ButtonClickAudio();
		StartCoroutine(BuyHintPack(pack));
	}
	
	IEnumerator BuyHintPack(int pack)
	{
		yield return new WaitForSeconds(0.5f); // audio delay
		
		// The IAPManager is found by tag at purchase time, not cached when the scene starts.
		IAPManager iap = GameObject.FindGameObjectWithTag("IAPManager").GetComponent<IAPManager>();
		
		if(iap != null)
		{
			iap.BuyHintPack(pack);
		}
	}

	IEnumerator ResetButtonClicked()
	{
		yield return new WaitForSeconds(1f);
		buttonClicked = false;
	}
	
	public void WatchVideoButtonClick()
	{
		if(buttonClicked) return;
		buttonClicked = true;
		StartCoroutine(ResetButtonClicked());
		
		SoundManager.instance.ButtonClickAudio();
		StartCoroutine(ShowRewardedVideo());
	}
	
	IEnumerator ShowRewardedVideo()
	{
		yield return new WaitForSeconds(0.5f); // audio delay

		AdsManager.instance.WatchRewardedVideo();
	}

	public void OnPurchaseSuccess(int pack)
	{
		GameObject canvas = GameObject.Find("Canvas");
		
		GameObject obj = Instantiate(Resources.Load(ResourceObject.purchaseMessageBoxObject)) as GameObject;
		obj.transform.SetParent(canvas.transform, false);
		
		MessageBox msb = obj.GetComponent<MessageBox>();
		msb.Open(Language.instance.TextPurchaseSuccessful, 1.0f);
		
		// Packs 1 to 4 add Configure's pack sizes; any other number adds nothing, yet the success
		// message has already opened above.
		switch(pack)
		{
			case 1:
				GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.hintPack1Hint);
				break;
			case 2:
				GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.hintPack2Hint);
				break;
			case 3:
				GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.hintPack3Hint);
				break;
			case 4:
				GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.hintPack4Hint);
				break;
		}
		
		// The top bar is refreshed after the new total is saved, so it shows the updated count.
		TopBarIcon t = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
				
		if(t != null)
		{
			t.UpdateHintNumber(GameData.instance.GetHint());
		}
	}
	
	public void OnVideoWatched()
	{
		// Adds Configure.watchVideoHint, for example 5 hints on a balance of 2 gives 7, then
		// refreshes the top bar the same way as a purchase.
		GameData.instance.SetHint(GameData.instance.GetHint() + Configure.instance.watchVideoHint);
		
		TopBarIcon t = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
				
		if(t != null)
		{
			t.UpdateHintNumber(GameData.instance.GetHint());
		}
	}
}
