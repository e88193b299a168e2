/*
 * Sets up one logo tile. It loads the logo's data into the shared LevelLoader and picks a
 * completed or plain star texture from the saved stars. Clicking works only when an image name was
 * loaded; a click records the logo order and moves to the logo scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelLogo : MonoBehaviour
{
	public int order;
	public GameObject checkObject;
	public GameObject logoObject;
	public GameObject starObject;
	bool clickable;
	bool buttonClicked;
	public void LevelLogoInfo(int logoOrder)
	{
		order = logoOrder;
		// Called before the logoImage check below, which reads LevelLoader state for this order.
		LevelLoader.instance.LoadLogoInfo(order);
		if (GameData.instance.LogoOpen(order))
		{
			int star = GameData.instance.GetLogoStar(GameData.instance.GetLogoIDByLogo(order));
			starObject.GetComponent<RawImage>().texture = (Texture)Resources.Load<Texture2D>(ResourceObject.logoStarComplete + star.ToString());
		}
		else
		{
			checkObject.SetActive(false);
			int star = GameData.instance.GetLogoStar(GameData.instance.GetLogoIDByLogo(order));
			starObject.GetComponent<RawImage>().texture = (Texture)Resources.Load<Texture2D>(ResourceObject.logoStar + star.ToString());
		}
		// Tiles with no image name stay unclickable.
		if (LevelLoader.instance.logoImage != string.Empty)
		{
			clickable = true;
			logoObject.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(LevelLoader.instance.GetLogoTexturePath() + "/" + LevelLoader.instance.logoImage);;
		}
	}

	public void OnLevelLogoClick()
	{
		if (clickable)
		{
			if (buttonClicked)
				return;
			buttonClicked = true;
			
			LevelLoader.instance.logo = order;
			SoundManager.instance.ButtonClickAudio();
			gameObject.GetComponent<SceneTransition>().PerformTransition("Logo");
		}
	}
}
