using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Launches of the example's scene, sharing one settings file, run on typed commands.
public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName ();

	protected const string Start = "click Click_Start true";

	// Launches the game with these cameras, runs the commands, and returns what it printed; each
	// show's print begins with "open: ".
	protected string LaunchWith (string camera, params string[] commands)
	{
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			PlayerPrefs.path = prefs;
			Scene.Build (camera);
			foreach (var command in commands)
				Scene.Command (command);
		} finally {
			Console.SetOut (console);
			InterstitialAd.failLoadsWith = null;
		}
		return output.ToString ();
	}

	protected string Launch (params string[] commands) => LaunchWith ("back", commands);

	// The prints of each show, in order.
	protected static string[] Shows (string output) => output.Split ("open: ").Skip (1).ToArray ();

	// Taps as fast as the reload lets, for about as many seconds.
	protected static string[] Taps (int seconds) => Enumerable.Repeat (new[] { "tap", "wait 0.1" }, seconds * 60 / 7).SelectMany (c => c).ToArray ();

	protected static string[] Then (params object[] commands) => commands.SelectMany (c => c as string[] ?? new[] { (string)c }).ToArray ();

	public void Dispose () => File.Delete (prefs);
}
