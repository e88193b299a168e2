/*
 * Builds the level list: it clears the selection in LevelLoader, hides existing children, adds one
 * block per level, stacks the blocks and sizes the container to fit them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Levels : MonoBehaviour
{
	public float gap = 50f;
	void Start ()
	{
		LevelLoader.instance.level = 0;
		LevelLoader.instance.logo = 0;
		
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
		
		int levelCount = Configure.instance.GetLevelCount(LevelLoader.instance.quizType);
		for(int i = 0; i < levelCount; i++)
		{
			GameObject tempLogo = Instantiate(Resources.Load(ResourceObject.levelObject)) as GameObject;
			tempLogo.transform.SetParent(transform, false);
			tempLogo.GetComponent<LevelBlock>().Show();
		}

		foreach (Transform child in transform)
		{
			LevelBlock currentBlock = child.GetComponent<LevelBlock>();
			// Each block from level 2 on goes one gap below the previous sibling; for example,
			// previous y -100, height 300 and gap 50 give -450. This pass needs the heights set by
			// Show.
			if (currentBlock.level > 1)
			{
				LevelBlock prevBlock = child.parent.transform.GetChild(currentBlock.level - 1).GetComponent<LevelBlock>();
				Vector3 prevBlockPosition = prevBlock.GetComponent<RectTransform>().localPosition;
				float prevBlockPositionY = prevBlockPosition.y;
				float prevBlockHeight = prevBlock.blockHeight;
				child.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, prevBlockPositionY - prevBlockHeight - gap, 0);
			}
		}
		
		RectTransform lastBlock = transform.GetChild(transform.childCount - 1).GetComponent<RectTransform>();
		RectTransform levelsRT = GetComponent<RectTransform>();
		float googleBannerHeight = Configure.instance.enableGoogleBanner ? 120f : 0f;
		// The height reaches one gap past the last block's bottom, plus 120 for a banner: last y
		// -1500, height 300 and gap 50 give 1850, or 1970 with banners.
		levelsRT.sizeDelta = new Vector2(levelsRT.rect.width, -(lastBlock.localPosition.y - lastBlock.GetComponent<LevelBlock>().blockHeight - gap) + googleBannerHeight);
	}
}
