/*
 * Checks the main menu, shop, options and leaderboard screens. Most effects that never reach the
 * screen are read from Engine.Log: the banner, sounds, vibration, opened URLs, purchase failures
 * and leaderboard output. Store purchases are declined unless a test first calls
 * UnityPurchasing.SetTestPaid(true). One test instead calls the shop's purchase methods directly
 * to reach a pack number no button offers.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuShopOptionsTests : Play
{
	const string ThankYou = "Message: Thank you. Your purchase was successful.";

	/// <summary>The last banner line the command (and a second after it) logged, or null.</summary>
	string Banner(string command)
	{
		// Counting the log first limits the search to lines written by this command and the second
		// after it. If none of them starts with "Banner", LastOrDefault gives null.
		int before = Engine.Log.Count;
		Run(command, "wait 1");
		return Engine.Log.Skip(before).LastOrDefault(l => l.StartsWith("Banner"));
	}

	[Fact]
	public void MenuOpensEachScreenAndEscapeQuits()
	{
		// This line is already in the log at start-up, before any command runs.
		Assert.True(Logged("Auto Authorize failed!"));
		Run("tap Play", "wait 1");
		AssertShows("== Levels ==", "Title: Levels");
		Run("tap Back", "wait 1", "tap Shop", "wait 1");
		AssertShows("== Shop ==", "Title: Shop");
		Run("tap Back", "wait 1", "tap Options", "wait 1");
		AssertShows("== Options ==", "Title: Options");
		Run("tap Back", "wait 1", "tap Multiplayer", "wait 1");
		AssertShows("== Multiplayer ==", "Title: Multiplayer");
		Run("tap Back", "wait 1");
		AssertShows("== Main ==");
		Assert.False(host.Quit);
		Run("key Escape");
		// Escape on the main menu sets the host's Quit flag; nothing else in this test does.
		Assert.True(host.Quit);
	}

	[Fact]
	public void ShopSellsEachPackAndVideoHintsThenGoesBack()
	{
		// Without this the store declines every pack, as the next test shows.
		UnityPurchasing.SetTestPaid(true);
		Run("tap Shop", "wait 1", "tap Logos");
		AssertShows("Pack 1 Hints: + 20 Hints", "Pack 1 Price: $0.99", "Pack 2 Hints: + 50 Hints", "Pack 2 Price: $1.99",
			"Pack 3 Hints: + 150 Hints", "Pack 3 Price: $4.99", "Pack 4 Hints: + 400 Hints", "Pack 4 Price: $9.99",
			"Watch Video Label: Lihat video +3 Hints", "Hint Count: 10");
		int hints = 10;
		int[] packHints = { 20, 50, 150, 400 };
		for (int pack = 1; pack <= 4; pack++)
		{
			Run("tap Pack " + pack, "wait 0.5");
			// The running total traces 10 → 30 → 80 → 230 → 630 after the four packs. The video
			// then adds 3, for 633, both on screen and in the saved balance.
			hints += packHints[pack - 1];
			AssertShows(ThankYou, "Hint Count: " + hints);
			// Lets the purchase of this pack settle before the next tap.
			Run("wait 1.5");
		}
		Run("tap Watch Video", "wait 1");
		AssertShows("Hint Count: " + (hints + 3));
		Assert.Equal(hints + 3, GameData.instance.GetHint());
		Run("tap Back", "wait 1");
		AssertShows("== Main ==", "Hint Count: " + (hints + 3));
	}

	[Fact]
	public void UnpaidStoreAddsNothingAndLogsTheFailure()
	{
		Run("tap Shop", "wait 1", "tap Logos", "tap Pack 1", "wait 0.5");
		// A declined payment is logged with the product id and reason. The balance and the "Thank
		// you" message stay untouched.
		Assert.True(Logged("Purchase of hint_pack_1 failed: PaymentDeclined"));
		Assert.False(Shows(ThankYou));
		AssertShows("Hint Count: 10");
		Assert.Equal(10, GameData.instance.GetHint());
	}

	[Fact]
	public void PackOutsideOneToFourAddsNothing()
	{
		UnityPurchasing.SetTestPaid(true);
		Run("tap Shop", "wait 1");
		// Pack 5 has no button, so the shop component is called directly. The success callback is
		// then called directly too, and it still adds nothing after two seconds.
		GameObject.FindGameObjectWithTag("IAPManager").GetComponent<IAPManager>().BuyHintPack(5);
		Assert.True(Logged("Unknown hint pack: 5"));
		GameObject.FindGameObjectWithTag("Shop Scene Controller").GetComponent<ShopSceneController>().OnPurchaseSuccess(5);
		Run("wait 2");
		Assert.Equal(10, GameData.instance.GetHint());
	}

	[Fact]
	public void BannerFollowsEachScenesFlag()
	{
		// The shop hides the banner while the main menu and options show it. Once
		// enableGoogleBanner is false, nothing banner-related is logged, so Banner gives null.
		Assert.Equal("Banner hidden", Banner("tap Shop"));
		Assert.Equal("Banner shown", Banner("tap Back"));
		Assert.Equal("Banner shown", Banner("tap Options"));
		Configure.instance.enableGoogleBanner = false;
		Run("tap Back", "wait 1");
		Assert.Null(Banner("tap Shop"));
	}

	[Fact]
	public void OptionsTogglesAreKeptRateOpensTheStoreAndBackReturns()
	{
		Run("tap Options", "wait 1");
		// Both switches start off in a fresh game.
		AssertShows("Sound Label: Sound Off", "Vibrate Label: Vibrate Off");
		Run("tap Sound", "wait 1", "tap Vibrate", "wait 1");
		AssertShows("Sound Label: Sound On", "Vibrate Label: Vibrate On");
		// Turning sound on plays a click, and turning vibrate on shakes once. Both settings are
		// still on after leaving and reopening options.
		Assert.True(Logged("Sound: button_click"));
		Assert.True(Logged("Vibrate"));
		Run("tap Back", "wait 1", "tap Options", "wait 1");
		AssertShows("Sound Label: Sound On", "Vibrate Label: Vibrate On");
		Run("tap Rate", "wait 1");
		// Rate opens a URL made from the configured store app id, and the log shows exactly that
		// id.
		Assert.True(Logged("Open URL: " + Configure.instance.googleStoreAppID));
		Run("tap Back", "wait 1");
		AssertShows("== Main ==");
	}

	[Fact]
	public void SoundAndVibrateOffPlayNothing()
	{
		// Off from the start; each is turned on and off again, then the player walks on
		Run("tap Options", "wait 1", "tap Sound", "wait 1", "tap Sound", "wait 1", "tap Vibrate", "wait 1", "tap Vibrate", "wait 1");
		AssertShows("Sound Label: Sound Off", "Vibrate Label: Vibrate Off");
		Run("tap Back", "wait 1", "tap Shop", "wait 1", "tap Back", "wait 1");
		// Only the click as sound went on, only the shake as vibrate went on
		Assert.Single(Engine.Log, l => l.StartsWith("Sound:"));
		Assert.Single(Engine.Log, l => l == "Vibrate");
	}

	[Fact]
	public void LeaderboardSignsInFirstThenShowsTheBestReportedScore()
	{
		Run("tap Options", "wait 1", "tap Leaderboard", "wait 1");
		// The first leaderboard tap signs in and shows an empty board. Spelling ZORBIN then solves
		// logo 1/1, three Backs reach the main menu, and the board reports a best score of 1.
		Assert.True(Logged("Leaderboard YOUR_LEADERBOARD_ID: no scores"));
		// Signed in now, so the solved logo's score reaches the board
		Run("tap Back", "wait 1");
		OpenLogo(1, 1);
		Spell("ZORBIN");
		Run("tap Back", "wait 1", "tap Back", "wait 1", "tap Back", "wait 1", "tap Options", "wait 1", "tap Leaderboard", "wait 1");
		Assert.True(Logged("Leaderboard YOUR_LEADERBOARD_ID: best score 1"));
	}
}
