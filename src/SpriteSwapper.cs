using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Swaps the object's Image sprite with the one it holds (a bought clue button looks opened).
/// </summary>
public class SpriteSwapper : MonoBehaviour
{
	public Sprite alternateSprite;

	public void SwapSprite()
	{
		Image image = GetComponent<Image>();
		Sprite current = image.sprite;
		image.sprite = alternateSprite;
		alternateSprite = current;
	}
}
