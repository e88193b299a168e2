/*
 * Checks the paid hints on a logo screen: clue, bomb, show-letter and skip. For each it checks the
 * cost popup, the hint balance, the printed screen and the per-logo records GameData saves. Every
 * test drives the game through scripted Run commands and reads the printed screen. A few also
 * write to GameData between commands, so those calls only take effect at the point where they are
 * placed. The balance starts at 10, and logo 1 of level 1 has the answer ZORBIN. Its seeded tiles
 * are that word plus four other letters.
 */
using System.Linq;
using Xunit;

public class HintTests : Play
{
	const string Zorbin = "LOGO_QUIZ_1_1";

	/// <summary>
	/// The saved balance is read straight from GameData, not from the screen. A fresh game holds
	/// 10, so one clue at cost 1 leaves 9.
	/// </summary>
	static int Hints { get { return GameData.instance.GetHint(); } }
	static Language Text { get { return Language.instance; } }

	/// <summary>
	/// Rebuilds the popup line the game shows. It replaces every "%" in the localized cost template
	/// with the count, so Cost(2) is "Cost: " plus the template with "2" in it.
	/// </summary>
	string Cost(int hints) { return "Cost: " + Text.TextLogoCostHint.Replace("%", hints.ToString()); }

	/// <summary>The letters on the tiles still shown, sorted.</summary>
	string TileLetters()
	{
		// Takes the second-last character of each "Tile ..." line, which is the letter inside the
		// closing "[X]". So "Tile 2: [Z]" gives Z. Sorting makes the comparison ignore tile order:
		// six answer tiles give "BINORZ".
		return string.Concat(screen.Split('\n').Where(l => l.StartsWith("Tile ")).Select(l => l[l.Length - 2]).OrderBy(c => c));
	}

	/// <summary>Into logo 1/1 with these tiles (in slot order 2-6, 9-13) instead of random ones.</summary>
	void OpenZorbinWithTiles(string tiles)
	{
		Run("tap Play", "wait 1", "tap Start 1", "wait 1");
		// Seeded after level 1 is opened but before logo 1 is tapped. The letters are therefore
		// saved before the logo view opens and reads its tiles. The ten seeded letters take the
		// tile slots in the order the summary gives: the first one becomes "Tile 2".
		GameData.instance.SetLogoSuggestionLetters(Zorbin, tiles);
		Run("tap Logo 1", "wait 1");
	}

	[Fact]
	public void BoughtClueIsChargedSwappedShownAndThenFree()
	{
		OpenLogo(1, 1);
		Run("tap Clue 1");
		AssertShows(Cost(1));
		Run("tap OK");
		// Clue 1 costs 1, so the balance goes from 10 to 9. The clue text only appears after the
		// following wait.
		Assert.Equal(9, Hints);
		AssertShows("Clue 1: [clue_open]", "Clue 2: [clue]");
		Run("wait 1");
		AssertShows("Clue: A sleepy owl keeps watch over its name.");
		// Shown again free: no popup, no charge
		Run("tap Close", "tap Clue 1");
		Assert.False(Shows(Cost(1)));
		Run("wait 1");
		AssertShows("Clue: A sleepy owl keeps watch over its name.", "Clue 1: [clue_open]");
		Assert.Equal(9, Hints);
		// Free even with no hints left: no buy-hints popup
		GameData.instance.SetHint(0);
		Run("tap Close", "tap Clue 1", "wait 1");
		Assert.False(Shows("Description: " + Text.TextCheckHintDescription));
		AssertShows("Clue: A sleepy owl keeps watch over its name.");
	}

	[Fact]
	public void ClueTwoCancelsFreePaysItsOwnCostAndIsOffWithoutAClue()
	{
		OpenLogo(1, 1);
		// Cancelling the popup charges nothing and shows no clue.
		Run("tap Clue 2", "tap Cancel", "wait 1");
		Assert.False(Shows(Cost(2)));
		Assert.Equal(10, Hints);
		Run("tap Clue 2");
		AssertShows(Cost(2));
		Run("tap OK", "wait 1");
		AssertShows("Clue 2: [clue_open]", "Clue 1: [clue]", "Clue: Six letters, it starts with the last letter of the alphabet.");
		// Clue 2 costs 2, so 10 becomes 8. Logo 3 then shows its second clue as "(off)", and
		// tapping it opens no popup and charges nothing.
		Assert.Equal(8, Hints);

		Run("tap Close", "tap Back", "wait 1", "tap Logo 3", "wait 1");
		Assert.Contains("Clue 2 (off)", screen);
		Run("tap Clue 2", "wait 1");
		Assert.False(Shows(Cost(2)));
		Assert.Equal(8, Hints);
	}

	[Fact]
	public void BombRemovesUpToThreeStrayTilesAndChargesOnlyWhenItRemoves()
	{
		OpenLogo(1, 1);
		Run("tap Bomb");
		AssertShows(Cost(2));
		Run("tap OK");
		// The first bomb costs 2 and removes three stray tiles: 10 tiles become 7 and 10 hints
		// become 8. The second bomb takes the last stray, leaving the six answer letters and 6
		// hints. The third bomb finds no stray and charges nothing.
		Assert.Equal(7, TileLetters().Length);
		Assert.Equal(8, Hints);
		// The four random tiles are strays: one is left for the next bomb
		Run("tap Bomb", "tap OK");
		Assert.Equal("BINORZ", TileLetters());
		Assert.Equal(6, Hints);
		Run("tap Bomb", "tap OK");
		AssertShows("Message: " + Text.TextNoMatchingLetters);
		Assert.Equal("BINORZ", TileLetters());
		Assert.Equal(6, Hints);
	}

	[Fact]
	public void ShowLetterMarksEmptySlotsAndRevealsTheTappedOneLocked()
	{
		OpenLogo(1, 1);
		Spell("Z");
		Run("tap Show Letter");
		AssertShows(Cost(3));
		Run("tap OK", "wait 1");
		// Pressing OK only starts the choice: nothing is charged yet, and every empty slot is
		// marked [selected].
		Assert.Equal(10, Hints);
		AssertShows("Message: " + Text.TextChooseLetter, "Slot 1: [Z]", "Slot 2: [selected]", "Slot 3: [selected]", "Slot 6: [selected]");
		Run("tap Slot 3");
		AssertShows("Slot 3: [R]", "Slot 1: [Z]");
		Assert.DoesNotContain("[selected]", screen);
		Assert.False(Shows("Message: " + Text.TextChooseLetter));
		// The charge of 3 falls on the tapped slot, so 10 becomes 7. The tiles go from 10 to 8,
		// because Z was spelled and R is revealed from its tile.
		Assert.Equal(7, Hints);
		Assert.Equal(8, TileLetters().Length);
		// A revealed letter is locked: tapping it gives nothing back
		Run("tap Slot 3");
		AssertShows("Slot 3: [R]");
		Assert.Equal(8, TileLetters().Length);
	}

	[Fact]
	public void ShowLetterWithNoTileLeftForThatLetterShowsTheMessageAndChargesNothing()
	{
		OpenZorbinWithTiles("Z|O|R|B|I|N|A|C|D|E");
		Spell("N");
		Run("tap Show Letter", "tap OK", "wait 1", "tap Slot 6");
		AssertShows("Message: " + Text.TextNoMatchingLetters, "Slot 1: [N]");
		Assert.DoesNotContain("[selected]", screen);
		Assert.Equal(10, Hints);
		// The saved letter record holds one value per answer slot: the 1-based number of the
		// seeded tile it holds, or 0 when empty. Here the N in slot 1 is tile 6 of
		// "Z|O|R|B|I|N|…". The only N is in use, so slot 6 gets nothing and no hints are taken.
		Assert.Equal("6|0|0|0|0|0", string.Join("|", GameData.instance.GetListLogoLetters(Zorbin)));
	}

	[Fact]
	public void SkipChargesAndOpensTheLogo()
	{
		GameData.instance.SetHint(8);
		OpenLogo(1, 1);
		Run("tap Skip");
		AssertShows(Cost(8));
		Run("tap OK");
		// Skip costs 8 here, so exactly 8 hints reach 0. The whole answer is filled and the level
		// counts one solved logo.
		AssertShows("Answer 1: [Z]", "Answer 6: [N]", "Logo Count: 1");
		Assert.Equal(0, Hints);
		Assert.Equal(Language.statusOpen, GameData.instance.GetLogoStatus(Zorbin));
	}

	[Fact]
	public void TooFewHintsOffersTheShopWhoseBackReturnsToTheLogo()
	{
		GameData.instance.SetHint(0);
		OpenLogo(1, 1);
		Spell("Z");
		string askShop = "Description: " + Text.TextCheckHintDescription;
		Run("tap Bomb");
		// With 0 hints, a paid hint asks whether to open the shop instead of showing its cost.
		// Cancel stays on the logo, and OK goes to the shop.
		AssertShows(askShop);
		Run("tap Cancel", "wait 1");
		Assert.False(Shows(askShop));
		Assert.StartsWith("== Logo ==", screen);
		Run("tap Clue 1", "tap OK", "wait 1");
		Assert.StartsWith("== Shop ==", screen);
		Run("tap Back", "wait 1");
		Assert.StartsWith("== Logo ==", screen);
		// Back from the shop returns to the same logo with its spelled slot kept and nothing
		// charged.
		AssertShows("Logo Image: [logo1]", "Slot 1: [Z]");
		Assert.Equal(0, Hints);
	}

	[Fact]
	public void SavedLettersKeepRevealedAndBombedMarkersAcrossLeavingAndReturning()
	{
		OpenZorbinWithTiles("Z|O|R|B|I|N|A|C|D|E");
		Spell("Z");
		Run("tap Show Letter", "tap OK", "wait 1", "tap Slot 3", "tap Bomb", "tap OK");
		// A revealed letter is stored with an "x" after its tile number: "3x" is the revealed R
		// from tile 3, and "1" is the spelled Z. Each bombed suggestion letter gains a trailing
		// "0", which makes three here.
		Assert.Equal("1|0|3x|0|0|0", string.Join("|", GameData.instance.GetListLogoLetters(Zorbin)));
		Assert.Equal(3, GameData.instance.GetListLogoSuggestionLetters(Zorbin).Count(s => s.EndsWith("0")));

		Run("tap Back", "wait 1", "tap Logo 1", "wait 1");
		AssertShows("Slot 1: [Z]", "Slot 3: [R]");
		// 10 tiles, minus the spelled Z, the revealed R and the three bombed tiles, leave 5 on
		// screen.
		Assert.Equal(5, TileLetters().Length);
		// The revealed slot stays locked, the spelled one gives its tile back
		Run("tap Slot 3", "tap Slot 1");
		AssertShows("Slot 3: [R]", "Tile 2: [Z]");
		Assert.False(Shows("Slot 1: [Z]"));
		// Only the spelled slot is cleared. The "x" entry survives the tap.
		Assert.Equal("0|0|3x|0|0|0", string.Join("|", GameData.instance.GetListLogoLetters(Zorbin)));
		// Bombed tiles stay gone: one stray is left to remove
		Run("tap Bomb", "tap OK");
		Assert.Equal("BINOZ", TileLetters());
	}

	[Fact]
	public void ProgressSurvivesARestart()
	{
		GameData.instance.SetHint(100);
		OpenLogo(1, 2);
		Run("tap Skip", "tap OK", "tap Close", "wait 1", "tap Logo 1", "wait 1");
		Spell("Z");
		Run("tap Clue 1", "tap OK", "wait 1", "tap Close", "tap Bomb", "tap OK");
		Run("tap Show Letter", "tap OK", "wait 1", "tap Slot 3");
		// The balance traces as 100 − 8 (skip) − 1 (clue) − 2 (bomb) − 3 (shown letter) = 86.
		Assert.Equal(86, Hints);
		Run("tap Logos");

		Restart();
		AssertShows("Hint Count: 86");
		Run("tap Hints", "tap Play", "wait 1", "tap Start 1", "wait 1");
		AssertShows("Logo Count: 1", "Solved: [check]", "Stars: [star_complete1]");
		Run("tap Logo 1", "wait 1");
		AssertShows("Clue 1: [clue_open]", "Slot 1: [Z]", "Slot 3: [R]");
		// Five tiles again: the Z and R slots plus three bombed tiles come out of the ten, exactly
		// as before the restart.
		Assert.Equal(5, TileLetters().Length);
	}

	[Fact]
	public void ChangedDataVersionResetsTheLogoRecord()
	{
		GameData.instance.SetHint(100);
		OpenLogo(1, 1);
		Spell("Z");
		Run("tap Clue 1", "tap OK", "wait 1", "tap Close", "tap Bomb", "tap OK", "tap Skip", "tap OK");

		// The open view loaded its neighbours' info: load this logo's again, as LevelLogo does
		LevelLoader.instance.LoadLogoInfo(1);
		GameData.instance.CheckVersion(1);
		Assert.Equal(Language.statusOpen, GameData.instance.GetLogoStatus(Zorbin));

		// With a version that differs from the one saved, CheckVersion(1) wipes level 1's records.
		// The status and clues go back to closed, and the slots go back to 0. Every suggestion
		// letter turns back into a bare letter without its "0" marker.
		LevelLoader.instance.version = 2;
		GameData.instance.CheckVersion(1);
		Assert.Equal(Language.statusClosed, GameData.instance.GetLogoStatus(Zorbin));
		Assert.Equal(Language.statusClosed, GameData.instance.GetLogoHintStatus(Zorbin, 1));
		Assert.Equal("0|0|0|0|0|0", string.Join("|", GameData.instance.GetListLogoLetters(Zorbin)));
		Assert.Equal(10, GameData.instance.GetListLogoSuggestionLetters(Zorbin).Count(s => s.Length == 1));
		Assert.False(GameData.instance.LogoOpen(1));
	}
}
