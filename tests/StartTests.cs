/*
 * Checks that startup reaches the main menu, logs a banner and writes data.dat into the test's
 * data folder.
 */
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashLoadsDataRequestsAdsAndOpensMain()
	{
		AssertShows("Play Label: Play", "Multiplayer Label: Multiplayer", "Shop Label: Shop", "Options Label: Options");
		Assert.True(Logged("Banner shown"));
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataPath, "data.dat")));
	}
}
