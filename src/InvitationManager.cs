using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Keeps the last invitation Play Games delivered until the multiplayer scene accepts, declines or
/// clears it.
/// </summary>
public class InvitationManager
{
	private static InvitationManager sInstance = new InvitationManager();

	public static InvitationManager Instance
	{
		get { return sInstance; }
	}

	private Invitation mInvitation = null;
	private bool mShouldAutoAccept = false;

	public Invitation Invitation
	{
		get { return mInvitation; }
	}

	public bool ShouldAutoAccept
	{
		get { return mShouldAutoAccept; }
	}

	// Registered with PlayGamesPlatform by MultiplayerPlatform
	public void OnInvitationReceived(Invitation invitation, bool shouldAutoAccept)
	{
		mInvitation = invitation;
		mShouldAutoAccept = shouldAutoAccept;
	}

	public void Clear()
	{
		mInvitation = null;
		mShouldAutoAccept = false;
	}

	public void DeclineInvitation()
	{
		if (mInvitation != null)
		{
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation(mInvitation.InvitationId);
		}

		Clear();
	}
}
