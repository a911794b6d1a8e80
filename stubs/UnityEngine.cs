// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms), which cannot be had here:
// only the members that the scripts and the start call. It renders nothing; a sound played or a request
// to Play Games through Social prints one line saying what was asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Component
	{
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component { }

	public class GameObject
	{
		readonly List<Component> components = new List<Component>();
		public string name;
		public bool activeSelf { get; private set; } = true;
		public Transform transform = new Transform();

		public GameObject(string name) { this.name = name; }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, adding a component calls no Awake, so the start sends Awake itself.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the method of that name on each of the object's components that has one, as the engine sends its messages.
		public void SendMessage(string methodName)
		{
			// A message that no component receives is skipped silently here, whereas Unity by
			// default logs an error.
			foreach (var component in components)
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform
	{
		public Vector2 position;

		public void Translate(Vector2 translation)
		{
			position.x += translation.x;
			position.y += translation.y;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 down => new Vector2(0, -1);

		public static Vector2 operator *(Vector2 vector, float factor) => new Vector2(vector.x * factor, vector.y * factor);
	}

	public class AudioSource : Component
	{
		public void Play() { Console.WriteLine($"[Audio] {gameObject.name} played"); }
	}

	// Kept in a file beside the program, so that progress outlives the program as it does on the phone.
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static readonly Dictionary<string, string> prefs =
			File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

		static void Set(string key, string value)
		{
			prefs[key] = value;
			// Every set goes to the file at once, while Unity writes on Save or on quit.
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key) => prefs.TryGetValue(key, out var value) ? int.Parse(value) : 0;
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) => prefs.TryGetValue(key, out var value) ? value : "";

		public static void DeleteAll()
		{
			prefs.Clear();
			File.Delete(file);
		}
	}

	// Writes and reads an object's public fields, as the engine does.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fields);
	}

	// Requests to Play Games, the platform that the game activates for Social.
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine($"[Play Games] score {score} reported to {board}");
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine($"[Play Games] achievement {achievementID} at {progress}%");
			callback(true);
		}

		public static void ShowAchievementsUI() { Console.WriteLine("[Play Games] achievements screen opened"); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("[Play Games] player signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
