/*
 * Confirmation popup for checking a hint. Open fills its texts from the current language, adds a
 * background and updates the logo's message and hint state. Cancel only closes it, while OK closes
 * it and loads the Shop scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CheckHintPopup : MonoBehaviour
{
    public Text description;
    public Text cancelButtonText;
    public Text okButtonText;

    public void Open ()
    {
        description.text = Language.instance.TextCheckHintDescription;
        cancelButtonText.text = Language.instance.TextCancel;
        okButtonText.text = Language.instance.TextOK;

        gameObject.GetComponent<PopupHelper>().AddBackground();

        GameObject.FindGameObjectWithTag("Logo").GetComponent<Logo>().CloseMessageButton(false);
        GameObject.FindGameObjectWithTag("Logo").GetComponent<Logo>().ResetHintShowLetterEnable();
    }

    public void CancelButtonClick ()
    {
        SoundManager.instance.ButtonClickAudio();
        gameObject.GetComponent<PopupHelper>().Close();
    }

    public void OKButtonClick ()
    {
        SoundManager.instance.ButtonClickAudio();
        gameObject.GetComponent<PopupHelper>().Close();

        // The flag is set before LoadScene, so it is already true when the Shop scene loads.
        LevelLoader.instance.keepLogoStatus = true;
        SceneManager.LoadScene("Shop");
    }
}
