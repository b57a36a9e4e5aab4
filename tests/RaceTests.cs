/*
 * Drives the race scene by typed commands and reads the show output. The checks cover lap counting
 * through checkpoints in order, the checkpoint time label, the place taken from waypoints passed,
 * the cash for that place, the best-times list, the return to the last waypoint off the road, and
 * the finish screen's texts, buttons and interstitial.
 */
using System.Globalization;
using System.Linq;
using Xunit;
using static Play;

public class RaceTests
{
	[Fact]
	public void LapsCountWithCheckpointsInOrderAndTheFourthCrossingFinishes ()
	{
		// Money starts at 100, so the 600 later is this plus the 500 shown as cash.
		Run("set Money 100");
		Load("race");
		// Two Finish crossings without checkpoints still read lap 1 of 3.
		Assert.Equal("Lap : 1/3", Show("enter Player Finish", "enter Player Finish", "wait 0.02")["lab_Lap"]);
		// CheckPoint2 out of order, then CheckPoint3 after CheckPoint1: the Finish is not armed.
		Assert.Equal("Lap : 1/3", Show("enter Player CheckPoint2", "enter Player CheckPoint1", "enter Player CheckPoint3", "enter Player Finish", "wait 0.02")["lab_Lap"]);
		// Two more laps reach 3/3 while the finish screen stays off; only the next lap turns it
		// on.
		var s = Show(Lap.Concat(Lap).Append("wait 0.02").ToArray());
		Assert.Equal("Lap : 3/3", s["lab_Lap"]);
		Assert.Equal("off", s["Finish_sprite"]);
		s = Show(Lap.Append("wait 0.02").ToArray());
		Assert.Equal("on", s["Finish_sprite"]);
		Assert.Equal("0.05", s["timeScale"]);
		Assert.Equal("600", s["Money"]);
		Assert.Equal("500", s["lab_value_cash"]);
		Assert.Matches(@"^00:00:\d+$", s["lab_value_time"]);
		// Crossing the line again after the finish pays nothing more.
		Assert.Equal("600", Show("enter Player Finish", "wait 0.02")["Money"]);
	}

	[Fact]
	public void ACheckpointInOrderShowsTheRaceTimeForOneSecond ()
	{
		Load("race");
		Assert.False(Show("enter Player CheckPoint1").ContainsKey("lab_time"));
		// Waiting 1.5 s makes 75 frames, so the label reads a time of one second.
		Assert.Matches(@"^00:01:\d+$", Show("enter Player Finish", "wait 1.5", "enter Player CheckPoint1")["lab_time"]);
		// After 0.9 s the label is still shown; 0.2 s more, 1.1 s in all, removes it.
		Assert.True(Show("wait 0.9").ContainsKey("lab_time"));
		Assert.False(Show("wait 0.2").ContainsKey("lab_time"));
	}

	[Theory]
	[InlineData(2, "32100", 3)] // ties count against the player
	[InlineData(1, "00000", 1)]
	[InlineData(1, "21111", 6)] // behind or level with every bot
	public void ThePlaceComesFromTheWaypointsPassed (int player, string bots, int place)
	{
		// For "32100" with the player at 2: Bot1, at 3, is ahead, and Bot2, at 2, ties and also
		// counts ahead, so the place is 3.
		Load("race");
		var lines = Standings(player, bots);
		Assert.Equal("Position : " + place + "/6", Show(lines.Append("wait 0.02").ToArray())["lab_Position"]);
	}

	[Theory]
	[InlineData("00000", 1400)]
	[InlineData("20000", 1100)]
	[InlineData("22000", 800)]
	[InlineData("22200", 500)]
	public void TheCashForThePlaceIsAddedToMoney (string bots, int cash)
	{
		Run("set Money 100");
		Load("race");
		var lines = Standings(1, bots);
		// The standings are set and a frame runs, then the whole race, so the finish pays for that
		// place: each bot ahead takes 300 off 1400.
		var s = Show(lines.Append("wait 0.02").Concat(Race).Append("wait 0.02").ToArray());
		Assert.Equal((100 + cash).ToString(), s["Money"]);
		Assert.Equal(cash.ToString(), s["lab_value_cash"]);
	}

	[Fact]
	public void TheRaceTimeTakesTheFirstSlowerBestTimeAndTheSlowerOnesMoveDown ()
	{
		Run("set LeaderTimes 0.5,2,3");
		Load("race");
		// The race time, rounding to 1, goes in before 2; 2 moves down and 3 drops out of the
		// three entries.
		var times = Show(Race.Prepend("wait 0.98").ToArray())["LeaderTimes"].Split(',').Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
		Assert.Equal(new[] { 0.5f, 1f, 2f }, times.Select(t => (float)System.Math.Round(t, 3)));
	}

	[Fact]
	public void ThePlayerReturnsToItsLastWaypointAfterThreeSecondsOffTheRoadOrOnR ()
	{
		Load("race");
		// Before the Finish arms them, waypoints don't count: the car stays on its own place.
		var s = Show("enter Player WayPoint1", "move Player Grass", "wait 3.1");
		// Grass is centred at (100, 0, 0), so move puts the car at (100, 1, 0), where it stays.
		Assert.Equal("(100.0, 1.0, 0.0)", s["Player at"]);
		Assert.Equal("on", s["lab_Shod"]);
		s = Show("enter Player Finish", "enter Player WayPoint1", "enter Player WayPoint3", "wait 0.02", "move Player Grass", "wait 2.9");
		Assert.Equal("(100.0, 1.0, 0.0)", s["Player at"]);
		var banner = UnityEngine.GameObject.Find("AdmobInterstitialPlugin(Clone)");
		s = Show("wait 0.2");
		// At 3.1 s off the road the car is back at (10, 1, -20), WayPoint1's position, and a new
		// banner clone replaces the old one.
		Assert.Equal("(10.0, 1.0, -20.0)", s["Player at"]);
		Assert.Equal("off", s["lab_Shod"]);
		Assert.NotSame(banner, Assert.Single(UnityEngine.GameObject.scene, g => g.name == "AdmobInterstitialPlugin(Clone)"));
		// Pressing R returns the car within the same single frame.
		Assert.Equal("(10.0, 1.0, -20.0)", Show("move Player Grass", "key R")["Player at"]);
	}

	[Fact]
	public void ABotReturnsToItsLastWaypointAfterThreeSecondsOffTheRoad ()
	{
		Load("race");
		var s = Show("enter Bot1 Finish", "enter Bot1 WayPoint1", "enter Bot1 WayPoint3", "wait 0.02", "move Bot1 Grass", "wait 2.9");
		Assert.Equal("(100.0, 1.0, 0.0)", s["Bot1 at"]);
		Assert.Equal("(10.0, 1.0, -20.0)", Show("wait 0.2")["Bot1 at"]);
	}

	[Theory]
	[InlineData("Menu", "menu")]
	[InlineData("Shop", "shop")]
	[InlineData("Restart", "race")]
	public void TheFinishScreenShowsItsTextsAndItsButtonsLoadLevels (string button, string level)
	{
		Load("race");
		var s = Show(Race.Append("wait 0.02").ToArray());
		// The labels carry Localizator's English texts.
		Assert.Equal(new[] { "Finish", "Cash", "Time", "Menu", "Shop", "Restart" },
			new[] { "lab_Finish", "lab_Cash", "lab_Time", "lab_Menu", "lab_Shop", "lab_Restart" }.Select(l => s[l]));
		Assert.Equal(level, Show("click " + button)["level"]);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void AnInterstitialIsShownAtTheFinishWhileOneIsLoaded (bool loaded, int shown)
	{
		Load("race");
		if (!loaded) GoogleMobileAdsScript._interstitial = null;
		// A crossing after the finish adds no second interstitial.
		Assert.Equal(shown, Interstitials(Run(Race.Append("enter Player Finish").ToArray())));
	}
}
