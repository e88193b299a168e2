/*
 * Holds a match's in-memory letter placements and wipes the logo board between rounds. ResetLogoUI
 * returns every answer slot, suggestion tile and open-logo letter to an empty, visible state, then
 * empties the Logo component's lists so a new logo can rebuild them. During a match,
 * multiPlayerLetters takes the place of the saved letter string: SuggestionLetter sizes and fills
 * it, and LogoLetter clears its entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerLogo : MonoBehaviour
{

    /// <summary>
    /// Parent of the open-logo rows; the reset walks its children and their children, so letters
    /// must sit exactly two levels below it.
    /// </summary>
    public GameObject openLogoLetters;
    public List<string> multiPlayerLetters = new List<string>();

    public void ResetLogoUI()
    {
        // Left empty so SuggestionLetter rebuilds it at the new logo's length on the first
        // placement.
        multiPlayerLetters.Clear();

        foreach (var i in GetComponent<Logo>().logoLetterObjects)
        {
            i.SetActive(true);
            i.GetComponent<LogoLetter>().letter = string.Empty;
            i.GetComponent<LogoLetter>().userLetter = string.Empty;
            i.GetComponent<LogoLetter>().order = 0;
            var button = i.transform.GetChild(0).gameObject;
            button.GetComponent<Image>().overrideSprite = null;
            button.SetActive(true);

            // Full alpha undoes any fading of the slot background; suggestion tiles are not
            // recolored.
            var color = i.GetComponent<Image>().color;
            color.a = 1;
            i.GetComponent<Image>().color = color;
        }

        // Each list is cleared only after its loop has reset the objects, which stay in the scene
        // but are no longer tracked.
        GetComponent<Logo>().logoLetterObjects.Clear();

        foreach (var i in GetComponent<Logo>().suggestionLetterObjects)
        {
            i.SetActive(true);
            i.GetComponent<SuggestionLetter>().letter = string.Empty;
            i.GetComponent<SuggestionLetter>().order = 0;
            var button = i.transform.GetChild(0).gameObject;
            button.GetComponent<Image>().overrideSprite = null;
            button.SetActive(true);
        }

        GetComponent<Logo>().suggestionLetterObjects.Clear();

        GetComponent<Logo>().filledAllLetters = false;

        foreach (Transform childTransform in openLogoLetters.transform)
        {
            foreach (Transform grandChildTransform in childTransform.gameObject.transform)
            {
                GameObject letter = grandChildTransform.gameObject;
                letter.SetActive(true);
                letter.GetComponent<LogoLetter>().letter = string.Empty;
                letter.GetComponent<LogoLetter>().userLetter = string.Empty;
                letter.GetComponent<LogoLetter>().order = 0;
                var button = letter.transform.GetChild(0).gameObject;
                button.GetComponent<Image>().overrideSprite = null;
                button.SetActive(true);

                var color = letter.GetComponent<Image>().color;
                color.a = 1;
                letter.GetComponent<Image>().color = color;
            }
        }

        GetComponent<Logo>().openLogoLetterObjects.Clear();
    }
}
