/*
 * Drives the duel and menu scenes by typed commands and reads the show output. The checks cover
 * which car reaching the FinishLine first picks the won or lost menu and LevelSave, when the
 * finish flag appears, which saved level picks the spawned car and the lit camera, and how many
 * interstitials print.
 */
using Xunit;
using static Play;

public class DuelTests
{
	[Theory]
	[InlineData("Car1(Clone)", "WonMenu", "1")]
	[InlineData("AICar", "LostMenu", "0")]
	public void ThePlayersFirstCrossingDecidesTheDuel (string first, string menu, string levelSave)
	{
		// Prefs are static and outlive a test, so each test sets the values it relies on.
		Run("set LevelSave 0");
		Load("duel");
		// The first entry varies; the three crossings after it must leave exactly one menu on.
		var s = Show("enter " + first + " FinishLine", "enter Car1(Clone) FinishLine", "enter AICar FinishLine", "enter Car1(Clone) FinishLine");
		Assert.Equal("on", s[menu]);
		Assert.Single(new[] { s["WonMenu"], s["LostMenu"] }, "on");
		Assert.Equal(levelSave, s["LevelSave"]);
	}

	[Fact]
	public void TheFinishFlagShowsWhenThePlayerTouchesTheLine ()
	{
		Load("duel");
		Assert.Equal("off", Show("enter AICar FinishLine")["finish"]);
		Assert.Equal("on", Show("enter Car1(Clone) FinishLine")["finish"]);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void TheUnlockedCarSpawns (int levelSave, bool car2)
	{
		Run("set LevelSave " + levelSave);
		Load("duel");
		var s = Show();
		Assert.Equal(!car2, s.ContainsKey("Car1(Clone)"));
		Assert.Equal(car2, s.ContainsKey("Car2(Clone)"));
	}

	[Theory]
	[InlineData(0, "on", "off")]
	[InlineData(1, "off", "on")]
	public void TheLevelCamerasFollowTheSavedLevel (int levelSave, string cam1, string cam2)
	{
		Run("set LevelSave " + levelSave);
		Load("menu");
		var s = Show();
		Assert.Equal(cam1, s["Cam1"]);
		Assert.Equal(cam2, s["Cam2"]);
	}

	[Fact]
	public void InterstitialsShowWhenTheDuelStartsAndDecidesWhileOneIsLoaded ()
	{
		Assert.Equal(2, Interstitials(Run("load duel")));
		Assert.Equal(1, Interstitials(Run("enter Car1(Clone) FinishLine")));
		Run("load duel");
		// Cleared after loading, because Start sets it again on each load.
		GoogleMobileAdsScript._interstitial = null;
		Assert.Equal(0, Interstitials(Run("enter Car1(Clone) FinishLine")));
	}
}
