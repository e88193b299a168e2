/*
 * Wraps Google Play Games leaderboard calls in two static methods that use the same leaderboard ID
 * string. ReportScore posts only when the player is already signed in, while Show signs the player
 * in first if needed and then opens the leaderboard UI.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderboardController
{
	static System.Action<bool> qc;

	public static void ReportScore(long score)
	{
		string leaderboardID = "YOUR_LEADERBOARD_ID";

		// Without sign-in the score is dropped quietly, and no authentication is tried here.
		if (!PlayGamesPlatform.Instance.IsAuthenticated())
		{
			return;
		}

		PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, (bool success) => {
			if (success)
			{
			}

			else
			{
				UnityEngine.Debug.Log("Report Score Failed!");
			}

			return;
		});
	}

	public static void Show()
	{
		string leaderboardID = "YOUR_LEADERBOARD_ID";

		// if not authenticated, then authenticate
		if (!PlayGamesPlatform.Instance.IsAuthenticated())
		{
			PlayGamesPlatform.Instance.Authenticate((bool success) =>
			{
				if (success)
				{
					PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
				}
				else
				{
					UnityEngine.Debug.Log("Leaderboard login failed!");
				}

				return;
			});

			return;
		}

		PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardID);
	}
}
