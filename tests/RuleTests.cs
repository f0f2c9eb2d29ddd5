using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The rules that the jobs rest on, through the example's scene and commands.
public class RuleTests : Play
{
	[Fact]
	public void Throws_come_faster_from_the_tenth_counted_throw ()
	{
		// The start shot meets the start target at frame 13 and the first throw follows 1.5 s later, at
		// frame 103; the counted throws come every 5 s, so the tenth is at frame 3103 and the next 4 s on.
		var shows = Shows (Launch (Then (Start, Taps (50), "wait 1.8", "show", "wait 3.9", "show", "wait 0.1", "show")));
		Assert.Contains ("midText: GETTING\\nFASTER!\n", shows [0]);
		Assert.Contains ("score: 10\nlives: 5", shows [0]);
		Assert.Contains ("targets: 1", shows [1]);
		Assert.Contains ("targets: 2", shows [2]);
	}

	[Fact]
	public void A_better_score_is_accuracy_times_hits_saved_as_the_high_score ()
	{
		var output = Launch (Then (Start, Taps (15), "wait 36", "show"));
		var hits = int.Parse (Regex.Match (output, "hits: (\\d+)").Groups [1].Value);
		var shots = int.Parse (Regex.Match (output, "shots: (\\d+)").Groups [1].Value);
		int accuracy = (int)((float)hits / shots * 100);
		Assert.Equal (3, hits);
		Assert.Contains ($"accuracy: {accuracy}%\ntotal: {accuracy * hits}\npraise: NEW HIGHSCORE!\n", output);
		Assert.Contains ($"highscore: HIGHSCORE\\n{accuracy * hits:n0}\n", Launch ("show"));
	}

	[Fact]
	public void Launches_open_the_gdpr_screen_first_the_game_screen_every_third_and_the_rate_screen_every_fourth ()
	{
		string[] Opened () => new[] { Launch ("show"), Launch ("show"), Launch ("show") }.Select (o => Shows (o) [0].Split ('\n') [0]).ToArray ();
		Assert.Equal (new[] { "startScreen, gdprScreen_1, startTargets", "startScreen, startTargets", "startScreen, startTargets" }, Opened ());
		var fourth = Shows (Launch (Start, "show", "tap", "wait 33", "show"));
		Assert.StartsWith ("gameScreen, startTargets, title5, title6\n", fourth [0]);
		Assert.StartsWith ("endScreen, praisePanel, gameScreen, rateScreen\n", fourth [1]);
	}

	[Fact]
	public void Rating_ends_the_rate_prompts ()
	{
		Launch ("click Click_Rate");
		Launch ();
		Launch ();
		Assert.DoesNotContain ("rateScreen", Launch (Start, "tap", "wait 33", "show"));
	}
}
