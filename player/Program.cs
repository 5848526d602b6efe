// The start: plays the engine's part on this machine. Loads the first scene, then reads one command
// a line from standard input and prints what the screen shows instead of drawing it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Blank lines and lines starting with # are skipped. Each other command is echoed after "&gt;
	/// " before it runs, so its output follows it. An exception is printed as an error line and the
	/// loop goes on; quit or the end of input ends it.
	/// </summary>
	public static void Main () {
		Console.OutputEncoding = Encoding.UTF8;
		Engine.Boot ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#")) {
				continue;
			}
			Console.WriteLine ("> " + line);
			if (line == "quit") {
				break;
			}
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
		Engine.Quit ();
	}

	static void Run (string line) {
		// Only the first space splits, so rest keeps its spaces. For example, "type Path hello
		// world" gives rest "Path hello world", which type then splits into the path and "hello
		// world".
		string[] args = line.Split (new[] { ' ' }, 2);
		string rest = args.Length > 1 ? args[1] : "";
		switch (args[0]) {
		case "wait":
			// The invariant culture makes "0.5" mean half a second on any locale.
			Engine.Play (float.Parse (rest, CultureInfo.InvariantCulture));
			break;
		case "click":
			Engine.Click (Find (rest));
			break;
		case "drag":
			string[] d = rest.Split (' ');
			// A first token with a comma and no slash is a screen point: "drag 10,20 100 200"
			// drags from (10,20) to (100,200) with no object. Any other first token is an object
			// path, and the drag starts at that object's screen point.
			if (d[0].Contains (",") && !d[0].Contains ("/")) {
				string[] xy = d[0].Split (',');
				Engine.Drag (null, new Vector2 (Number (xy[0]), Number (xy[1])), new Vector2 (Number (d[1]), Number (d[2])));
			} else {
				GameObject go = Find (d[0]);
				Engine.Drag (go, Engine.ScreenPoint (go), new Vector2 (Number (d[1]), Number (d[2])));
			}
			break;
		case "type":
			string[] t = rest.Split (new[] { ' ' }, 2);
			// Writes the first InputField's text directly, and "type Path" alone clears it. An
			// object without an InputField makes the index throw, which is printed as an error.
			Find (t[0]).GetComponents<InputField> ()[0].text = t.Length > 1 ? t[1] : "";
			break;
		case "call":
			// At most three parts: the path, Component.Method and a single argument that may
			// contain spaces.
			Call (rest.Split (new[] { ' ' }, 3));
			break;
		case "show":
			if (rest.Length == 0) {
				foreach (Transform root in Engine.Roots) {
					Show (root, 0);
				}
			} else {
				Show (Find (rest).transform, 0);
			}
			break;
		case "pause":
			Engine.Pause (true);
			break;
		case "resume":
			Engine.Pause (false);
			// Resuming also advances one step.
			Engine.Step ();
			break;
		default:
			throw new ArgumentException ("unknown command " + args[0]);
		}
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Throwing instead of returning null makes every command report a wrong path as one error
	/// line.
	/// </summary>
	static GameObject Find (string path) {
		GameObject go = Engine.FindPath (path);
		if (go == null) {
			throw new ArgumentException ("no object at " + path);
		}
		return go;
	}

	// ボタンのクリックの代わり: 部品の public メソッドを呼ぶ
	static void Call (string[] a) {
		GameObject go = Find (a[0]);
		string[] tm = a[1].Split ('.');
		// Components are matched by their simple type name, and the first match is used.
		Component c = go.GetComponents<Component> ().FirstOrDefault (x => x.GetType ().Name == tm[0]);
		if (c == null) {
			throw new ArgumentException ("no " + tm[0] + " on " + a[0]);
		}
		// The method is chosen by name and by parameter count: one if an argument was given, none
		// otherwise. If none matches, First throws and Main prints the error.
		MethodInfo m = c.GetType ().GetMethods ().First (x => x.Name == tm[1] && x.GetParameters ().Length == (a.Length > 2 ? 1 : 0));
		object[] args = new object[0];
		if (a.Length > 2) {
			Type type = m.GetParameters ()[0].ParameterType;
			// An enum argument is parsed by its member name; other types go through
			// Convert.ChangeType with the invariant culture, so "1.5" reads as 1.5.
			args = new object[] { type.IsEnum ? Enum.Parse (type, a[2]) : Convert.ChangeType (a[2], type, CultureInfo.InvariantCulture) };
		}
		try {
			m.Invoke (c, args);
		} catch (TargetInvocationException e) {
			// An exception inside the called method is printed with its full text, and the command
			// loop goes on.
			Console.WriteLine ("[exception] " + e.InnerException);
		}
	}

	static void Show (Transform t, int depth) {
		GameObject go = t.gameObject;
		// An inactive object is skipped together with all its children.
		if (!go.activeInHierarchy) {
			return;
		}
		// Each object prints as one line: two spaces of indent per depth, the name, the screen
		// point rounded to whole pixels, and only values that differ from the default. For
		// example, "Label" at depth 2 at (12.4,-3.6) prints "    Label (12,-4)".
		StringBuilder sb = new StringBuilder (new string (' ', depth * 2) + go.name);
		Vector2 p = Engine.ScreenPoint (go);
		sb.AppendFormat (CultureInfo.InvariantCulture, " ({0:0},{1:0})", p.x, p.y);
		// Only the x scale is checked, after rounding, so 0.996 prints as "1.00" and is left out.
		string scale = t.localScale.x.ToString ("0.00", CultureInfo.InvariantCulture);
		if (scale != "1.00") {
			sb.Append (" scale=" + scale);
		}
		Text text = go.GetComponents<Text> ().FirstOrDefault ();
		if (text != null && text.enabled) {
			// Newlines are escaped so each object stays on one output line.
			sb.Append (" text=\"" + text.text.Replace ("\n", "\\n") + "\"");
			Alpha (sb, text.color);
		}
		InputField field = go.GetComponents<InputField> ().FirstOrDefault ();
		if (field != null && field.enabled) {
			sb.Append (" text=\"" + field.text.Replace ("\n", "\\n") + "\"");
		}
		Image image = go.GetComponents<Image> ().FirstOrDefault ();
		if (image != null && image.enabled) {
			sb.Append (" sprite=" + (image.sprite != null ? image.sprite.name : "none"));
			Alpha (sb, image.color);
			if (image.fillAmount < 1) {
				sb.AppendFormat (CultureInfo.InvariantCulture, " fill={0:0.00}", image.fillAmount);
			}
		}
		SpriteRenderer sprite = go.GetComponents<SpriteRenderer> ().FirstOrDefault ();
		if (sprite != null && sprite.enabled) {
			sb.Append (" sprite=" + (sprite.sprite != null ? sprite.sprite.name : "none"));
			Alpha (sb, sprite.color);
		}
		Console.WriteLine (sb);
		for (int i = 0; i < t.childCount; i++) {
			Show (t.GetChild (i), depth + 1);
		}
	}

	static void Alpha (StringBuilder sb, Color c) {
		// Alpha is printed only when it is below 1, so fully opaque colors add nothing.
		if (c.a < 1) {
			sb.AppendFormat (CultureInfo.InvariantCulture, " alpha={0:0.00}", c.a);
		}
	}
}
