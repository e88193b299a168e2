/*
 * Plays single-player games through the Play base class: each test taps and waits, then checks the
 * text lines of the screen and the engine log. Letters keeps only the slot and tile lines, so the
 * spelling state can be compared before and after leaving a logo. Interstitials counts ad log
 * entries to check how far apart ads are. Play gives each test a fresh data folder, so every test
 * starts with nothing solved and builds on the solves it makes itself.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Single player: the levels list, a level's logos, spelling and solving a logo, the top bar, and
/// the rules under them (unlock counts, bonus hints, interstitial spacing, saved letters).
/// </summary>
public class SinglePlayerTests : Play
{
	/// <summary>
	/// Keeps Slot and Tile lines in screen order, so two results are equal only if every slot and
	/// tile shows the same letter in the same place.
	/// </summary>
	string Letters() { return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("Slot ") || l.StartsWith("Tile "))); }

	/// <summary>
	/// Counts every "Interstitial shown" entry in the log at the time of the call.
	/// </summary>
	int Interstitials() { return Engine.Log.Count(l => l == "Interstitial shown"); }

	[Fact]
	public void LevelsListOpenAndLockedLevelsAndGoBack()
	{
		Run("tap Play", "wait 1");
		AssertShows("Title: Levels", "Level: Level 1", "Points: 0", "Solved: 0/4", "Percent: 0%", "Start Label: Mulai",
			"Level: Level 2", "Locked: Jawab 3 Gambar untuk unlock", "Level: Level 3", "Locked: Jawab 6 Gambar untuk unlock",
			"Buttons: Back, Logos, Start");
		Run("tap Back", "wait 1");
		AssertShows("Play Label: Play");
	}

	[Fact]
	public void LevelShowsLogoCellsWithStarsAndOpensTheTappedLogo()
	{
		Run("tap Play", "wait 1", "tap Start", "wait 1");
		AssertShows("Title: Level 1");
		// The cells are checked as one block, so each logo's order and star sprite matter, not
		// only whether they are there.
		Assert.Contains("Logo: [logo1]\nStars: [star1]\nLogo: [logo2]\nStars: [star1]\nLogo: [logo3]\nStars: [star2]\nLogo: [logo4]\nStars: [star2]\n", screen);
		Assert.False(Shows("Solved: [check]"));
		Run("tap Logo 3", "wait 1");
		AssertShows("Logo Image: [logo3]");
		Run("tap Back", "wait 1");
		AssertShows("Title: Level 1");
		Run("tap Back", "wait 1");
		AssertShows("Title: Levels");
	}

	[Fact]
	public void TilesFillTheFirstEmptySlotSlotsGiveThemBackAndAWrongWordIsRejected()
	{
		OpenLogo(1, 1);
		string fresh = Letters();
		Spell("O");
		AssertShows("Slot 1: [O]");
		// Tapping the filled slot gives its letter back to its tile, so the layout matches the one
		// saved in fresh.
		Run("tap Slot 1");
		Assert.Equal(fresh, Letters());

		Spell("ZO");
		// Emptying Slot 1 while O stays in Slot 2 shows that the next tapped tile fills the first
		// empty slot, not the end.
		Run("tap Slot 1");
		Spell("N");
		AssertShows("Slot 1: [N]", "Slot 2: [O]");
		Spell("ZRBI");
		// Slots now read N, O, Z, R, B, I, which is not ZORBIN, so the word is rejected and no
		// point is given.
		AssertShows("Slot 3: [Z]", "Slot 6: [I]", "Message: Salah");
		Assert.False(Shows("Point Plus: Points: +1"));
	}

	[Fact]
	public void SavedLettersComeBackOnReturnPastSpacesAndHiddenTiles()
	{
		// 1/4 VORN KAL: a space between the slots
		OpenLogo(1, 4);
		Spell("VORNK");
		string spelled = Letters();
		Run("tap Back", "wait 1", "tap Logo 4", "wait 1");
		Assert.Equal(spelled, Letters());
		// The fifth letter shows as Slot 6 because of the space, and it must come back there after
		// leaving the logo.
		AssertShows("Slot 6: [K]");
		Run("tap Slot 6");
		Spell("KAL");
		AssertShows("Point Plus: Points: +2");

		// 1/1 ZORBIN: tiles 1, 7, 8 and 14 are not used, so tile and saved order differ
		Run("tap Close", "wait 1", "tap Logo 1", "wait 1");
		// The first three letters come from tiles spread among unused ones, so the restore must
		// not assume tiles in saved order.
		Spell("NIB");
		spelled = Letters();
		Run("tap Back", "wait 1", "tap Logo 1", "wait 1");
		Assert.Equal(spelled, Letters());
	}

	[Fact]
	public void SolvingShowsTheAnswerCountsAndReportsItAndTheLevelChecksIt()
	{
		// Signs in first; the leaderboard log line checked below then holds best score 1, the
		// point from this solve.
		PlayGamesPlatform.Instance.Authenticate(ok => { });
		OpenLogo(1, 1);
		AssertShows("Logo Count: 0");
		Spell("ZORBIN");
		AssertShows("Solved Logo: [logo1]", "Answer 1: [Z]", "Answer 6: [N]",
			"Info: A sleepy owl keeps watch over its name. Six letters, it starts with the last letter of the alphabet.",
			"Point Plus: Points: +1", "Logo Count: 1", "Next: [logo2]", "Buttons: Back, Logos, Solved Logo, Next, Close");
		PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
		Assert.True(Logged("Leaderboard YOUR_LEADERBOARD_ID: best score 1"));

		Run("tap Next", "wait 1");
		AssertShows("Logo Image: [logo2]");
		Run("tap Back", "wait 1");
		// A solved cell changes to star_complete1 and gains a check line, while the unsolved cells
		// keep their plain stars.
		Assert.Contains("Logo: [logo1]\nStars: [star_complete1]\nSolved: [check]\nLogo: [logo2]\nStars: [star1]\nLogo: [logo3]", screen);
	}

	[Fact]
	public void ALevelOpensOnceEnoughLogosAreSolvedAndTheLockedTextCountsDown()
	{
		OpenLogo(1, 1);
		Spell("ZORBIN");
		Run("tap Next", "wait 1");
		Spell("MELKRO");
		Run("tap Close", "wait 1", "tap Back", "wait 1");
		// After two solves the locked counts go from 3 to 1 and from 6 to 4, which is the required
		// count minus the logos solved so far.
		AssertShows("Solved: 2/4", "Locked: Jawab 1 Gambar untuk unlock", "Locked: Jawab 4 Gambar untuk unlock");

		Run("tap Start", "wait 1", "tap Logo 3", "wait 1");
		Spell("TOVIQ");
		Run("tap Close", "wait 1", "tap Back", "wait 1");
		// Three of four solved gives 75%; level 2 opens with Solved 0/4 and a second Start, and
		// level 3 still needs 6 - 3 = 3.
		AssertShows("Points: 4", "Solved: 3/4", "Percent: 75%", "Solved: 0/4", "Locked: Jawab 3 Gambar untuk unlock",
			"Buttons: Back, Logos, Start x2");
		Run("tap Start 2", "wait 1");
		AssertShows("Title: Level 2", "Logo: [logo1]");
	}

	[Fact]
	public void EveryThirdSolvedLogoGivesBonusHintsAndAnInterstitialOnce()
	{
		// Switches the top bar to hints so Hint Count can be read while playing.
		Run("tap Logos");
		OpenLogo(1, 1);
		Spell("ZORBIN");
		Run("wait 1", "tap Next", "wait 1");
		Spell("MELKRO");
		Run("wait 1");
		// Two solves leave the starting 10 hints unchanged; only the third solve adds 2, making
		// 12, and shows one interstitial.
		AssertShows("Hint Count: 10");
		Assert.Equal(0, Interstitials());

		Run("tap Next", "wait 1");
		Spell("TOVIQ");
		Run("wait 1");
		AssertShows("Bonus: Nice! You get new hint: 2", "Hint Count: 12");
		Assert.Equal(1, Interstitials());

		// Coming back to a solved logo, on a count of 3, gives nothing again
		Run("tap Previous", "wait 1");
		AssertShows("Solved Logo: [logo2]", "Hint Count: 12");
		Assert.False(Shows("Bonus: Nice! You get new hint: 2"));

		Run("tap Next", "wait 1", "tap Next", "wait 1");
		Spell("VORNKAL");
		Run("wait 1");
		// A fourth solve is not on a multiple of three, so it gives no bonus and no second
		// interstitial.
		Assert.False(Shows("Bonus: Nice! You get new hint: 2"));
		AssertShows("Hint Count: 12");
		Assert.Equal(1, Interstitials());
	}

	[Fact]
	public void TopBarSwitchIsKeptInTheNextScene()
	{
		// The main menu starts on the logo count.
		AssertShows("Logos Label: Gambar", "Logo Count: 0");
		Assert.False(Shows("Hint Count: 10"));
		Run("tap Logos");
		AssertShows("Hints Label: Hints", "Hint Count: 10");
		Assert.False(Shows("Logo Count: 0"));
		Run("tap Play", "wait 1");
		AssertShows("Title: Levels", "Hint Count: 10");
		Assert.False(Shows("Logo Count: 0"));
		Run("tap Hints", "tap Back", "wait 1");
		AssertShows("Play Label: Play", "Logo Count: 0");
		Assert.False(Shows("Hint Count: 10"));
	}
}
