/*
 * Clears the old tiles and the logo selection, then fills the first child's grid with one tile per
 * logo, numbered from 1, and sizes this object to the grid's rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Logos : MonoBehaviour
{
	void Start ()
	{
		LevelLoader.instance.logo = 0;
		
		Transform logosTransform = transform.GetChild(0).transform;
		foreach (Transform child in logosTransform)
		{
			GameObject.Destroy(child.gameObject);
		}
		
		int count = Configure.instance.GetLevelLogoCount(QUIZ_TYPE.NONE, 0);
		for(int i = 0; i < count; i++)
		{
			GameObject tempLogo = Instantiate(Resources.Load(ResourceObject.levelLogoObject)) as GameObject;
			tempLogo.transform.SetParent(logosTransform, false);
			tempLogo.GetComponent<LevelLogo>().LevelLogoInfo(i + 1);
		}

		GridLayoutGroup grid = logosTransform.GetComponent<GridLayoutGroup>();
		float spaceHeight = grid.cellSize.y;
		float spacingHeight = grid.spacing.y;
		int columns = grid.constraintCount;
		// Rows round up, so 10 logos in 4 columns make 3 rows.
		int rows = Mathf.CeilToInt((float)count / (float)columns);

		float posY = logosTransform.GetComponent<RectTransform>().localPosition.y;
		float googleBannerHeight = Configure.instance.enableGoogleBanner ? 120f : 0f;
		// Rows times cell height plus spacing, minus the grid's local y, plus 120 when banners are
		// on: cell 200, spacing 20, 3 rows and y -50 give 830 with a banner.
		float defaultTopSpace = (spaceHeight + spacingHeight) * rows - posY + googleBannerHeight;
		Vector2 logosSize = new Vector2(GetComponent<RectTransform>().rect.width, defaultTopSpace);
		GetComponent<RectTransform>().sizeDelta = logosSize;
	}
}
