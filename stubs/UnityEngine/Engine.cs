// Stand-in for the Unity player loop: loads the first scene and the prefab views (plain text files
// in place of Unity's scene and prefab files), plays frames of exactly 1/60 s in Unity's order, and
// takes the touches, pauses and quit that a phone would send. The start program and the tests
// drive it; the game's scripts never call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public static class Engine {
		const int DRAG_FRAMES = 6;
		internal static List<Transform> roots = new List<Transform> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		static Dictionary<string, GameObject> views = new Dictionary<string, GameObject> ();
		static Dictionary<string, Type> types;
		internal static bool reloadScene;
		/// <summary>Exceptions the scripts threw; Unity logs them and plays on, and so does this.</summary>
		public static List<Exception> exceptions = new List<Exception> ();
		public static string ViewsPath = Path.Combine (AppContext.BaseDirectory, "Views");

		/// <summary>Starts the game afresh: clears the scene and the clock, reads the save and loads the first scene.</summary>
		public static void Boot () {
			foreach (Transform t in roots.ToArray ()) {
				DestroyTree (t.gameObject);
			}
			roots.Clear ();
			destroyQueue.Clear ();
			exceptions.Clear ();
			Time.Reset ();
			Input.touches = new Touch[0];
			PlayerPrefs.Load ();
			LoadScene ();
		}

		static void LoadScene () {
			foreach (GameObject root in ReadView ("Scene", false)) {
				root.Awaken ();
			}
		}

		/// <summary>Plays one frame: Start, Update, coroutines, LateUpdate, then the destroyed objects go.</summary>
		public static void Step () {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Behaviours ()) {
				if (!m.started && Runs (m)) {
					m.started = true;
					Run (m, "Start");
				}
			}
			List<MonoBehaviour> list = Behaviours ();
			foreach (MonoBehaviour m in list) {
				if (m.started && Runs (m)) {
					Run (m, "Update");
				}
			}
			foreach (MonoBehaviour m in Behaviours ()) {
				if (Runs (m)) {
					try {
						m.RunCoroutines ();
					} catch (Exception e) {
						Report (e);
					}
				}
			}
			foreach (MonoBehaviour m in Behaviours ()) {
				if (m.started && Runs (m)) {
					Run (m, "LateUpdate");
				}
			}
			Input.touches = new Touch[0];
			ProcessDestroy ();
			if (reloadScene) {
				reloadScene = false;
				foreach (Transform t in roots.ToArray ()) {
					if (!t.gameObject.keep) {
						DestroyTree (t.gameObject);
					}
				}
				LoadScene ();
			}
		}

		/// <summary>Plays the frames of so many seconds.</summary>
		public static void Play (float seconds) {
			int frames = (int)Math.Round (seconds * 60);
			for (int i = 0; i < frames; i++) {
				Step ();
			}
		}

		/// <summary>The phone leaves (true) or comes back to (false) the game.</summary>
		public static void Pause (bool paused) {
			Broadcast ("OnApplicationPause", paused);
			if (paused) {
				PlayerPrefs.Save ();
			}
		}

		/// <summary>The game is closed, as a phone closes it.</summary>
		public static void Quit () {
			Broadcast ("OnApplicationQuit", null);
			PlayerPrefs.Save ();
		}

		/// <summary>Sets the touch that the next frame reads from Input; it is gone after that frame.</summary>
		public static void Touch (TouchPhase phase, Vector2 position, Vector2 delta) {
			Input.touches = new Touch[] { new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta } };
		}

		/// <summary>The scene's root objects, in order.</summary>
		public static Transform[] Roots { get { return roots.ToArray (); } }

		/// <summary>The object at a path from a root of the scene ("Container/Game/Area"), inactive ones too, or null.</summary>
		public static GameObject FindPath (string path) {
			string[] parts = path.Split (new[] { '/' }, 2);
			foreach (Transform root in roots) {
				if (root.name == parts[0]) {
					Transform t = parts.Length == 1 ? root : root.Find (parts[1], false);
					if (t != null) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>Where an object shows on the screen, through the main camera.</summary>
		public static Vector2 ScreenPoint (GameObject go) {
			return GameObject.Find ("Main Camera").GetComponent<Camera> ().WorldToScreenPoint (go.transform.position);
		}

		static void Send<T> (GameObject go, Action<T> handler) {
			if (go != null && go.activeInHierarchy) {
				foreach (T h in go.GetComponents<T> ()) {
					handler (h);
				}
			}
		}

		/// <summary>A touch down and up on the object, over two frames, reaching its pointer handlers.</summary>
		public static void Click (GameObject go) {
			Vector2 p = ScreenPoint (go);
			PointerEventData data = new PointerEventData { position = p, pressPosition = p };
			Touch (TouchPhase.Began, p, Vector2.zero);
			Send<IPointerDownHandler> (go, h => h.OnPointerDown (data));
			Step ();
			Touch (TouchPhase.Ended, p, Vector2.zero);
			Send<IPointerUpHandler> (go, h => h.OnPointerUp (data));
			Send<IPointerClickHandler> (go, h => h.OnPointerClick (data));
			Step ();
		}

		/// <summary>A touch at p (on the object go, if any) moved by move over six frames, then lifted.</summary>
		public static void Drag (GameObject go, Vector2 p, Vector2 move) {
			PointerEventData data = new PointerEventData { position = p, pressPosition = p };
			Touch (TouchPhase.Began, p, Vector2.zero);
			Send<IPointerDownHandler> (go, h => h.OnPointerDown (data));
			Step ();
			Vector2 step = move * (1f / DRAG_FRAMES);
			for (int i = 0; i < DRAG_FRAMES; i++) {
				p = p + step;
				data.position = p;
				data.delta = step;
				Touch (TouchPhase.Moved, p, step);
				if (i == 0) {
					Send<IBeginDragHandler> (go, h => h.OnBeginDrag (data));
				}
				Send<IDragHandler> (go, h => h.OnDrag (data));
				Step ();
			}
			Touch (TouchPhase.Ended, p, Vector2.zero);
			Send<IEndDragHandler> (go, h => h.OnEndDrag (data));
			Send<IPointerUpHandler> (go, h => h.OnPointerUp (data));
			Step ();
		}

		static void Broadcast (string method, object arg) {
			foreach (MonoBehaviour m in Behaviours ()) {
				if (Runs (m)) {
					try {
						m.Call (method, arg);
					} catch (Exception e) {
						Report (e);
					}
				}
			}
		}
		internal static void Broadcast (GameObject go, string method) {
			foreach (Component c in go.components.ToArray ()) {
				if (c.woken) {
					c.Call (method, null);
				}
			}
			foreach (Transform t in go.transform.children.ToArray ()) {
				Broadcast (t.gameObject, method);
			}
		}

		static bool Runs (MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }
		static void Run (MonoBehaviour m, string method) {
			try {
				m.Call (method, null);
			} catch (Exception e) {
				Report (e);
			}
		}
		static void Report (Exception e) {
			exceptions.Add (e);
			string at = (e.StackTrace ?? "").Split ('\n')[0].Trim ();
			Console.Error.WriteLine ("[exception] " + e.GetType ().Name + ": " + e.Message + " " + at);
		}

		internal static IEnumerable<GameObject> AllObjects () {
			List<GameObject> list = new List<GameObject> ();
			foreach (Transform t in roots.ToArray ()) {
				Collect (t, list);
			}
			return list;
		}
		static void Collect (Transform t, List<GameObject> list) {
			list.Add (t.gameObject);
			foreach (Transform c in t.children) {
				Collect (c, list);
			}
		}
		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (Transform t in roots.ToArray ()) {
				CollectActive (t, list);
			}
			return list;
		}
		static void CollectActive (Transform t, List<MonoBehaviour> list) {
			if (!t.gameObject.active) {
				return;
			}
			foreach (Component c in t.gameObject.components) {
				if (c is MonoBehaviour) {
					list.Add ((MonoBehaviour)c);
				}
			}
			foreach (Transform c in t.children) {
				CollectActive (c, list);
			}
		}

		static void ProcessDestroy () {
			while (destroyQueue.Count > 0) {
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt (0);
				if (obj == null) {
					continue;
				}
				GameObject go = obj as GameObject;
				if (go != null) {
					DestroyTree (go);
				} else {
					Component c = (Component)obj;
					if (c.woken) {
						c.Call ("OnDestroy", null);
					}
					c.destroyed = true;
					c.gameObject.components.Remove (c);
				}
			}
		}
		static void DestroyTree (GameObject go) {
			if (go.transform.parentT != null) {
				go.transform.parentT.children.Remove (go.transform);
			} else {
				roots.Remove (go.transform);
			}
			MarkDestroyed (go);
		}
		static void MarkDestroyed (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				if (c.woken && c is MonoBehaviour) {
					try {
						c.Call ("OnDestroy", null);
					} catch (Exception e) {
						Report (e);
					}
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform t in go.transform.children.ToArray ()) {
				MarkDestroyed (t.gameObject);
			}
		}

		// ---- views: the text files that stand in for the scene and the prefabs ----

		/// <summary>The prefab view at a Resources path, or null.</summary>
		internal static GameObject LoadView (string path) {
			GameObject view;
			if (!views.TryGetValue (path, out view)) {
				view = File.Exists (ViewFile (path)) ? ReadView (path, true)[0] : null;
				views[path] = view;
			}
			return view;
		}
		static string ViewFile (string path) { return Path.Combine (ViewsPath, path + ".txt"); }

		// 一行に一つ: "名前 | 部品 部品 | key=value ..."、子は2文字ずつ字下げ
		static List<GameObject> ReadView (string path, bool asset) {
			List<GameObject> rootList = new List<GameObject> ();
			List<GameObject> stack = new List<GameObject> ();
			foreach (string raw in File.ReadAllLines (ViewFile (path))) {
				if (raw.Trim ().Length == 0 || raw.TrimStart ().StartsWith ("#")) {
					continue;
				}
				int depth = (raw.Length - raw.TrimStart ().Length) / 2;
				string[] parts = raw.Trim ().Split (new[] { '|' }, 3);
				GameObject go = new GameObject (parts[0].Trim (), asset);
				// 場面のものは書いた物だけ、プレハブの写しは無いパスと部品をその場で作る
				go.fromView = asset;
				stack.RemoveRange (depth, stack.Count - depth);
				if (depth > 0) {
					go.transform.SetParent (stack[depth - 1].transform, false);
				} else {
					rootList.Add (go);
				}
				stack.Add (go);
				if (parts.Length > 1) {
					foreach (string typeName in parts[1].Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
						Component c = (Component)Activator.CreateInstance (FindType (typeName, path));
						c.gameObject = go;
						go.components.Add (c);
						BlankSprites (c);
					}
				}
				if (parts.Length > 2) {
					ReadKeys (go, parts[2]);
				}
			}
			return rootList;
		}
		static void ReadKeys (GameObject go, string keys) {
			int textAt = keys.IndexOf ("text=");
			if (textAt >= 0) {
				Part<UI.Text> (go).text = keys.Substring (textAt + 5);
				keys = keys.Substring (0, textAt);
			}
			foreach (string pair in keys.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				string[] kv = pair.Split ('=');
				float[] v = kv[1].Split (',').Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
				Vector3 vec = new Vector3 (v[0], v.Length > 1 ? v[1] : 0, v.Length > 2 ? v[2] : 0);
				switch (kv[0]) {
				case "active":
					go.active = v[0] != 0;
					break;
				case "pos":
					go.transform.localPosition = vec;
					break;
				case "scale":
					go.transform.localScale = vec;
					break;
				case "size":
					Part<BoxCollider> (go).size = vec;
					break;
				default:
					throw new InvalidDataException ("unknown view key " + kv[0]);
				}
			}
		}
		static T Part<T> (GameObject go) where T : Component { return go.GetComponent<T> () ?? go.AddComponent<T> (); }
		// 図のない public Sprite には、欄の名前の白紙の絵
		static void BlankSprites (Component c) {
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType == typeof(Sprite) && f.GetValue (c) == null) {
					f.SetValue (c, new Sprite { name = f.Name });
				}
			}
		}
		static Type FindType (string name, string view) {
			if (types == null) {
				types = new Dictionary<string, Type> ();
				foreach (string dll in new[] { "Game", "Plugins" }) {
					try {
						Assembly.Load (dll);
					} catch (Exception) {
					}
				}
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ()) {
					foreach (Type t in a.GetTypes ().Where (t => typeof(Component).IsAssignableFrom (t))) {
						types[t.Name] = t;
					}
				}
			}
			Type type;
			if (!types.TryGetValue (name, out type)) {
				throw new InvalidDataException ("view " + view + ": no component " + name);
			}
			return type;
		}
		internal static bool IsStandIn (Type type) {
			string assembly = type.Assembly.GetName ().Name;
			return assembly == "UnityEngine" || assembly == "Plugins";
		}
	}
}
