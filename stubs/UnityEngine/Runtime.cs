// Stand-in for Unity's runtime services on an Android phone of 1080 x 1920: time, input, the
// save (PlayerPrefs), resources, the device, cameras and physics, sprites, textures and sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {
	public static class Time {
		/// <summary>
		/// Always one sixtieth of a second here; Unity measures the real length of each frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		internal static void Reset () { time = 0; frameCount = 0; }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaCarrierDataNetwork; } }
		public static string persistentDataPath {
			get {
				// Unity gives a fixed folder per app; here the GAME_DATA_PATH variable, or a
				// folder in the user profile, is used and created on every read.
				string path = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
				if (string.IsNullOrEmpty (path)) {
					path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".conveyor-game");
				}
				Directory.CreateDirectory (path);
				return path;
			}
		}
		public static void OpenURL (string url) { Console.WriteLine ("[url] " + url); }
		public static void CaptureScreenshot (string fileName) {
			// Writes a plain white PNG the size of the screen; Unity saves the rendered frame.
			File.WriteAllBytes (Path.Combine (persistentDataPath, fileName), new Texture2D (Screen.width, Screen.height).EncodeToPNG ());
		}
		/// <summary>
		/// The index is ignored and only a flag is set; Unity loads the scene with that build
		/// index.
		/// </summary>
		public static void LoadLevel (int index) { Engine.reloadScene = true; }
	}

	public static class Screen {
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string operatingSystem { get { return "Android OS 6.0 / API-23"; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine ("[log] " + message); }
	}

	// 端末に保存する値: 起動時にファイルから読み、ポーズ、終了、Save で書き戻す
	public static class PlayerPrefs {
		/// <summary>
		/// Unity keeps these in the platform's own store and loads them itself; here they live in a
		/// tab-separated text file that only Load reads.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "playerprefs.txt"); } }

		internal static void Load () {
			values.Clear ();
			if (!File.Exists (FilePath)) {
				return;
			}
			foreach (string line in File.ReadAllLines (FilePath)) {
				string[] p = line.Split ('\t');
				string value = Unescape (p[2]);
				values[Unescape (p[1])] = p[0] == "i" ? int.Parse (value) : p[0] == "f" ? float.Parse (value, CultureInfo.InvariantCulture) : (object)value;
			}
		}
		public static void Save () {
			StringBuilder sb = new StringBuilder ();
			foreach (KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float ? ((float)kv.Value).ToString ("R", CultureInfo.InvariantCulture) : kv.Value.ToString ();
				sb.Append (type + "\t" + Escape (kv.Key) + "\t" + Escape (value) + "\n");
			}
			File.WriteAllText (FilePath, sb.ToString ());
		}
		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n"); }
		static string Unescape (string s) {
			StringBuilder sb = new StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					i++;
					sb.Append (s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
				} else {
					sb.Append (s[i]);
				}
			}
			return sb.ToString ();
		}

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key) { return GetFloat (key, 0); }
		public static float GetFloat (string key, float defaultValue) { object v; return values.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { object v; return values.TryGetValue (key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value ?? ""; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches { get; internal set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get { return touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero; } }
		/// <summary>
		/// The button number is ignored and the first touch stands for the mouse; Unity tells
		/// buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp (int button) { return touches.Length > 0 && touches[0].phase == TouchPhase.Ended; }
		public static bool GetMouseButton (int button) { return touches.Length > 0 && touches[0].phase != TouchPhase.Ended; }
	}

	public class WWW {
		public string url;
		public WWW (string url) {
			this.url = url;
			Console.WriteLine ("[www] " + url);
		}
		// 何も送らないので、答えは来ない
		public bool isDone { get { return false; } }
		public string error { get { return null; } }
		public string text { get { return ""; } }
	}

	// MainManager が画面密度を聞く Android の呼び出しだけに答える (1080 x 1920 の端末で 3.0)
	public class AndroidJavaObject {
		protected string className;
		Dictionary<string, object> fields = new Dictionary<string, object> ();
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }
		public T Call<T> (string method, params object[] args) { return (T)(object)new AndroidJavaObject (className + "." + method); }
		public void Call (string method, params object[] args) {
			if (method == "getMetrics") {
				((AndroidJavaObject)args[0]).fields["density"] = 3.0f;
			}
		}
		public T Get<T> (string field) { return (T)fields[field]; }
		public T GetStatic<T> (string field) { return (T)(object)new AndroidJavaObject (className + "." + field); }
	}
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}

	public static class Resources {
		static Dictionary<string, Object> blanks = new Dictionary<string, Object> ();
		public static Object Load (string path) { return Engine.LoadView (path); }
		public static Object Load (string path, Type type) {
			if (type == typeof(GameObject)) {
				return Load (path);
			}
			Object asset;
			// Unity returns null for a path with no asset; here any path gives an empty object,
			// the same one each time for a type and path.
			if (!blanks.TryGetValue (type.Name + ":" + path, out asset)) {
				// 絵や音は無いので、パスの名前の白紙のもの
				asset = (Object)Activator.CreateInstance (type);
				asset.name = path;
				blanks[type.Name + ":" + path] = asset;
			}
			return asset;
		}
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof(T)); }
		/// <summary>
		/// Does nothing here; Unity frees assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object {
		/// <summary>
		/// Every clip lasts one second here, so a clip that does not loop stops playing one second
		/// after Play.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D () : this (64, 64) { }
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
		// 白紙の絵の本物の PNG
		public byte[] EncodeToPNG () {
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian (header, 0, width);
			BigEndian (header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk (png, "IHDR", header);
			MemoryStream data = new MemoryStream ();
			using (ZLibStream z = new ZLibStream (data, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + width * 3];
				for (int i = 1; i < row.Length; i++) {
					row[i] = 255;
				}
				for (int y = 0; y < height; y++) {
					z.Write (row, 0, row.Length);
				}
			}
			Chunk (png, "IDAT", data.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}
		static void BigEndian (byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}
		static void Chunk (Stream s, string type, byte[] data) {
			byte[] head = new byte[8];
			BigEndian (head, 0, data.Length);
			Encoding.ASCII.GetBytes (type, 0, 4, head, 4);
			s.Write (head, 0, 8);
			s.Write (data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) {
					crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			BigEndian (tail, 0, (int)~crc);
			s.Write (tail, 0, 4);
		}
	}

	// どのカメラも自分の位置を中心に、画面の50ピクセルを1単位に写す
	public class Camera : Behaviour {
		public const float PIXELS_PER_UNIT = 50f;
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) / PIXELS_PER_UNIT, c.y + (p.y - Screen.height / 2f) / PIXELS_PER_UNIT, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) * PIXELS_PER_UNIT + Screen.width / 2f, (p.y - c.y) * PIXELS_PER_UNIT + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay (Vector3 p) { return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), new Vector3 (0, 0, 1)); }
	}

	public class Canvas : Behaviour {
		// 画面のカメラの前のこの距離に置く
		internal const float PLANE_DISTANCE = 10f;
		public Camera worldCamera;
	}

	public class Collider : Component {
		public bool enabled = true;
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) { return Raycast (ray, out hit, float.MaxValue); }
		// 光線が通る一番近い BoxCollider に当たる
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			// The ray's direction is ignored: every ray runs along +z and each box is taken as
			// axis-aligned; Unity casts along the direction against every collider shape.
			hit = new RaycastHit ();
			bool found = false;
			foreach (GameObject go in Engine.AllObjects ()) {
				BoxCollider box = go.FindComponent (typeof(BoxCollider)) as BoxCollider;
				if (box == null || !box.enabled || !go.activeInHierarchy) {
					continue;
				}
				Vector3 c = go.transform.TransformPoint (box.center);
				Vector3 s = Vector3.Scale (go.transform.lossyScale, box.size);
				Vector3 half = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)) / 2;
				if (Math.Abs (ray.origin.x - c.x) > half.x || Math.Abs (ray.origin.y - c.y) > half.y || c.z + half.z < ray.origin.z) {
					continue;
				}
				float distance = Math.Max (0, c.z - half.z - ray.origin.z);
				if (distance <= maxDistance && (!found || distance < hit.distance)) {
					found = true;
					hit = new RaycastHit { collider = box, distance = distance };
				}
			}
			return found;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;
		float startedAt = -1, pausedAt = -1;
		public float time {
			get { return startedAt < 0 ? 0 : (pausedAt >= 0 ? pausedAt : Time.time) - startedAt; }
			set { startedAt = (pausedAt >= 0 ? pausedAt : Time.time) - value; }
		}
		public bool isPlaying { get { return clip != null && startedAt >= 0 && pausedAt < 0 && (loop || Time.time - startedAt < clip.length); } }
		public void Play () {
			if (clip == null) {
				return;
			}
			if (pausedAt >= 0) {
				startedAt += Time.time - pausedAt;
			} else {
				startedAt = Time.time;
			}
			pausedAt = -1;
			if (!mute) {
				Console.WriteLine ("[sound] " + clip.name);
			}
		}
		public void Stop () { startedAt = -1; pausedAt = -1; }
		public void Pause () {
			if (isPlaying) {
				pausedAt = Time.time;
			}
		}
	}
}
