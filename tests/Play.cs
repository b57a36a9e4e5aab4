using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is static (prefs, time, scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Types commands into example/'s host, as a user would, and reads what it prints.</summary>
static class Play
{
	public static readonly string[] Lap = { "enter Player CheckPoint1", "enter Player CheckPoint2", "enter Player CheckPoint3", "enter Player Finish" };
	/// <summary>The start crossing, then three laps: the fourth crossing finishes.</summary>
	public static readonly string[] Race = new[] { "enter Player Finish" }.Concat(Lap).Concat(Lap).Concat(Lap).ToArray();

	public static string Run (params string[] lines)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			foreach (var line in lines) Host.Do(line);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>Loads a scene at full speed and runs its first frame.</summary>
	public static void Load (string scene)
	{
		Time.timeScale = 1;
		Run("load " + scene, "wait 0.02");
	}

	/// <summary>Runs the lines, then `show`, as name → value.</summary>
	public static Dictionary<string, string> Show (params string[] lines)
	{
		Run(lines);
		return Run("show").Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r').Split(": ", 2)).ToDictionary(p => p[0], p => p[1]);
	}

	/// <summary>CAR crosses the Finish, which arms the waypoints, then passes WayPoint1..count.</summary>
	public static IEnumerable<string> Pass (string car, int count) =>
		Enumerable.Range(1, count).Select(i => "enter " + car + " WayPoint" + i).Prepend("enter " + car + " Finish");

	/// <summary>The player and Bot1..Bot5 pass the waypoint counts given, one digit a bot.</summary>
	public static IEnumerable<string> Standings (int player, string bots) =>
		Pass("Player", player).Concat(Enumerable.Range(0, 5).SelectMany(i => Pass("Bot" + (i + 1), bots[i] - '0')));

	public static int Interstitials (string output) => Regex.Matches(output, "interstitial shown").Count;
}
