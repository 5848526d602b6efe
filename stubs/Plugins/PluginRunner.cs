// Stand-in helper shared by the plug-in stand-ins (no vendor code): the native services answer on a
// later frame, never inside the call, so their answers wait here and run in the next frame's Update of
// a hidden object that survives scene loads. Print writes one line for an outward act.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginRunner : MonoBehaviour {
	static PluginRunner runner;
	static List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>> ();

	internal static void Later (Action action) {
		if (runner == null) {
			GameObject go = new GameObject ("PluginRunner");
			DontDestroyOnLoad (go);
			runner = go.AddComponent<PluginRunner> ();
		}
		queue.Add (new KeyValuePair<int, Action> (Time.frameCount, action));
	}

	internal static void Print (string line) {
		Console.WriteLine (line.Replace ("\n", "\\n"));
	}

	/// <summary>Drops the answers still waiting (for tests that start the game afresh).</summary>
	public static void ResetForTest () {
		queue.Clear ();
	}

	// Runs what was queued before this frame; one that throws leaves the rest for the next frame.
	void Update () {
		int frame = Time.frameCount;
		for (int i = 0; i < queue.Count;) {
			if (queue[i].Key == frame) {
				i++;
				continue;
			}
			Action action = queue[i].Value;
			queue.RemoveAt (i);
			action ();
		}
	}
}
