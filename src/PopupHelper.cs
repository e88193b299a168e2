using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on every popup: a dimmed full-screen background just behind it, closed together with it.
/// </summary>
public class PopupHelper : MonoBehaviour
{
	public Color backgroundColor = new Color(0f, 0f, 0f, 0.6f);

	private GameObject background;

	public void AddBackground()
	{
		if (background != null)
		{
			return;
		}

		background = new GameObject("Popup Background");
		Image image = background.AddComponent<Image>();
		image.color = backgroundColor;

		// Same parent as the popup, one sibling before it, so it is drawn just behind
		background.transform.SetParent(transform.parent, false);
		background.transform.SetSiblingIndex(transform.GetSiblingIndex());
		background.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
	}

	public void Close()
	{
		if (background != null)
		{
			Destroy(background);
		}
		Destroy(gameObject);
	}
}
