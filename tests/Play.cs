// Starts the game as the start program does, in a fresh save folder, and plays it frame by frame.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {
	public static StringWriter output;

	/// <summary>Boots the first scene in a new save folder (or the given one), with the output captured.</summary>
	public static string Boot (string dataPath = null) {
		dataPath = dataPath ?? Directory.CreateTempSubdirectory ("game-test").FullName;
		Environment.SetEnvironmentVariable ("GAME_DATA_PATH", dataPath);
		output = new StringWriter ();
		Console.SetOut (output);
		UnityEngine.Random.InitState (1);
		Engine.Boot ();
		return dataPath;
	}

	/// <summary>Boots a new save holding these ints ("key", value, ...), as a save left by earlier play.</summary>
	public static string BootSaved (params object[] ints) {
		string dir = Boot ();
		for (int i = 0; i < ints.Length; i += 2) {
			PlayerPrefs.SetInt ((string)ints[i], (int)ints[i + 1]);
		}
		PlayerPrefs.Save ();
		return Boot (dir);
	}

	/// <summary>Boots a save past the first prologue (and holding these ints too): the game, in play.</summary>
	public static Area Resume (params object[] ints) {
		object[] all = new object[ints.Length + 2];
		all[0] = "proStory0";
		all[1] = 1;
		ints.CopyTo (all, 2);
		BootSaved (all);
		Wait (8);
		return Get<Area> ("Container/Game/Area");
	}

	public static void Wait (float seconds) { Engine.Play (seconds); }

	/// <summary>Boots a new save and plays on to the first chapter's game, in play.</summary>
	public static Area ToGame () {
		Boot ();
		Wait (5);
		Get<Story> ("Container/Story").ProStoryTutorialSkip ();
		Wait (4);
		return Get<Area> ("Container/Game/Area");
	}

	public static void Click (string path) { Engine.Click (Find (path)); }

	public static void Drag (string path, float dx, float dy) {
		Engine.Drag (Find (path), Engine.ScreenPoint (Find (path)), new Vector2 (dx, dy));
	}

	public static GameObject Find (string path) { return Engine.FindPath (path); }

	public static T Get<T> (string path) where T : Component { return Find (path).GetComponents<T> ()[0]; }

	/// <summary>What was printed since the last call.</summary>
	public static string Printed () {
		string s = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return s;
	}
}
