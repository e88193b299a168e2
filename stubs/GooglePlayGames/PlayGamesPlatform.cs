// Stand-in for the Google Play Games plugin: sign-in, the leaderboard and the invitation delegate, kept in memory.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled;

		private bool signedIn;
		private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		private InvitationReceivedDelegate invitationDelegate;

		public RealTimeMultiplayerClient RealTime { get; } = new RealTimeMultiplayerClient();

		/// <summary>A fresh process: no instance, signed out, no scores, empty room.</summary>
		public static void Reset()
		{
			Instance = null;
			DebugLogEnabled = false;
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config)
		{
			Instance = new PlayGamesPlatform();
		}

		/// <summary>Silent sign-in succeeds only for a player who signed in before and has not signed out.</summary>
		public void Authenticate(Action<bool> callback, bool silent)
		{
			if (!silent)
			{
				signedIn = true;
			}
			callback(signedIn);
		}

		public void Authenticate(Action<bool> callback)
		{
			Authenticate(callback, false);
		}

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		public void SignOut()
		{
			signedIn = false;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn && (!bestScores.TryGetValue(board, out long best) || score > best))
			{
				bestScores[board] = score;
			}
			callback(signedIn);
		}

		public void ShowLeaderboardUI(string board)
		{
			UnityEngine.Debug.Log("Leaderboard " + board + ": " + (bestScores.TryGetValue(board, out long best) ? "best score " + best : "no scores"));
		}

		public void RegisterInvitationDelegate(InvitationReceivedDelegate deleg)
		{
			invitationDelegate = deleg;
		}

		/// <summary>Test-facing: an invitation arrives from the server.</summary>
		public void ReceiveInvitation(Invitation invitation, bool autoAccept)
		{
			if (invitationDelegate != null)
			{
				invitationDelegate(invitation, autoAccept);
			}
		}
	}
}
