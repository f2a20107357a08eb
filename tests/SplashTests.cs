/*
 * Runs the splash scene through Game.Run commands: the two splash images show in turn, a fresh
 * profile then loads scene 30 and stores FirstEverRun as 0, a profile already holding 1 loads
 * scene 29, and a click advances before the wait is out.
 */
using Xunit;

public class SplashTests
{
	[Fact]
	public void FirstRunShowsBothImagesThenLoadsTheInstructions()
	{
		Game game = new Game();
		Assert.Contains("SplashScreen splashImages0", game.Run("show"));
		Assert.Contains("SplashScreen splashImages1", game.Run("wait 10", "show"));
		Assert.Contains("scene 30 loaded", game.Run("wait 20"));
		Assert.Contains("FirstEverRun int 0", game.Run("prefs"));
	}

	[Fact]
	public void LaterRunsLoadTheMenu()
	{
		Game game = new Game("FirstEverRun int 1\n");
		Assert.Contains("scene 29 loaded", game.Run("wait 30"));
	}

	[Fact]
	public void AClickAdvancesBeforeTheWaitIsOut()
	{
		Game game = new Game();
		Assert.Contains("SplashScreen splashImages1", game.Run("click 500,400", "wait 4", "show"));
	}
}
