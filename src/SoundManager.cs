using UnityEngine;

/// <summary>
/// Single sound player kept across scene loads; other scripts reach it through the static instance.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    public AudioSource efxSource;
    
    [Header("UI")]
    public AudioClip buttonClick;

    [Header ("Game")]
    public AudioClip wrongAnswer;
    public AudioClip correctAnswer;
    public AudioClip hintBomb;

    [Header ("Multiplayer")]
    public AudioClip finishGame;

    void Awake ()
    {
        //check if there's an instance of SoundManager already
        if (instance == null) 
        {
            instance = this; //if not, it becomes that instance.
        } 
        else if(instance != null)
        {
            // The duplicate is destroyed, yet DontDestroyOnLoad still runs below on the same
            // object before the destroy takes effect.
            Destroy(gameObject); //destroy if there's already another instance
        }

        //Set this object to persist as we change scenes, or else the init data will be lost on scene load.
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySingleSound (AudioClip clip )
    {
        // Sound plays only when the stored flag is exactly 1; a missing key reads as 0, so sound
        // stays off until it is set.
        if (PlayerPrefs.GetInt (Language.stringSoundOn) == 1)
        {
            // PlayOneShot lets overlapping effects share one AudioSource without cutting each
            // other off.
            efxSource.PlayOneShot (clip);
        }
    }

    //UI
    public void ButtonClickAudio()
    {
        PlaySingleSound(buttonClick);
    }

    //GAME
    public void WrongAnswerAudio()
    {
        PlaySingleSound(wrongAnswer);
    }

    public void CorrectAnswerAudio()
    {
        PlaySingleSound(correctAnswer);
    }

    public void HintBombAudio()
    {
        PlaySingleSound(hintBomb);
    }

    //MULTIPLAYER
    public void FinishGameAudio()
    {
        PlaySingleSound(finishGame);
    }

    //VIBRATE
    public void Vibrate()
    {
        // Same rule as sound: vibration happens only when the stored flag equals 1.
        if (PlayerPrefs.GetInt (Language.stringVibrateOn) == 1)
        {
            Handheld.Vibrate();
        }
    }
}
