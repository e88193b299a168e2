/*
 * Popup that shows caller-supplied text with a localized close button; the close button plays the
 * click sound and closes it through PopupHelper.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : MonoBehaviour
{
    public Text info;
    public Text closeButtonText;

    public void Open (string infoText)
    {
        info.text = infoText;
        closeButtonText.text = Language.instance.TextClose;

        gameObject.GetComponent<PopupHelper>().AddBackground();
    }

    public void CloseButtonClick ()
    {
        SoundManager.instance.ButtonClickAudio();
        gameObject.GetComponent<PopupHelper>().Close();
    }
}
