// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with Unity's rules for null checks, activation, messages and
// coroutines. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's object model on plain objects. A destroyed flag makes objects compare equal
	/// to null, and Destroy only queues them for Engine, which removes them after the frame. Each
	/// GameObject keeps a list of components headed by its transform and, unless it is an asset,
	/// has its root transform registered in Engine.roots; SetParent moves a transform between that
	/// list and a parent's children. Becoming active in the hierarchy calls Awaken, which wakes
	/// components down the tree: each MonoBehaviour gets Awake once, then OnEnable if enabled.
	/// Messages, Awake and similar calls go through Component.Call, which finds methods by name
	/// with reflection and caches them per type.
	/// </summary>
	public class HideInInspector : Attribute { }

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !IsNull (o); }
		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && IsNull (this); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = go.Copy (null);
			copy.name = go.name + "(Clone)";
			copy.Awaken ();
			return original is GameObject ? (Object)copy : copy.GetComponent (original.GetType ());
		}
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }
		public static void DestroyObject (Object obj) { Destroy (obj); }
		public static void DontDestroyOnLoad (Object obj) {
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.keep = true;
		}
		public static Object FindObjectOfType (Type type) {
			foreach (GameObject go in Engine.AllObjects ()) {
				if (go.activeInHierarchy) {
					Component c = go.FindComponent (type);
					if (c) {
						return c;
					}
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep, asset, fromView;
		private string objName;
		public override string name { get { return objName; } set { objName = value; } }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name) : this (name, false) { }
		internal GameObject (string name, bool asset) {
			this.name = name;
			this.asset = asset;
			// Every object gets a RectTransform here, even outside a UI; in Unity a plain
			// GameObject has a Transform.
			transform = new RectTransform ();
			transform.gameObject = this;
			components.Add (transform);
			if (!asset) {
				Engine.roots.Add (transform);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) {
			if (active == value) {
				return;
			}
			bool before = activeInHierarchy;
			active = value;
			if (!before && activeInHierarchy) {
				Awaken ();
			}
			if (before && !activeInHierarchy) {
				Engine.Broadcast (this, "OnDisable");
			}
		}
		// 有効になった時の Awake と OnEnable (子も含む)
		internal void Awaken () {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray ()) {
				c.Wake ();
			}
			foreach (Transform t in transform.children.ToArray ()) {
				t.gameObject.Awaken ();
			}
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }
		public Component GetComponent (Type type) {
			Component c = FindComponent (type);
			// ビューから作ったものには、無い stand-in の部品を付ける
			if (c == null && fromView && Engine.IsStandIn (type)) {
				c = AddComponent (type);
			}
			return c;
		}
		internal Component FindComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType (c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}
		public T[] GetComponents<T> () {
			List<T> list = new List<T> ();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					list.Add ((T)(object)c);
				}
			}
			return list.ToArray ();
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			if (activeInHierarchy) {
				c.Wake ();
			}
			return c;
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		/// <summary>
		/// A message that no method matches is silently dropped here; Unity's SendMessage, by
		/// default, logs an error when nothing receives it.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ()) {
				c.Call (methodName, value);
			}
		}

		public static GameObject Find (string name) {
			if (name.StartsWith ("/")) {
				name = name.Substring (1);
			}
			if (name.Contains ("/")) {
				int i = name.IndexOf ('/');
				foreach (Transform root in Engine.roots.ToArray ()) {
					if (root.name == name.Substring (0, i) && root.gameObject.activeInHierarchy) {
						Transform t = root.Find (name.Substring (i + 1), false);
						if (t != null && t.gameObject.activeInHierarchy) {
							return t.gameObject;
						}
					}
				}
				return null;
			}
			foreach (GameObject go in Engine.AllObjects ()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		// 木ごとの写し (Instantiate 用)
		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject (name);
			copy.active = active;
			copy.fromView = fromView;
			if (parent != null) {
				copy.transform.SetParent (parent, false);
			}
			copy.transform.CopyFrom (transform);
			foreach (Component c in components) {
				if (!(c is Transform)) {
					Component cc = c.Clone ();
					cc.gameObject = copy;
					copy.components.Add (cc);
				}
			}
			foreach (Transform t in transform.children) {
				t.gameObject.Copy (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal bool woken;

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage (methodName, value); }

		internal virtual Component Clone () {
			Component c = (Component)MemberwiseClone ();
			c.woken = false;
			return c;
		}
		internal virtual void Wake () { }

		// 名前でメソッドを呼ぶ (引数なし、または一つ)
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]> ();
		internal bool Call (string methodName, object value) {
			string key = GetType ().FullName + ":" + methodName;
			MethodInfo[] found;
			if (!methods.TryGetValue (key, out found)) {
				List<MethodInfo> list = new List<MethodInfo> ();
				for (Type t = GetType (); t != null && t != typeof(Component); t = t.BaseType) {
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (m => m.Name == methodName && m.GetParameters ().Length <= 1));
				}
				methods[key] = found = list.ToArray ();
			}
			foreach (MethodInfo m in found) {
				ParameterInfo[] ps = m.GetParameters ();
				if (ps.Length == 0) {
					Invoke (m, new object[0]);
					return true;
				}
				if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType (value)) {
					Invoke (m, new object[] { value });
					return true;
				}
			}
			return false;
		}
		internal object Invoke (MethodInfo m, object[] args) {
			try {
				return m.Invoke (this, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				return null;
			}
		}
	}

	public class Behaviour : Component {
		internal bool isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) {
					return;
				}
				isEnabled = value;
				if (gameObject.activeInHierarchy && woken) {
					Call (value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		// Unity の写しは新しい部品に、保存される public の欄 (値、文字列、物の参照、配列とリストは中身ごと) だけを写す
		internal override Component Clone () {
			MonoBehaviour m = (MonoBehaviour)Activator.CreateInstance (GetType ());
			m.isEnabled = isEnabled;
			for (Type t = GetType (); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (this);
					Type type = f.FieldType;
					if (type.IsArray && v != null) {
						f.SetValue (m, ((Array)v).Clone ());
					} else if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof(List<>) && v != null) {
						f.SetValue (m, Activator.CreateInstance (type, v));
					} else if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom (type)) {
						f.SetValue (m, v);
					}
				}
			}
			return m;
		}
		internal override void Wake () {
			if (!woken) {
				woken = true;
				Call ("Awake", null);
			}
			if (enabled) {
				Call ("OnEnable", null);
			}
		}

		public Coroutine StartCoroutine (string methodName) {
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine ((IEnumerator)Invoke (m, new object[0]));
		}
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		// 待ちが終わったコルーチンを進める
		internal void Step (Coroutine c) {
			if (!c.routine.MoveNext ()) {
				coroutines.Remove (c);
				return;
			}
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, a Coroutine or WaitForEndOfFrame
			// included, waits about one frame here; Unity waits for a yielded coroutine to finish.
			c.resumeAt = w != null ? Time.time + w.seconds : Time.time + Time.deltaTime / 2;
		}
		internal void RunCoroutines () {
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!destroyed && coroutines.Contains (c) && Time.time >= c.resumeAt) {
					Step (c);
				}
			}
		}
	}

	public class Transform : Component {
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		internal virtual void CopyFrom (Transform t) {
			localPosition = t.localPosition;
			localScale = t.localScale;
			localRotation = t.localRotation;
		}

		public Transform parent {
			get { return parentT; }
			set { SetParent (value); }
		}
		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 world = position;
			Vector3 scale = lossyScale;
			bool before = gameObject.activeInHierarchy;
			if (parentT != null) {
				parentT.children.Remove (this);
			} else {
				Engine.roots.Remove (this);
			}
			parentT = p;
			if (p != null) {
				p.children.Add (this);
			} else if (!gameObject.asset) {
				Engine.roots.Add (this);
			}
			if (worldPositionStays) {
				position = world;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			if (!before && gameObject.activeInHierarchy) {
				gameObject.Awaken ();
			}
		}
		static float Div (float a, float b) { return b == 0 ? a : a / b; }

		// Canvas に worldCamera があれば、画面の1ピクセルが1単位になるように置く
		Canvas ScreenCanvas () {
			Canvas c = gameObject.FindComponent (typeof(Canvas)) as Canvas;
			return c != null && c.worldCamera != null ? c : null;
		}
		public Vector3 lossyScale {
			get {
				if (ScreenCanvas () != null) {
					return Vector3.one * (1f / Camera.PIXELS_PER_UNIT);
				}
				return parentT == null ? localScale : Vector3.Scale (parentT.lossyScale, localScale);
			}
		}
		public Vector3 position {
			get {
				Canvas c = ScreenCanvas ();
				if (c != null) {
					return c.worldCamera.transform.position + new Vector3 (0, 0, Canvas.PLANE_DISTANCE);
				}
				return parentT == null ? localPosition : parentT.TransformPoint (localPosition);
			}
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}
		/// <summary>
		/// Rotation is ignored here, in InverseTransformPoint and in position, so world points
		/// follow from position and scale alone; Unity's TransformPoint also applies rotation.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p) { return position + Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 s = lossyScale;
			Vector3 d = p - position;
			return new Vector3 (Div (d.x, s.x), Div (d.y, s.y), Div (d.z, s.z));
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }
		public void SetSiblingIndex (int index) {
			List<Transform> list = parentT == null ? Engine.roots : parentT.children;
			list.Remove (this);
			list.Insert (Math.Max (0, Math.Min (index, list.Count)), this);
		}

		public Transform FindChild (string path) { return Find (path, true); }
		// ビューから作ったものの中では、無いパスは空の物として作る
		internal Transform Find (string path, bool make) {
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next == null) {
					if (!make || !t.gameObject.fromView) {
						return null;
					}
					GameObject made = new GameObject (part);
					made.fromView = true;
					made.transform.SetParent (t, false);
					next = made.transform;
				}
				t = next;
			}
			return t;
		}
	}

	public class RectTransform : Transform {
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2 (100, 100);
		internal override void CopyFrom (Transform t) {
			base.CopyFrom (t);
			RectTransform r = t as RectTransform;
			if (r != null) {
				pivot = r.pivot;
				sizeDelta = r.sizeDelta;
			}
		}
	}
}
