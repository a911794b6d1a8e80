/*
 * Exercises the game end to end under xUnit. Each test builds a fresh scene with Game.Launch,
 * drives it through Game.Act, Game.Send or direct SendMessage calls, then checks Game.Screen, the
 * saved PlayerPrefs values and the exact lines printed. The constructor wipes the store and points
 * Console at a private writer, so a test sees only its own saves and output. Clear empties that
 * writer between phases, so later checks count only what followed it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the static PlayerPrefs and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the start's own scene and messages, from a clean PlayerPrefs;
// what the stand-ins were asked is read from the lines they print.
public class GameTests
{
	/// <summary>
	/// xUnit creates a new class instance for every test, so each test gets its own empty writer.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Without this, values saved by an earlier test, such as a count of 51, would carry into
		// the next Launch and break the exact screens expected.
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	/// <summary>
	/// Dropping empty entries keeps the newline after the last WriteLine from producing a blank
	/// final line.
	/// </summary>
	string[] Lines() => output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

	int Count(string line) => Lines().Count(printed => printed == line);

	/// <summary>
	/// Empties the buffer in place, so Console keeps writing into the same writer.
	/// </summary>
	void Clear() { output.GetStringBuilder().Clear(); }

	// A tap as the start sends it: the moved object goes down by the distance while pressed and back when released.
	void AssertTap(GameObject button, GameObject moved, float distance, params string[] printed)
	{
		Clear();
		button.SendMessage("OnMouseDown");
		// Checked between messages, so the press and the release are each seen on their own, with
		// exact float equality.
		Assert.Equal(-distance, moved.transform.position.y);
		button.SendMessage("OnMouseUp");
		Assert.Equal(0f, moved.transform.position.y);
		button.SendMessage("OnMouseUpAsButton");
		// Compares everything the three messages printed since Clear, in order and with no extra
		// line.
		Assert.Equal(printed, Lines());
	}

	[Fact]
	public void A_first_launch_saves_an_empty_start_and_starts_the_services()
	{
		Game.Launch();
		Assert.True(PlayerPrefs.HasKey("cv"));
		Assert.Equal(0, PlayerPrefs.GetInt("cv"));
		// The saved value is JSON with one field, Aciv, holding 15 false entries.
		Assert.Equal("{\"Aciv\":[" + string.Join(",", Enumerable.Repeat("false", 15)) + "]}", PlayerPrefs.GetString("sv"));
		Assert.Equal(new[] {
			"[Play Games] platform activated",
			"[Play Games] player signed in",
			"[Mobile Ads] banner BANNER_AD_UNIT_ID loaded at the Bottom",
			"[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID loaded" }, Lines());
	}

	[Fact]
	public void A_tap_moves_the_button_plays_its_sounds_and_saves_and_reports_the_count()
	{
		var scene = Game.Launch();
		// Here the moved object is the score button itself, by 0.06.
		AssertTap(scene[0], scene[0], 0.06f, "[Audio] RedSound played", "[Audio] GreenSound played", "[Play Games] score 1 reported to LEADERBOARD_ID");
		Game.Send(scene, "FixedUpdate");
		Assert.Equal("score: 1 | ads button: shown | great panel: hidden | next button: hidden", Game.Screen(scene));
		Assert.Equal(1, PlayerPrefs.GetInt("cv"));

		// Taps 2 to 49 run here; the Clear after them means the next counts cover only tap 50 and
		// its FixedUpdate.
		Game.Act(scene, "score 48");
		Clear();
		Game.Act(scene, "score");
		Assert.Equal(1, Count("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID loaded"));
		Assert.Equal(1, Count("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID destroyed"));
	}

	[Fact]
	public void Reaching_50_unlocks_the_first_achievement_with_its_panel()
	{
		var scene = Game.Launch();
		var score = scene[0].GetComponent<Score>();
		Game.Act(scene, "score 30");
		// Thirty taps, each followed by a FixedUpdate, are expected to print two loads. The extra
		// FixedUpdate below must not add a third.
		Assert.Equal(2, Count("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID loaded"));
		Game.Send(scene, "FixedUpdate");
		Assert.Equal(2, Count("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID loaded"));
		Assert.Equal(1, Count("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID destroyed"));
		Game.Act(scene, "score 20");
		Assert.Equal("score: 50 | ads button: shown | great panel: 2000 XP! | next button: shown", Game.Screen(scene));
		Assert.True(score.Stars.activeSelf);
		Assert.True(score.stj.Aciv[14]);
		Assert.Equal(1, Count("[Audio] XpSound played"));
		Assert.Equal(1, Count("[Play Games] achievement ACHIEVEMENT_14_ID at 100%"));
	}

	[Fact]
	public void The_next_button_hides_the_panel_and_shows_the_interstitial()
	{
		var scene = Game.Launch();
		Game.Act(scene, "ads");
		Clear();
		Game.Act(scene, "next");
		Assert.Equal("score: 200 | ads button: shown | great panel: hidden | next button: hidden", Game.Screen(scene));
		Assert.False(scene[0].GetComponent<Score>().Stars.activeSelf);
		Assert.Contains("[Mobile Ads] interstitial INTERSTITIAL_AD_UNIT_ID shown", Lines());
	}

	[Fact]
	public void A_rewarded_video_watched_to_the_end_adds_200()
	{
		var scene = Game.Launch();
		Clear();
		Game.Act(scene, "ads");
		// One ads action takes the count from 0 to 200 at once, in the component and in the saved
		// cv.
		Assert.Equal(200, scene[0].GetComponent<Score>().count);
		Assert.Equal(200, PlayerPrefs.GetInt("cv"));
		Assert.StartsWith("score: 200 | ads button: shown", Game.Screen(scene));
		// Take(2) checks only the first two lines, so later lines from the same action go
		// unchecked.
		Assert.Equal(new[] { "[Audio] ClickSound played", "[Unity Ads] rewardedVideo watched to the end" }, Lines().Take(2));
	}

	[Fact]
	public void A_restart_brings_back_the_count_and_the_unlocked_achievements()
	{
		// That scene is dropped after 51 taps; the second Launch reads the same saved store, which
		// brings the 51 back.
		Game.Act(Game.Launch(), "score 51");
		var scene = Game.Launch();
		Clear();
		Game.Send(scene, "FixedUpdate");
		Assert.Equal("score: 51 | ads button: shown | great panel: hidden | next button: hidden", Game.Screen(scene));
		// Only lines since Clear count: that FixedUpdate plays no XP sound but reports entry 14
		// once.
		Assert.Equal(0, Count("[Audio] XpSound played"));
		Assert.Equal(1, Count("[Play Games] achievement ACHIEVEMENT_14_ID at 100%"));
	}

	[Fact]
	public void The_leaderboard_button_opens_the_leaderboard()
	{
		var button = Game.Launch()[1];
		AssertTap(button, button.GetComponent<LeaderButton>().Back2, 0.035f, "[Audio] ClickSound played", "[Play Games] leaderboard LEADERBOARD_ID screen opened");
	}

	[Fact]
	public void The_achievements_button_opens_the_achievements()
	{
		var button = Game.Launch()[2];
		AssertTap(button, button.GetComponent<Achivementsbutton>().Back3, 0.035f, "[Audio] ClickSound played", "[Play Games] achievements screen opened");
	}

	// The unlocking rule: one step past two counts unlocks both, and each only once.
	[Fact]
	public void One_step_unlocks_each_count_it_passes_and_only_once()
	{
		var scene = Game.Launch();
		var score = scene[0].GetComponent<Score>();
		Game.Act(scene, "ads");
		// The jump from 0 to 200 passes the count for entry 14, which is 50 as above, and the
		// count for entry 1 in the same step.
		Assert.True(score.stj.Aciv[14] && score.stj.Aciv[1]);
		Assert.Equal("1000 XP!", score.Stars.GetComponent<PanelHelper>().great.text);
		Assert.Equal(2, Count("[Audio] XpSound played"));
		Game.Act(scene, "score");
		Assert.Equal(2, Count("[Audio] XpSound played"));
		// After one more tap, entry 1 is reported a second time, while XpSound stays at two plays.
		Assert.Equal(2, Count("[Play Games] achievement ACHIEVEMENT_1_ID at 100%"));
	}
}
