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

	public static void Wait (float seconds) { Engine.Play (seconds); }

	public static GameObject Find (string path) { return Engine.FindPath (path); }

	public static T Get<T> (string path) where T : Component { return Find (path).GetComponents<T> ()[0]; }

	/// <summary>What was printed since the last call.</summary>
	public static string Printed () {
		string s = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return s;
	}
}
