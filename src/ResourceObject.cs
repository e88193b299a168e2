/// <summary>
/// Resources paths the scripts load: prefabs, texture prefixes and sprites.
/// </summary>
public static class ResourceObject
{
	// Prefabs
	public static string levelObject				= "Prefabs/LevelBlock";
	public static string levelLogoObject			= "Prefabs/LevelLogo";
	public static string buttonPopupObject			= "Prefabs/ButtonPopup";
	public static string checkHintPopup				= "Prefabs/CheckHintPopup";
	public static string infoPopupObject			= "Prefabs/InfoPopup";
	public static string messageBoxObject			= "Prefabs/MessageBox";
	public static string purchaseMessageBoxObject	= "Prefabs/PurchaseMessageBox";
	public static string messageButtonObject		= "Prefabs/MessageButton";

	// Texture prefixes, the star count is appended ("Textures/star3")
	public static string logoStar					= "Textures/star";
	public static string logoStarComplete			= "Textures/star_complete";

	// Sprites
	public static string selectedLetterButton		= "Letters/selected";
}
