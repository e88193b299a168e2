/*
 * Wraps Google Play Games setup, sign-in, invitation handling and sign-out in one object that
 * survives scene loads. The first instance to wake becomes Instance, and later copies destroy
 * their GameObject; Instance stays null until one has woken. MainSceneController calls
 * InitializeInstance and then Authenticate, which also routes incoming invitations to
 * InvitationManager.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MultiplayerPlatform : MonoBehaviour
{

    public MultiplayerPlatform()
    {
    }

    private static MultiplayerPlatform sInstance = null;

    public static MultiplayerPlatform Instance
    {
        get
        {
            return sInstance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // The first object keeps the static reference, and any later copy is destroyed so one
        // object serves every scene.
        if (sInstance == null)
        {
            sInstance = this;
        }
        else if (sInstance != null)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    public void InitializeInstance()
    {
        // Configuration runs only while no platform instance exists, so repeated menu visits do
        // not reconfigure it.
        if (PlayGamesPlatform.Instance == null)
        {
            PlayGamesClientConfiguration config = new
    PlayGamesClientConfiguration.Builder().Build();

            PlayGamesPlatform.InitializeInstance(config);

            // Enables debugging output
            PlayGamesPlatform.DebugLogEnabled = true;
        }
    }

    /**
	 * Authenticate 
	 */
    public void Authenticate(System.Action<bool> authCallback, bool silent)
    {
        PlayGamesPlatform.Instance.Authenticate(authCallback, silent);
        // Registration follows the sign-in request right away, not its callback, so it does not
        // wait for the result.
        RegisterInvitationDelegate();
    }

    public bool IsAuthenticated()
    {
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }

    public void RegisterInvitationDelegate()
    {
        PlayGamesPlatform.Instance.RegisterInvitationDelegate(
                               InvitationManager.Instance.OnInvitationReceived);
    }

    public void SignOut()
    {
        // Sign-out checks for a missing platform, while Authenticate and IsAuthenticated call it
        // directly.
        if (PlayGamesPlatform.Instance != null)
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        else
        {
            Debug.Log("Play Game Instance is null!");
        }
    }
}
