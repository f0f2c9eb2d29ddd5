/*
 * Tests each job by launching the example's scene through Play, running typed commands, and
 * matching substrings of what it prints. Shows splits that print at each "open: ", so each element
 * holds one show's print followed by everything the later commands print up to the next show.
 * Several launches in one test share the settings file Play creates per instance, which is how the
 * sound and targeted-ads tests see settings carried into the next launch.
 * InterstitialAd.failLoadsWith is static and is reset to null by Play after every launch.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Xunit;

// One test a job of shared/JOBS.md, through the example's scene and commands.
public class JobTests : Play
{
	/// <summary>
	/// The end screen may print any one of these words, so the end-screen test accepts whichever
	/// appears.
	/// </summary>
	static readonly string[] Praise = { "NICE ONE", "WELL DONE", "WELL PLAYED", "SHARPSHOOTER", "SNIPER", "DEAD EYE" };

	[Fact]
	public void Launch_restores_the_settings_parks_the_gui_loads_the_ads_and_fades_the_logos ()
	{
		// Shows here fall at 0, 0 (after opening options), 1.1, 3.1 and 8.1 seconds after launch.
		// The logo alphas are checked at each of these times.
		var output = Launch ("show", "click Click_Options", "show", "wait 1.1", "show", "wait 2", "show", "wait 5", "show");
		var shows = Shows (output);
		// The ad loads happen before the first show, so they are matched in the whole output
		// rather than in one show.
		Assert.Contains ("ads initialised: YOUR_ADMOB_APP_ID\n", output);
		Assert.Contains ("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loads: request\nAd loaded", output);
		Assert.Contains ("banner YOUR_BANNER_AD_UNIT_ID loads: request\nbanner hidden\n", output);
		Assert.StartsWith ("startScreen, gdprScreen_1, startTargets\n", shows [0]);
		// The doubled backslash matches a backslash followed by n in the print, not a line break.
		Assert.Contains ("highscore: HIGHSCORE\\n0\n", shows [0]);
		Assert.Contains ("topBanner at (0, 1340, 0)\nbottomBanner at (0, -1340, 0)\nmidText at (1080, 0, 0)\n", shows [0]);
		Assert.Contains ("splashLogo: alpha 1\nlogo: alpha 0\n", shows [0]);
		Assert.Contains ("soundLabel: TURN SOUND OFF\ngdprLabel: TURN TARGETED ADS OFF\n", shows [1]);
		Assert.Contains ("logo: alpha 1\n", shows [2]);
		Assert.Contains ("splashLogo: alpha 1\nlogo: alpha 0\n", shows [3]);
		Assert.DoesNotContain ("splashLogo", shows [4]);
	}

	[Fact]
	public void Camera_backdrop_fits_and_turns_a_back_camera_and_flips_a_mirrored_one ()
	{
		// The backdrop is still unfitted at launch (aspect 0) and is fitted by 5.1 s. The mirrored
		// launch is still unfitted at 4.9 s, and at 5.1 s its uvRect is flipped to a height of -1.
		var back = Shows (LaunchWith ("back", "show", "wait 5.1", "show"));
		Assert.Contains ("background: back camera playing, aspect 0, angles (0, 0, 0)", back [0]);
		Assert.Contains ("background: back camera playing, aspect 0.5625, angles (0, 0, 270), uvRect (0, 0, 1, 1), scale (1, 1, 1)", back [1]);
		var mirrored = LaunchWith ("mirrored", "wait 4.9", "show", "wait 0.2", "show");
		Assert.Contains ("aspect 0, angles (0, 0, 0), uvRect (0, 0, 1, 1)", Shows (mirrored) [0]);
		Assert.Contains ("Camera is vertically mirrored", mirrored);
		Assert.Contains ("aspect 0.5625, angles (0, 0, 270), uvRect (0, 1, 1, -1), scale (1, 1, 1)", Shows (mirrored) [1]);
	}

	/// <summary>
	/// The theory runs once with no camera and once with only a front camera, and the round must
	/// still start.
	/// </summary>
	[Theory]
	[InlineData ("none", "No camera detected")]
	[InlineData ("front", "No back camera")]
	public void Camera_backdrop_without_a_back_camera_says_so_and_the_game_goes_on (string cameras, string message)
	{
		var output = LaunchWith (cameras, Start, "tap", "wait 0.5", "show");
		Assert.Contains (message + "\n", output);
		Assert.Contains ("midText: READY...", output);
		Assert.Contains ("background: none", output);
	}

	[Fact]
	public void Aim_pitches_and_turns_the_view_shots_follow_it_and_tilt_prompts_show_in_a_round ()
	{
		// Show 0 comes after a 0.3 tilt and show 3 after a -0.3 tilt, and 333 is 27 below 360.
		// Shows 4 and 5 follow a turn to each side and back before a tap, and only the second tap
		// brings READY.
		var shows = Shows (Launch ("tilt 0.3 0", "wait 1", "show", Start, "wait 0.1", "show", "tilt 0 0", "wait 1", "show", "tilt -0.3 0", "wait 1", "show",
			"tilt 0 0.5", "wait 1", "tilt 0 0", "wait 1", "tap", "wait 0.5", "show", "tilt 0 -0.5", "wait 1", "tilt 0 0", "wait 1", "tap", "wait 0.5", "show"));
		Assert.StartsWith ("startScreen, gdprScreen_1, startTargets\n", shows [0]);
		Assert.Contains ("view: (333, 0, 0)\n", shows [0]);
		Assert.StartsWith ("gdprScreen_1, tiltDown, startTargets", shows [1]);
		Assert.StartsWith ("gdprScreen_1, startTargets", shows [2]);
		Assert.StartsWith ("gdprScreen_1, tiltUp, startTargets", shows [3]);
		Assert.Contains ("view: (27, 0, 0)\n", shows [3]);
		Assert.DoesNotContain ("READY", shows [4]);
		Assert.Contains ("midText: READY...", shows [5]);
	}

	[Fact]
	public void Start_a_round_slides_the_banner_in_shows_the_ad_banner_and_lets_taps_shoot ()
	{
		// Show 0 has no sound even though a tap follows it, because that tap comes before Start.
		// The click and banner lines in show 1 come from the Start click that follows it, and the
		// shot sound in show 2 comes from the tap after it.
		var shows = Shows (Launch ("show", "tap", "wait 0.5", "show", Start, "wait 0.3", "show", "tap", "wait 0.1", "show"));
		Assert.DoesNotContain ("sound:", shows [0]);
		Assert.Contains ("shots: 0", shows [1]);
		Assert.Contains ("\nsound: click\nbanner shows\n", shows [1]);
		Assert.StartsWith ("gdprScreen_1, startTargets, title5, title6\n", shows [2]);
		Assert.Contains ("topBanner at (0, 860, 0)", shows [2]);
		Assert.Contains ("\nsound: shot\n", shows [2]);
		Assert.Contains ("shots: 1", shows [3]);
	}

	[Fact]
	public void Shoot_fires_at_the_aim_with_a_sound_once_a_tenth_of_a_second_and_not_with_options_open ()
	{
		// Two taps with no wait give one shot sound. After 0.1 s a tap fires, and a tap made while
		// options are open adds nothing, so show 1 has one shot and a click.
		var shows = Shows (Launch (Start, "show", "tap", "tap", "show", "wait 0.1", "tap", "click Click_Options", "tap", "wait 0.2", "show"));
		Assert.Equal (1, shows [0].Split ("sound: shot").Length - 1);
		Assert.Contains ("shots: 1", shows [1]);
		Assert.Equal (1, shows [1].Split ("sound: shot").Length - 1);
		Assert.Contains ("sound: click", shows [1]);
		Assert.Contains ("shots: 2", shows [2]);
		Assert.Contains ("midText: READY...", shows [2]);
	}

	[Fact]
	public void Shooting_the_start_target_says_ready_hides_the_start_and_throws_a_target_then_one_every_five_seconds ()
	{
		// The shows fall 0.5, 1.5, 1.7, 6.6 and 6.8 s after the tap. The Select maps each show
		// after the first to 0, 1 or, for anything else, 2 targets, so the counts step at 1.5–1.7
		// s and 6.6–6.8 s.
		var shows = Shows (Launch (Start, "tap", "wait 0.5", "show", "wait 1", "show", "wait 0.2", "show", "wait 4.9", "show", "wait 0.2", "show"));
		Assert.StartsWith ("gdprScreen_1\n", shows [0]);
		Assert.Contains ("midText: READY...\n", shows [0]);
		Assert.Contains ("midText at (0, 0, 0)", shows [0]);
		Assert.Contains ("targets: 0, shots: 1, bursts: 1", shows [0]);
		Assert.Contains ("midText at (1080, 0, 0)", shows [3]);
		Assert.Equal (new[] { 0, 1, 1, 2 }, shows.Skip (1).Select (s => s.Contains ("targets: 0") ? 0 : s.Contains ("targets: 1") ? 1 : 2));
	}

	[Fact]
	public void A_target_fills_the_bar_and_counts_as_missed_at_eight_seconds ()
	{
		// Shows at 2.7, 8.9 and 10.9 s after the tap: the life is still held at 8.9 s and lost by
		// 10.9 s.
		var shows = Shows (Launch (Start, "tap", "wait 2.7", "show", "wait 6.2", "show", "wait 2", "show"));
		Assert.Contains ("lives: 5, fill: 0.13", shows [0]);
		Assert.Contains ("lives: 5", shows [1]);
		Assert.Contains ("lives: 4", shows [2]);
		Assert.Contains ("brokenLife4: alpha 0, scale 1.05", shows [2]);
		Assert.Contains ("targets: 1, shots: 0, bursts: 0", shows [2]);
	}

	[Fact]
	public void A_shot_that_meets_a_target_bursts_it_with_the_smash_sound_and_scores ()
	{
		// Then flattens the array from Taps into the command list. Taps (3) gives 3 * 60 / 7 = 25
		// tap-and-wait pairs, 2.5 s in all.
		var shows = Shows (Launch (Then (Start, "tap", "wait 1.5", "show", Taps (3), "show")));
		Assert.Contains ("score: 0\n", shows [0]);
		Assert.Contains ("sound: smash", shows [0]);
		Assert.Contains ("score: 1\nlives: 5, fill: 0.00", shows [1]);
		Assert.Contains ("targets: 0", shows [1]);
	}

	[Fact]
	public void Missing_every_life_ends_the_round_and_counts_out_the_end_screen ()
	{
		// Lives are down to one 25 s after the tap, and 8 s later the round is over with the
		// single start shot counted.
		var shows = Shows (Launch (Start, "tap", "wait 25", "show", "wait 8", "show"));
		Assert.Contains ("midText: LAST\\nLIFE\n", shows [0]);
		Assert.Contains ("lives: 1", shows [0]);
		Assert.Contains ("banner hidden", shows [0]);
		Assert.StartsWith ("endScreen, praisePanel, gdprScreen_1\n", shows [1]);
		Assert.Contains ("hits: 0\nshots: 1\naccuracy: 0%\ntotal: 0\n", shows [1]);
		Assert.Contains (Praise, word => shows [1].Contains ("praise: " + word + "\n"));
		Assert.Contains ("lives: 0", shows [1]);
		Assert.Contains ("topBanner at (0, 1340, 0)", shows [1]);
		Assert.Contains ("targets: 0", shows [1]);
	}

	[Fact]
	public void Play_again_shows_the_ad_and_resets_the_round_when_it_closes ()
	{
		// Show 0's print also holds the output of the ShowAd click after it: the interstitial,
		// banner, destroy and reload. The second launch clicks after lives reach 0 and checks that
		// the targets are gone 3 s on.
		var shows = Shows (Launch (Start, "tap", "wait 10", "show", "click Click_ShowAd", "show"));
		Assert.Contains ("lives: 4", shows [0]);
		Assert.Contains ("\ninterstitial shows\nbanner shows\ninterstitial destroyed\nAttempting to load Ad\ninterstitial YOUR_INTERSTITIAL_AD_UNIT_ID loads: request\nAd loaded", shows [0]);
		Assert.StartsWith ("gdprScreen_1, startTargets, title5\n", shows [1]);
		Assert.Contains ("score: 0\nlives: 5, fill: 0.00", shows [1]);
		var soon = Shows (Launch (Start, "tap", "wait 29.7", "show", "click Click_ShowAd", "wait 3", "show"));
		Assert.Contains ("lives: 0", soon [0]);
		Assert.Contains ("targets: 0", soon [1]);
	}

	[Fact]
	public void Play_again_without_a_loaded_ad_loads_one_and_resets_at_once ()
	{
		// The flag is set before the launch so every interstitial load in it fails; Play clears it
		// afterwards.
		InterstitialAd.failLoadsWith = "no fill";
		var shows = Shows (Launch (Start, "tap", "wait 10", "show", "click Click_ShowAd", "show"));
		Assert.Contains ("\nNo ad found\ninterstitial destroyed\nAttempting to load Ad\ninterstitial YOUR_INTERSTITIAL_AD_UNIT_ID loads: request\nAd failed: no fill\n", shows [0]);
		Assert.DoesNotContain ("interstitial shows", shows [0]);
		Assert.Contains ("lives: 5", shows [1]);
	}

	[Fact]
	public void Options_open_and_close_with_a_click_and_close_closes_the_screen_it_is_given ()
	{
		// The third click passes gdprScreen_1 as the screen to close, and only that screen leaves
		// the list.
		var shows = Shows (Launch ("click Click_Options", "show", "click Click_Options", "show", "click Click_Close gdprScreen_1", "show"));
		Assert.StartsWith ("startScreen, optionScreen, gdprScreen_1,", shows [0]);
		Assert.Contains ("sound: click", shows [0]);
		Assert.StartsWith ("startScreen, gdprScreen_1,", shows [1]);
		Assert.StartsWith ("startScreen, startTargets\n", shows [2]);
	}

	[Fact]
	public void Sound_off_is_silent_and_kept_for_the_next_launch_and_on_plays_the_click ()
	{
		// The first launch turns sound off and saves it. The next launch's print before its first
		// show has no sound line, then turning sound back on plays the click.
		var off = Launch ("click Click_Sound", "click Click_Options", "show");
		Assert.DoesNotContain ("sound:", off);
		Assert.Contains ("soundLabel: TURN SOUND ON", off);
		var next = Launch ("click Click_Options", "show", "click Click_Sound", "show");
		Assert.DoesNotContain ("sound:", next.Split ("open: ") [0]);
		Assert.Contains ("soundLabel: TURN SOUND ON", Shows (next) [0]);
		Assert.Contains ("\nsound: click\n", Shows (next) [0]);
		Assert.Contains ("soundLabel: TURN SOUND OFF", Shows (next) [1]);
	}

	[Fact]
	public void Targeted_ads_opt_out_after_confirming_asks_for_non_personalised_ads_and_opts_back_in_with_one_tap ()
	{
		// Opting out takes two clicks: false opens gdprScreen_2 to confirm and true applies the
		// opt-out. Later requests carry npa=1.
		var optOut = Launch ("click Click_Options", "click Click_GDPR false", "show", "click Click_GDPR true", "show", "click Click_ShowAd");
		var shows = Shows (optOut);
		Assert.Contains ("optionScreen, gdprScreen_1, gdprScreen_2,", shows [0]);
		Assert.Contains ("\nChartboost restricts data collection: True\nUnity Ads GDPR consent: False\n", shows [0]);
		Assert.DoesNotContain ("gdprScreen_2", shows [1].Split ('\n') [0]);
		Assert.Contains ("gdprLabel: TURN TARGETED ADS ON", shows [1]);
		Assert.Contains ("loads: request npa=1", shows [1]);
		// The opt-out saved by the first launch is applied before the first show. One false click
		// then opts back in without the confirm screen.
		var next = Launch ("click Click_Options", "show", "click Click_GDPR false", "show");
		Assert.Contains ("Unity Ads GDPR consent: False\n", next.Split ("open: ") [0]);
		Assert.Contains ("interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loads: request npa=1", next);
		Assert.Contains ("banner YOUR_BANNER_AD_UNIT_ID loads: request npa=1", next);
		Assert.Contains ("\nChartboost restricts data collection: False\nUnity Ads GDPR consent: True\n", Shows (next) [0]);
		Assert.Contains ("gdprLabel: TURN TARGETED ADS OFF", Shows (next) [1]);
		Assert.DoesNotContain ("gdprScreen_2", Shows (next) [1].Split ('\n') [0]);
	}

	[Fact]
	public void Links_open_the_store_the_games_the_privacy_page_and_facebook_with_its_web_fallback ()
	{
		// Game indices 7 and -1 open nothing here, and index 6 opens the same store page as Rate.
		// The Facebook fallback appears after the first click and after the click that follows a
		// pause and resume, but not after the click that is itself followed by a pause.
		var output = Launch ("click Click_Rate", "click Click_Game 0", "click Click_Game 6", "click Click_Game 7", "click Click_Game -1", "click Click_PrivacyPolicy",
			"click Click_FB", "wait 1.1", "show", "click Click_FB", "pause", "resume", "wait 1.1", "show",
			"pause", "resume", "click Click_FB", "wait 1.1", "show");
		Assert.Contains ("open market://details?id=com.example.arshooter\nsound: click\nopen market://details?id=com.example.rwc\n"
			+ "sound: click\nopen market://details?id=com.example.arshooter\nsound: click\nsound: click\nsound: click\nopen http://studio.example/privacy-policy\n"
			+ "sound: click\nopen fb://page/000000000000000\nopen https://www.facebook.com/examplestudio\n", output);
		Assert.Contains ("\nopen fb://page/000000000000000\n", Shows (output) [0]);
		Assert.DoesNotContain ("facebook.com", Shows (output) [0]);
		Assert.Contains ("\nopen https://www.facebook.com/examplestudio\n", Shows (output) [1]);
	}

	[Fact]
	public void Clean_up_removes_bursts_after_a_second_and_shots_after_three ()
	{
		// Shows at 0.3, 1.3 and 3.3 s after the tap: bursts go between the first two and shots
		// between the last two.
		var shows = Shows (Launch (Start, "tap", "wait 0.3", "show", "wait 1", "show", "wait 2", "show"));
		Assert.Contains ("shots: 1, bursts: 1", shows [0]);
		Assert.Contains ("shots: 1, bursts: 0", shows [1]);
		Assert.Contains ("shots: 0, bursts: 0", shows [2]);
	}

	[Fact]
	public void Load_ad_plays_the_click ()
	{
		// The click follows the first show, so it is matched in that show's print.
		Assert.Contains ("\nsound: click\n", Shows (Launch ("show", "click Click_LoadAd")) [0]);
	}
}
