// The start: plays the engine's part and no more. It builds the scene's objects and wires the scripts' fields
// as the scene would, sends Awake and Start at launch, then reads the player's actions from standard input,
// one a line (score, leader, achievements, next or ads, with an optional number of repeats), sends
// FixedUpdate after each, and prints what the screen shows after each line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// The engine's order for a tap: pressed, released, then released over the button. The tests
	/// expect the button to move down on the first message and back on the second.
	/// </summary>
	static readonly string[] tap = { "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton" };

	public static void Main(string[] args)
	{
		// The saved progress is cleared before Launch because Awake and Start read it, and a first
		// launch saves an empty start.
		if (args.Contains("--fresh"))
			PlayerPrefs.DeleteAll();
		var scene = Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Act(scene, line);
			// The screen is printed once per input line, after all of its repeats.
			Console.WriteLine(Screen(scene));
		}
	}

	// Builds the scene: the score, leaderboard and achievements buttons, and sends Awake, then Start.
	public static GameObject[] Launch()
	{
		var scoreButton = new GameObject("ScoreButton");
		var score = scoreButton.AddComponent<Score>();
		score.score = new GameObject("ScoreText").AddComponent<Text>();
		score.AdsBttn = new GameObject("AdsBttn");
		score.GreatPanel = Hidden("GreatPanel");
		score.Stars = Hidden("Stars");
		// Screen reads the panel text through the PanelHelper on Stars, not through GreatPanel.
		score.Stars.AddComponent<PanelHelper>().great = new GameObject("GreatText").AddComponent<Text>();
		score.NextBttn = Hidden("NextBttn");
		score.ClickSound = Sound("ClickSound");
		score.RedSound = Sound("RedSound");
		score.GreenSound = Sound("GreenSound");
		score.XpSound = Sound("XpSound");

		var leaderButton = new GameObject("LeaderButton");
		var leader = leaderButton.AddComponent<LeaderButton>();
		leader.Back2 = new GameObject("Back2");
		leader.ClickSound = score.ClickSound;

		var achievementsButton = new GameObject("AchievementsButton");
		var achievements = achievementsButton.AddComponent<Achivementsbutton>();
		achievements.Back3 = new GameObject("Back3");
		achievements.ClickSound = score.ClickSound;

		// Act and Screen find the buttons by index: 0 is the score, 1 the leaderboard, 2 the
		// achievements. This order must be kept.
		var scene = new[] { scoreButton, leaderButton, achievementsButton };
		// Every script gets Awake before any gets Start, as in the engine.
		Send(scene, "Awake");
		Send(scene, "Start");
		return scene;
	}

	/// <summary>
	/// These start inactive, as they do in the scene.
	/// </summary>
	static GameObject Hidden(string name)
	{
		var hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	static GameObject Sound(string name)
	{
		var sound = new GameObject(name);
		sound.AddComponent<AudioSource>();
		return sound;
	}

	static void Tap(GameObject button)
	{
		foreach (var message in tap)
			button.SendMessage(message);
	}

	public static void Send(GameObject[] scene, string message)
	{
		foreach (var gameObject in scene)
			gameObject.SendMessage(message);
	}

	// One action of the player, repeated as often as the line says, each followed by one FixedUpdate.
	public static void Act(GameObject[] scene, string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A repeat count of zero or less does nothing. A second word that is not a number makes
		// int.Parse throw.
		var repeats = words.Length > 1 ? int.Parse(words[1]) : 1;
		for (var i = 0; i < repeats; i++)
		{
			switch (words[0])
			{
				case "score": Tap(scene[0]); break;
				case "leader": Tap(scene[1]); break;
				case "achievements": Tap(scene[2]); break;
				case "next": scene[0].SendMessage("OnClickNextBttn"); break;
				case "ads": scene[0].SendMessage("OnClickAdsBttn"); break;
				// An unknown action prints the help once and stops the line, so it gets no
				// FixedUpdate even when repeats are given.
				default: Console.WriteLine("actions: score, leader, achievements, next, ads, each with an optional number of repeats"); return;
			}
			Send(scene, "FixedUpdate");
		}
	}

	public static string Screen(GameObject[] scene)
	{
		var score = scene[0].GetComponent<Score>();
		// The panel text counts only while GreatPanel is active.
		var panel = score.GreatPanel.activeSelf ? score.Stars.GetComponent<PanelHelper>().great.text : "hidden";
		return $"score: {score.score.text} | ads button: {Shows(score.AdsBttn)} | great panel: {panel} | next button: {Shows(score.NextBttn)}";
	}

	static string Shows(GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";
}
