/*
 * Handles a tap on one answer slot of a logo puzzle, in one of two modes. When the show-letter
 * hint is armed, it looks for an unused suggestion tile holding this slot's correct letter. If it
 * finds one, it reveals and locks the slot, records it in the saved letter list, charges the hint
 * cost and rechecks the answer. Otherwise, tapping a slot the player filled and did not lock
 * empties it and brings back the suggestion tile it came from. Both modes work on the Logo
 * component's slot and suggestion lists and on a "|"-joined letter list that holds a 1-based
 * suggestion order per letter position, with clearing writing "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoLetter : MonoBehaviour
{
    /// <summary>
    /// letter is this slot's correct answer; userLetter is what the player placed and is empty
    /// while the slot is open.
    /// </summary>
    public string letter;
    public string userLetter;
    /// <summary>
    /// Armed elsewhere as a one-shot hint and cleared on the first tap that reaches this slot.
    /// </summary>
    public bool hintShowLetterEnable;
    /// <summary>
    /// Used as this slot's index into the saved letter list when a hint locks it.
    /// </summary>
    public int order;
    /// <summary>
    /// Locked slots were revealed by a hint, and the clearing branch below leaves them alone.
    /// </summary>
    public bool locked;

    public void LogoLetterButtonClick()
    {
        // Check hint enable
        if (hintShowLetterEnable)
        {
            SoundManager.instance.ButtonClickAudio();

            // Reset its state
            hintShowLetterEnable = false;

            GameObject logoObj = GameObject.FindGameObjectWithTag("Logo");
            GameObject logoButtonImage = transform.GetChild(0).gameObject;

            // Check suggestion table
            for (int idx = 0; idx < logoObj.GetComponent<Logo>().suggestionLetterObjects.Count; idx++)
            {
                SuggestionLetter suggLetter = logoObj.GetComponent<Logo>().suggestionLetterObjects[idx].GetComponent<SuggestionLetter>();
                // A suggestion qualifies only if it holds the same letter and its button child is
                // still visible, meaning it is not already placed in another slot.
                if (suggLetter.letter.Equals(letter) && (suggLetter.transform.GetChild(0).gameObject).activeSelf)
                {
                    logoButtonImage.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>("Letters/" + letter);
                    logoObj.GetComponent<Logo>().CloseMessageButton(false);

                    // Disable button image
                    suggLetter.transform.GetChild(0).gameObject.SetActive(false);
                    suggLetter.GetComponent<Image>().color = Configure.instance.lockedSuggestionLetterColor;

                    logoObj.GetComponent<Logo>().ResetHintShowLetterEnable();
                    var logoLetters = GameData.instance.GetListLogoLetters(null);
                    // The "x" suffix marks the position as hint-revealed; e.g. suggestion order 2
                    // is saved as "3x".
                    logoLetters[order] = (suggLetter.order + 1).ToString() + "x";

                    GameData.instance.SetLogoLetters(GameData.instance.GetCurrentLogoID(), string.Join("|", logoLetters.ToArray()));

                    this.userLetter = letter;
                    this.locked = true;

                    gameObject.GetComponent<Image>().color = Configure.instance.lockedLogoLetterColor;
                    // decrease hint                           
                    GameData.instance.SetHint(GameData.instance.GetHint() - Configure.instance.hintShowLetterCost);
                    // The hint balance has already dropped by the configured cost; the top bar
                    // shows the new count when it is found.
                    TopBarIcon topBarIcon = GameObject.FindGameObjectWithTag("Top Bar Icon").GetComponent<TopBarIcon>();
                    if (topBarIcon != null)
                    {
                        topBarIcon.UpdateHintNumber(GameData.instance.GetHint());
                    }
                    logoObj.GetComponent<Logo>().CheckCorrectAnswer(false);

                    return;
                }
            }
            // With no visible matching suggestion no hint is spent, a message shows for 2 seconds,
            // and control continues into the clearing branch below.
            logoObj.GetComponent<Logo>().CloseMessageButton(true);
            logoObj.GetComponent<Logo>().ResetHintShowLetterEnable();

            logoObj.GetComponent<Logo>().ShowMessageBox(Language.instance.TextNoMatchingLetters, 2f);

            logoButtonImage.GetComponent<Image>().overrideSprite = null;
        }

        // If we clicked on already populated letter on the logo letters tables
        if (!string.IsNullOrEmpty(userLetter) && !locked)
        {
            SoundManager.instance.ButtonClickAudio();
            this.transform.GetChild(0).gameObject.GetComponent<Image>().overrideSprite = null;
            GameObject logoObj = GameObject.FindGameObjectWithTag("Logo");
            logoObj.GetComponent<Logo>().filledAllLetters = false;
            logoObj.GetComponent<Logo>().CloseMessageButton(false);
            logoObj.GetComponent<Logo>().ResetHintShowLetterEnable();

            var logoLogoObjects = logoObj.GetComponent<Logo>().logoLetterObjects;
            var suggestionLogoObjects = logoObj.GetComponent<Logo>().suggestionLetterObjects;

            int index = 0;
            // Counts the active letter slots before this one, skipping empty and symbol slots such
            // as "_space", so index is this slot's position in the letter list. Example: slots A,
            // _space, B, then this slot give index 2.
            foreach (GameObject obj in logoLogoObjects)
            {
                if (obj.activeSelf == false) continue;
                string currLetter = obj.GetComponent<LogoLetter>().letter;
                if (string.IsNullOrEmpty(currLetter)) continue;
                if (currLetter.Equals("_space") || currLetter.Equals("_enter") || currLetter.Equals("_dash") || currLetter.Equals("_and") || currLetter.Equals("_quote") || currLetter.Equals("_exclamation") || currLetter.Equals("_plus") || currLetter.Equals("_slash"))
                {
                    continue;
                }

                if (!ReferenceEquals(obj, gameObject))
                {
                    index++;
                }
                else
                    break;
            }
            var logoLetters = GameData.instance.GetListLogoLetters(null);
            // The saved value is the 1-based suggestion order, read in single play only: there a
            // hint-revealed "5x" slot is locked and never reaches this branch, but a match may
            // play a logo whose single-play save holds one.
            int order = LevelLoader.instance.multiplayerMode ? 0 : int.Parse(logoLetters[index]);
            // Clearing writes "0" in both modes, but only single play persists the list.
            logoLetters[index] = "0";

            // Save game data
            string logoLettersString = string.Join("|", logoLetters.ToArray());

            // If it is not multiplayer
            if (!LevelLoader.instance.multiplayerMode)
            {
                GameData.instance.SetLogoLetters(GameData.instance.GetCurrentLogoID(), logoLettersString);
            }
            else
            {
                // Get multiplayer letters
                var multiPlayerLetters = logoObj.GetComponent<MultiplayerLogo>().multiPlayerLetters;
                // In a match the suggestion order comes from the in-memory MultiplayerLogo list
                // instead, and that entry is emptied.
                order = int.Parse(multiPlayerLetters[index]);
                multiPlayerLetters[index] = string.Empty;
            }

            index = 0;
            // Re-shows the tile whose 1-based position among active tiles equals order; e.g. order
            // 3 re-enables the third active tile, and order 0 matches none.
            for (int j = 0; j < suggestionLogoObjects.Count; j++)
            {
                if (suggestionLogoObjects[j].activeSelf == false) continue;
                index++;
                if (index == order)
                {
                    suggestionLogoObjects[j].transform.GetChild(0).gameObject.SetActive(true);
                }
            }

            // An empty userLetter lets SuggestionLetter fill this slot again.
            userLetter = string.Empty;
        }
    }
}
