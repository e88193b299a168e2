using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "choose a letter" prompt of the show-letter hint (prefab tagged "Message Button").
/// </summary>
public class MessageButton : MonoBehaviour
{
	public Text messageText;

	public void Open()
	{
		messageText.text = Language.instance.TextChooseLetter;
	}

	public void Close()
	{
		Destroy(gameObject);
	}
}
