/*
 * Places a suggestion tile's letter into the first open answer slot when tapped. It skips symbol
 * slots, hides the tile, shows its sprite in the slot and records the tile's 1-based order at that
 * letter position. In single play that order goes into the saved string, and during a match it
 * goes into MultiplayerLogo's list. LogoLetter later reads it to bring the tile back, and the
 * answer is rechecked after every tap.
 */
using UnityEngine;

public class SuggestionLetter : MonoBehaviour
{
    /// <summary>
    /// order is this tile's 0-based position; stored values add 1, keeping them apart from the "0"
    /// LogoLetter writes for an empty position.
    /// </summary>
    public string letter;
    public int order;

    public void SuggestionLetterButtonClick()
    {

        GameObject logoObj = GameObject.FindGameObjectWithTag("Logo");
        // Once every slot is filled, taps do nothing until LogoLetter clears one.
        if (logoObj.GetComponent<Logo>().filledAllLetters) return;
        SoundManager.instance.ButtonClickAudio();


        logoObj.GetComponent<Logo>().CloseMessageButton(false);
        logoObj.GetComponent<Logo>().ResetHintShowLetterEnable();

        var lOjects = logoObj.GetComponent<Logo>().logoLetterObjects;

        int index = 0;
        // index counts the filled letter slots passed so far, so at the first open slot it equals
        // that slot's letter position; e.g. filled A, then _space, then an open slot give index 1.
        for (int j = 0; j < lOjects.Count; j++)
        {
            GameObject obj = lOjects[j];
            var currLetter = obj.GetComponent<LogoLetter>().letter;
            if (string.IsNullOrEmpty(currLetter)) continue;
            if (currLetter.Equals("_space") || currLetter.Equals("_enter") || currLetter.Equals("_dash") || currLetter.Equals("_and") || currLetter.Equals("_quote") || currLetter.Equals("_exclamation") || currLetter.Equals("_plus") || currLetter.Equals("_slash"))
            {
                continue;
            }

            // Find empty string between user letters, start from beginning
            string userLetter = obj.GetComponent<LogoLetter>().userLetter;
            if (!string.IsNullOrEmpty(userLetter))
            {
                index++;
                continue;
            }

            obj.GetComponent<LogoLetter>().userLetter = letter;

            var changeObj = obj.transform.GetChild(0).gameObject;

            // turn off suggestion letter gameObject
            transform.GetChild(0).gameObject.SetActive(false);


            changeObj.GetComponent<UnityEngine.UI.Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);

            var logoLetters = GameData.instance.GetListLogoLetters(null);
            // Tile order 0 is stored as "1".
            logoLetters[index] = (order + 1).ToString();

            if (!LevelLoader.instance.multiplayerMode)
            {
                GameData.instance.SetLogoLetters(GameData.instance.GetCurrentLogoID(), string.Join("|", logoLetters.ToArray()));
            }
            else
            {
                var multiPlayerLogo = logoObj.GetComponent<MultiplayerLogo>();
                var multiPlayerLetters = multiPlayerLogo.multiPlayerLetters;
                // The match list is created on first use with one empty entry per saved position,
                // so it accepts the same index as the saved list.
                if (multiPlayerLetters.Count == 0)
                {
                    for (int i = 0; i < logoLetters.Count; i++)
                    {
                        logoObj.GetComponent<MultiplayerLogo>().multiPlayerLetters.Add(string.Empty);
                    }
                }
                logoObj.GetComponent<MultiplayerLogo>().multiPlayerLetters[index] = (order + 1).ToString();
            }
            break;
        }

        // Runs even when no open slot was found.
        logoObj.GetComponent<Logo>().CheckCorrectAnswer(false);
    }
}
