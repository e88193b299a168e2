/*
 * Receives Google Play Games real-time room callbacks and carries a two-player logo match over a
 * small byte protocol. Each static Create or Accept method replaces the shared instance with a
 * fresh listener and hands it to the room API, and CleanUp leaves the room and clears it again.
 * Messages are tagged by their first byte: 'S' carries quiz setup, 'U' an answer and 'F' the end
 * of the match. Incoming values land in fields that scene code polls through the read-only
 * properties and resets with the Clean methods, while mGameState moves from SettingUp to Playing
 * or SetupFailed, then to Finished or Aborted.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using System.Collections.Generic;

public class MultiplayerListener : RealTimeMultiplayerListener
{
	private const int QuickGameOpponents = 1;
	private const int GameVariant = 0;

	private const int MinOpponents = 1;
	private const int MaxOpponents = 1;

	public enum GameState { SettingUp, Playing, Finished, SetupFailed, Aborted }
	private GameState mGameState;

	private float mRoomSetupStartTime;
	/// <summary>
	/// 1-based position of the local player in the connected participant list, set in
	/// OnRoomConnected. It stays 0 until the player is found.
	/// </summary>
	private int mConnectOrder = 0;

	private string mMyParticipantId = string.Empty;

	private MultiplayerListener () 
	{
		mRoomSetupStartTime = Time.time;
	}

	private static MultiplayerListener sInstance = null;

	public static MultiplayerListener Instance
	{
		get { return sInstance; }
	}

	public GameState State
	{
		get { return mGameState; }
	}

	public float RoomSetupStartTime 
	{
		get { return mRoomSetupStartTime; }
	}

	public int ConnectOrder
	{
		get { return mConnectOrder; }
	}

	private int mDataVersion = 0;
	private int mQuizType = 0;
	private int mLevel = 0;
	private int mLogo = 0;

	/// <summary>
	/// -1 means no answer has arrived. A received answer is a byte from 0 to 255, so it can never
	/// equal this value.
	/// </summary>
	private int mOpponentAnswer = -1;

	/// <summary>
	/// These send buffers are reused for every message, and their lengths also set the minimum size
	/// accepted for each incoming message type.
	/// </summary>
	private byte[] mSetupPacket = new byte[5];
	private byte[] mAnswerPacket = new byte[2];
	private byte[] mFinalPacket = new byte[1];

	public int DataVersion
	{
		get { return mDataVersion; }
	}

	public int QuizType
	{
		get { return mQuizType; }
	}

	public int Level
	{
		get { return mLevel; }
	}

	public int Logo
	{
		get { return mLogo; }
	}

	public int OpponentAnswer
	{
		get {return mOpponentAnswer; }
	}

	public static void CreateQuickGame()
	{
		// Replaces any earlier listener without leaving its room. CleanUp is what leaves the room
		// and clears the instance.
		sInstance = new MultiplayerListener();

		PlayGamesPlatform.Instance.RealTime.CreateQuickGame (
			QuickGameOpponents,
			MaxOpponents,
			GameVariant,
			(RealTimeMultiplayerListener)sInstance);
	}

	public static void CreateWithInvitationScreen()
	{
		sInstance = new MultiplayerListener();

		PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen (
			MinOpponents,
			MaxOpponents,
			GameVariant,
			sInstance);
	}

	public static void AcceptFromInbox()
	{
		sInstance = new MultiplayerListener();

		PlayGamesPlatform.Instance.RealTime.AcceptFromInbox (
			sInstance);
	}

	public static void AcceptInvitation( string invitationId )
	{
		sInstance = new MultiplayerListener();

		PlayGamesPlatform.Instance.RealTime.AcceptInvitation (
			invitationId,
			sInstance);
	}

    // Called when room setup is complete and the game should begin!
    public void OnRoomConnected(bool success)
    {
    	Debug.Log("On Room Connected: " + success);

        if (success)
        {
			// Example: if the connected list holds the opponent first and this player second,
			// mConnectOrder becomes 2. Null entries are skipped but still count as positions.
			mMyParticipantId = GetSelf().ParticipantId;

			List<Participant> participants = GetParticipants();

			for (int i = 0; i < participants.Count; i++)
			{
				if (participants[i]!=null) 
				{
					if (participants[i].ParticipantId.Equals(mMyParticipantId))
					{
						mConnectOrder = i+1;
					}
				}
			}

			mGameState = GameState.Playing;
        } 
        else
        {
            mGameState = GameState.SetupFailed;
        }

		// In fake multiplayer, the scene's message panel opened in OnRoomSetupProgress is closed
		// here whether setup succeeded or not. This needs a scene object tagged "Multiplayer Scene
		// Controller".
		if (Configure.instance.fakeMultiplayer)
		{
			MultiplayerSceneController scene = GameObject.FindGameObjectWithTag("Multiplayer Scene Controller").GetComponent<MultiplayerSceneController>();
			scene.DisableMessagePanel();
		}
    }

    // Called when other people (not you) connect to the room.
    public void OnPeersConnected(string[] peers)
    {
    }

    // Called when other people (not you) disconnect from the room. The game
    // ends if there are not enough players left.
    public void OnPeersDisconnected(string[] peers)
    {
		List<Participant> participants = GetParticipants();

        // Only a running match is aborted. Fewer than two connected participants, or no list at
        // all, means the opponent is gone.
        if (mGameState == GameState.Playing)
        {
            if (participants == null || participants.Count < 2)
            {
                mGameState = GameState.Aborted;
            }
        }
    }

    // Called when the room is in the process of being set up.
    public void OnRoomSetupProgress(float percent)
    {
		// Called repeatedly during setup. Real mode shows the platform waiting room, and fake mode
		// shows the scene's own message panel instead.
		if (!Configure.instance.fakeMultiplayer)
		{
			PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI ();
		}

		else
		{
			MultiplayerSceneController scene = GameObject.FindGameObjectWithTag("Multiplayer Scene Controller").GetComponent<MultiplayerSceneController>();
			scene.EnableMessagePanel();
		}
    }

    // Called when a message arrives through the connection.
    public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
    {
		if (data == null || data.Length < 1)
		{
			return;
		}

		if (data[0] == (byte)'U')
		{
			// A 'U' or 'S' packet shorter than its send buffer is ignored rather than read past
			// its end.
			if (data.Length < mAnswerPacket.Length)
			{
				return;
			}

			Debug.Log ("Received Opponent Answer");

			mOpponentAnswer = data[1];
		}

		else if (data[0] == (byte)'S')
		{
			if (data.Length < mSetupPacket.Length)
			{
				return;
			}

			Debug.Log ("Received Logo Info");

			mDataVersion = data[1];
			mQuizType = data[2];
			mLevel = data[3];
			mLogo = data[4];
		}

		else if (data[0] == (byte)'F')
		{
			// Replying with our own 'F' also sets Finished. When the other side's echo comes back,
			// this branch no longer fires, so the exchange ends after one round.
			if (mGameState == GameState.Playing)
			{
				FinishGameBroadCast();
			}
		}
    }

    // abort game due to networking errors
    public void OnLeftRoom()
    {
        // Leaving the room after a normal finish keeps Finished, and any other exit counts as
        // Aborted.
        if (mGameState != GameState.Finished) {
            mGameState = GameState.Aborted;
        }
    }

    public void OnParticipantLeft(Participant participant)
    {
    }

	private Participant GetSelf()
	{
		return PlayGamesPlatform.Instance.RealTime.GetSelf();
	}

	private List<Participant> GetParticipants()
	{
		return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();
	}

	private Participant GetParticipant(string participantId)
	{
		return PlayGamesPlatform.Instance.RealTime.GetParticipant (participantId);
	}

	/// <summary>
	/// Resets the state to SettingUp and drops the static instance, so Instance returns null until
	/// a new game is created.
	/// </summary>
	public void CleanUp()
	{
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
		mGameState = GameState.SettingUp;
		sInstance = null;
	}
	
	/// <summary>
	/// Each value is cast to byte, which keeps only its low 8 bits, so a level of 300 arrives as
	/// 44. Packet layout: 'S', version, type, level, logo.
	/// </summary>
	public void BroadCastLogoInfo(int version, int type, int level, int logo)
	{
		mSetupPacket[0] = (byte)'S';		
		mSetupPacket[1] = (byte)version;
		mSetupPacket[2] = (byte)type;
		mSetupPacket[3] = (byte)level;
		mSetupPacket[4] = (byte)logo;

		Debug.Log ("Broadcast Logo Info");

		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, mSetupPacket);
	}

	/// <summary>
	/// Sends 'U' followed by the answer cut to one byte, and the opponent reads it back as
	/// OpponentAnswer.
	/// </summary>
	public void BroadCastAnswer(int answer)
	{
		mAnswerPacket[0] = (byte)'U';
		mAnswerPacket[1] = (byte)answer;
		
		Debug.Log ("Broadcast Answer");

		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, mAnswerPacket);
	}

	/// <summary>
	/// Marks this side Finished before sending, which also stops OnRealTimeMessageReceived from
	/// broadcasting again when the opponent answers with its own 'F'.
	/// </summary>
	public void FinishGameBroadCast()
	{
		mGameState = GameState.Finished;

		mFinalPacket[0] = (byte)'F';

		Debug.Log ("Broadcast Finish Message");

		PlayGamesPlatform.Instance.RealTime.SendMessageToAll (true, mFinalPacket);
	}

	public bool IsRoomConnected()
	{
		return PlayGamesPlatform.Instance.RealTime.IsRoomConnected ();
	}

	public void LeaveRoom()
	{
		PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
	}

	/// <summary>
	/// Returns the received setup fields to their starting zeros before the next 'S' packet.
	/// </summary>
	public void CleanBroadCastLogoInfo()
	{
		mDataVersion = 0;
		mQuizType = 0;
		mLevel = 0;
		mLogo = 0;
	}

	/// <summary>
	/// Restores the -1 value, so the next poll of OpponentAnswer waits for a fresh 'U' packet.
	/// </summary>
	public void CleanBroadCastOpponentAnswer()
	{
		mOpponentAnswer = -1;
	}
}
