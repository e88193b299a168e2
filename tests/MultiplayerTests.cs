/*
 * Checks the Google Play Games real-time match: sign-in, quick match, host and client roles,
 * packets, timeouts, invitations, the hint bonus and pausing. Room is the platform's real-time
 * client. The tests add participants, connect it and deliver packets to it, and they read
 * SentPackets to see what the game sent. A packet is one tag letter followed by small integers:
 * 'S' with a logo, 'U' with an answer (1 right, 0 wrong) and 'F' for finish. Time only moves with
 * "wait" commands, so every step after a delivery needs a wait before the screen changes.
 */
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using Xunit;

public class MultiplayerTests : Play
{
	const string Menu = "Buttons: Back, Quick Match, Invite Friends, Invitations, Sign Out";
	const string MenuOff = "Buttons: Back, Quick Match (off), Invite Friends (off), Invitations (off), Sign Out (off), Cancel";

	static RealTimeMultiplayerClient Room { get { return PlayGamesPlatform.Instance.RealTime; } }

	/// <summary>
	/// Packet('U', 1) is the byte of 'U' followed by the byte 1. Every int is cut down to one byte.
	/// </summary>
	static byte[] Packet(char tag, params int[] bytes) { return new[] { (byte)tag }.Concat(bytes.Select(b => (byte)b)).ToArray(); }

	/// <summary>
	/// Sent is the most recent packet the game sent.
	/// </summary>
	static byte[] Sent { get { return Room.SentPackets.Last(); } }

	void SignIn() { Run("tap Multiplayer", "wait 1", "tap Sign In", "wait 1"); }

	/// <summary>From the menu, a quick match this opponent joins at once ("p_z": the game hosts, "p_a": it is client).</summary>
	void Join(string opponent)
	{
		Run("tap Quick Match");
		Room.AddParticipant(opponent, "Rival");
		// The opponent joins and the room connects straight after the tap, before any time passes.
		// The 1.5-second wait then lets the match set up.
		Room.ConnectRoom();
		Run("wait 1.5");
	}

	/// <summary>Spells the current logo's answer, or lets its time run out.</summary>
	void Answer(bool right)
	{
		// Builds the answer from logoTexts by dropping empty cells, "_space" and special
		// characters, which leaves the letters Spell types. A wrong answer is given by waiting
		// 15.5 seconds.
		if (right) Spell(string.Concat(LevelLoader.instance.logoTexts.Where(l => l != "" && l != "_space" && !GameData.instance.SpecialCharacter(l))));
		else Run("wait 15.5");
	}

	/// <summary>As host, five logos: mine and theirs are "R" (right) or "W" per logo; ends on game over.</summary>
	void Match(string mine, string theirs)
	{
		for (int i = 0; i < 5; i++)
		{
			Answer(mine[i] == 'R');
			// Each round, the opponent's answer arrives from "p_z" right after the game's own
			// answer. The two-second wait then moves to the next logo.
			Room.Deliver(Packet('U', theirs[i] == 'R' ? 1 : 0), "p_z");
			Run("wait 2");
		}
	}

	// Job 15
	[Fact]
	public void SignInShowsTheMenuAndSignOutTheSignInPanel()
	{
		Run("tap Multiplayer");
		AssertShows("Sign In Label: Sign in with Google", "Buttons: Back, Sign In");
		Run("tap Sign In", "wait 1");
		AssertShows("Quick Match Label: Quick Match", "Invite Friends Label: Invite Friends", "Invitations Label: Invitations", "Sign Out Label: Sign Out", Menu);
		Run("tap Back", "wait 1", "tap Multiplayer");
		AssertShows(Menu);
		Run("tap Sign Out", "wait 1");
		AssertShows("Sign In Label: Sign in with Google", "Buttons: Back, Sign In");
	}

	// Job 16
	[Fact]
	public void QuickMatchWithNoOpponentBecomesASimulatedMatch()
	{
		SignIn();
		Run("tap Quick Match", "wait 1");
		AssertShows("Message: Waiting for opponent 4", MenuOff);
		// After Cancel, six seconds pass and the menu stays, so a cancelled search starts nothing.
		Run("tap Cancel", "wait 6");
		AssertShows(Menu);

		// Left alone for 6.5 seconds, the search turns into a simulated match.
		Run("tap Quick Match", "wait 6.5");
		AssertShows("You Label: You", "Opponent Label: Opponent");
		Answer(true);
		AssertShows("You 1: [right]", "Point Plus: Correct answer!");
		Run("wait 2.5");
		Assert.Contains("Opponent 1: [", screen);
		Answer(false);
		AssertShows("You 2: [wrong]", "Point Plus: Salah");
		Run("wait 60");
		// The simulated opponent's score is random, so the expected result is derived from it. At
		// 0 it is a win with bonus 4 (3 + a lead of 1), at 1 a draw with 2, and otherwise a loss
		// with 1.
		int theirs = int.Parse(screen.Split('\n').Single(l => l.StartsWith("Opponent Score: ")).Substring(16));
		string result = theirs == 0 ? "You Win!" : theirs == 1 ? "Draw!" : "You Lose!";
		int bonus = theirs == 0 ? 4 : theirs == 1 ? 2 : 1;
		AssertShows("Result: " + result, "Your Score: 1", "Hint Bonus: Hint bonus: " + bonus);
		Run("tap Menu");
		AssertShows(Menu);
		Restart();
		// The restart shows that the bonus was saved on top of the starting 10.
		Assert.Equal(10 + bonus, GameData.instance.GetHint());
	}

	// Job 17
	[Fact]
	public void OnlineHostSendsEachLogoWaitsForTheAnswerAndFinishes()
	{
		SignIn();
		Join("p_z");
		Assert.True(Logged("I'm host"));
		for (int i = 1; i <= 5; i++)
		{
			// After the tag, the host's 'S' packet carries 1, 1, then the current level and logo.
			// The client test shows the first of these is the data version: 1 keeps the logo, 2
			// makes the client pick a random one.
			Assert.Equal(Packet('S', 1, 1, LevelLoader.instance.level, LevelLoader.instance.logo), Sent);
			Answer(i == 1);
			Run("wait 3");
			// Three seconds after its own answer, the host sends 'U' with 1 or 0 and waits for the
			// opponent's 'U'.
			Assert.Equal(Packet('U', i == 1 ? 1 : 0), Sent);
			AssertShows("Timer: Waiting for opponent");
			Room.Deliver(Packet('U', 1), "p_z");
			Run("wait 0.5");
			AssertShows("Opponent " + i + ": [right]");
			Run("wait 1.5");
		}
		Assert.Equal(Packet('F'), Sent);
		// Only the first logo was answered right, against five right answers from the opponent, so
		// the game sends 'F' and ends in a loss, 1 to 5.
		AssertShows("Result: You Lose!", "Your Score: 1", "Opponent Score: 5");
	}

	[Fact]
	public void OnlineClientLoadsTheHostsLogoOrARandomOneOnAnotherDataVersion()
	{
		// Single play saves this logo's shown letter as "Nx"; the match's letter list is its own.
		OpenLogo(1, 1);
		Run("tap Show Letter", "tap OK", "wait 1", "tap Slot 1");
		Restart();
		SignIn();
		Join("p_a");
		Assert.True(Logged("I'm client"));
		AssertShows("Setting Up: Ready!");
		for (int i = 1; i <= 3; i++)
		{
			bool sameVersion = i == 2;
			Room.Deliver(sameVersion ? Packet('S', 1, 1, 3, 4) : Packet('S', 2, 1, 9, 9), "p_a");
			Run("wait 0.5");
			Assert.Contains("Logo Image: [", screen);
			// With version 1 the client loads exactly level 3 logo 4. With version 2 it picks its
			// own logo, which is never the sent level 9.
			if (sameVersion) Assert.Equal(new[] { 3, 4 }, new[] { LevelLoader.instance.level, LevelLoader.instance.logo });
			else Assert.NotEqual(9, LevelLoader.instance.level);
			Answer(false);
			Room.Deliver(Packet('U', 0), "p_a");
			Run("wait 3");
			AssertShows("Opponent " + i + ": [wrong]", "Timer: Waiting for opponent");
		}
		// A client never sends an 'S' packet of its own.
		Assert.DoesNotContain(Room.SentPackets, p => p[0] == 'S');
		Room.Deliver(Packet('S', 1, 1, 1, 1), "p_a");
		Run("wait 0.5");
		// Had the single-play record applied, slot 1 would be locked on its revealed letter.
		// Instead the spelled Z goes in, and a tap returns it to a tile.
		Spell("Z");
		Run("tap Slot 1");
		Assert.Contains(screen.Split('\n'), l => l.StartsWith("Tile ") && l.EndsWith(": [Z]"));
	}

	[Fact]
	public void ShortPacketsAreDropped()
	{
		SignIn();
		Join("p_a");
		// An 'S' packet with one byte too few is ignored, and so is a 'U' packet with no answer
		// byte. Only the complete packets that follow take effect.
		Room.Deliver(Packet('S', 1, 1, 3), "p_a");
		Run("wait 1");
		AssertShows("Setting Up: Ready!");
		Room.Deliver(Packet('S', 1, 1, 3, 4), "p_a");
		Run("wait 0.5");
		Assert.Equal(new[] { 3, 4 }, new[] { LevelLoader.instance.level, LevelLoader.instance.logo });
		Answer(false);
		Room.Deliver(Packet('U'), "p_a");
		Run("wait 3");
		Assert.DoesNotContain("Opponent 1: [", screen);
		Room.Deliver(Packet('U', 1), "p_a");
		Run("wait 0.5");
		AssertShows("Opponent 1: [right]");
	}

	[Fact]
	public void OpponentWhoLeavesOrGoesSilentIsScoredWrongToTheEnd()
	{
		SignIn();
		Join("p_z");
		Answer(false);
		// After the opponent disconnects, their current logo is scored wrong within 2.5 seconds.
		Room.DisconnectPeer("p_z");
		Run("wait 2.5");
		AssertShows("Opponent 1: [wrong]");
		int sent = Room.SentPackets.Count;
		Run("wait 80");
		AssertShows("Result: Draw!", "Opponent Score: 0");
		// The rest of the match is played out and only one more packet goes out, the finish.
		// Nobody scores, so the result is a draw.
		Assert.Equal(sent + 1, Room.SentPackets.Count);
		Assert.Equal(Packet('F'), Sent);

		// A minute with no answer (as host) or no next logo (as client): the match goes on without them.
		Run("tap Menu", "wait 1");
		Join("p_z");
		Answer(false);
		// Here "p_z" stays connected but silent. After 62 seconds with no 'U', the host scores
		// that logo wrong and goes on.
		Run("wait 62");
		AssertShows("Opponent 1: [wrong]");
		Run("wait 80");
		AssertShows("Result: Draw!", "Opponent Score: 0");
		Run("tap Menu", "wait 1");
		Join("p_a");
		Room.Deliver(Packet('S', 1, 1, 1, 1), "p_a");
		Run("wait 0.5");
		Answer(false);
		Room.Deliver(Packet('U', 1), "p_a");
		// As client, the host answered right once and then sent no next logo. The match still ends
		// after the waits, 0 to 1.
		Run("wait 62", "wait 120");
		AssertShows("Result: You Lose!", "Opponent Score: 1");
	}

	[Fact]
	public void FinishIsEchoedOnlyWhilePlaying()
	{
		SignIn();
		Join("p_z");
		Room.Deliver(Packet('F'), "p_z");
		// While the match is playing, a received 'F' is sent straight back.
		Assert.Equal(Packet('F'), Sent);
		Room.Deliver(Packet('F'), "p_z");
		// The second 'F' arrives after the match has finished, so it is not echoed again.
		Assert.Single(Room.SentPackets, p => p[0] == 'F');
	}

	[Fact]
	public void HintBonusIsWinPlusTheLeadDrawOrLose()
	{
		SignIn();
		// The bonus is 3 for a win plus the lead: "RRRWW" against "RWWWW" is 3 to 1, so 3 + 2 = 5.
		// A draw gives 2 and a loss gives 1.
		foreach (var (mine, theirs, result, bonus) in new[] { ("RRRWW", "RWWWW", "You Win!", 5), ("RWWWW", "WRWWW", "Draw!", 2), ("WWWWW", "RWWWW", "You Lose!", 1) })
		{
			Join("p_z");
			Match(mine, theirs);
			AssertShows("Result: " + result, "Hint Bonus: Hint bonus: " + bonus);
			Run("tap Menu", "wait 1");
		}
		Restart();
		// The three bonuses add to the starting 10 and are still there after a restart.
		Assert.Equal(10 + 5 + 2 + 1, GameData.instance.GetHint());
	}

	// Mend: Random.Range excludes its upper bound, so MakeRandom adds one.
	[Fact]
	public void RandomLogosReachTheLastLevelAndTheLastLogo()
	{
		// A fixed seed makes the fifteen logo picks (three matches of five) the same on every run.
		UnityEngine.Random.InitState(7);
		SignIn();
		for (int i = 0; i < 3; i++)
		{
			Join("p_z");
			Match("WWWWW", "WWWWW");
			Run("tap Menu", "wait 1");
		}
		byte[][] picks = Room.SentPackets.Where(p => p[0] == 'S').ToArray();
		// Byte 3 is the level and byte 4 the logo in each sent 'S' packet.
		Assert.Contains(picks, p => p[3] == 3);
		Assert.Contains(picks, p => p[4] == 4);
	}

	// Mend: the simulated opponent scores only while below fakeOpponentMaxScore.
	[Fact]
	public void SimulatedOpponentNeverPassesItsMaximumScore()
	{
		Configure.instance.fakeOpponentMaxScore = 0;
		UnityEngine.Random.InitState(1);
		SignIn();
		for (int i = 0; i < 4; i++)
		{
			// Each simulated match runs to its end within 100 seconds. With a maximum of 0, the
			// opponent must finish every one of the four matches on 0.
			Run("tap Quick Match", "wait 100");
			AssertShows("Opponent Score: 0");
			Run("tap Menu", "wait 1");
		}
	}

	// Job 18
	[Fact]
	public void InvitationsReachTheServerAndAnAcceptedOneJoinsTheRoom()
	{
		SignIn();
		Run("tap Invite Friends", "wait 1");
		Assert.True(Logged("Invitation screen shown"));
		AssertShows("Message: Waiting for opponent", MenuOff);
		Run("tap Cancel", "wait 1", "tap Invitations", "wait 1");
		Assert.True(Logged("Invitation inbox shown"));
		Run("tap Cancel", "wait 1");
		AssertShows(Menu);

		// The second argument false means the invitation waits for the player: its prompt shows
		// the inviter's display name.
		PlayGamesPlatform.Instance.ReceiveInvitation(new Invitation("inv1", new Participant("p_b", "Bea")), false);
		Run("wait 0.5");
		AssertShows("Invitation: Bea is challenging you to a quiz.", "Accept Label: Accept", "Decline Label: Decline");
		Run("tap Accept");
		Assert.True(Logged("Invitation inv1 accepted"));
		// Accepting disables the menu until the room connects and the match reports Ready.
		AssertShows(MenuOff);
		Room.AddParticipant("p_b", "Bea");
		Room.ConnectRoom();
		Run("wait 0.5");
		AssertShows("Setting Up: Ready!");
	}

	[Fact]
	public void InvitationFromSomeoneWithNoNameCanBeDeclined()
	{
		SignIn();
		PlayGamesPlatform.Instance.ReceiveInvitation(new Invitation("inv2", new Participant("p_b", null)), false);
		Run("wait 0.5");
		// A participant with a null name is shown as "Someone".
		AssertShows("Invitation: Someone is challenging you to a quiz.");
		Run("tap Decline");
		// Declining passes the invitation id to the room and returns to the menu, which stays
		// there a second later.
		Assert.Equal(new[] { "inv2" }, Room.DeclinedInvitations);
		AssertShows(Menu);
		Run("wait 1");
		AssertShows(Menu);
	}

	[Fact]
	public void AutoAcceptInvitationWaitsForTheMenu()
	{
		Run("tap Multiplayer");
		// An auto-accept invitation received before sign-in is held: it is accepted only once
		// signing in brings up the menu.
		PlayGamesPlatform.Instance.ReceiveInvitation(new Invitation("inv3", new Participant("p_b", "Bea")), true);
		Run("wait 1");
		Assert.False(Logged("Invitation inv3 accepted"));
		AssertShows("Buttons: Back, Sign In");
		Run("tap Sign In", "wait 1");
		Assert.True(Logged("Invitation inv3 accepted"));
		AssertShows(MenuOff);
	}

	// Job 19
	[Fact]
	public void PausingDuringAMatchReturnsToTheMenu()
	{
		SignIn();
		Join("p_z");
		// Pausing during a match leaves the room and goes back to the menu. Twenty more seconds
		// show that the match does not resume.
		Run("pause");
		AssertShows(Menu);
		Assert.False(Room.IsRoomConnected());
		Run("wait 20");
		AssertShows(Menu);
	}
}
