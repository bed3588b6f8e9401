// Stand-in for the Unity engine: only what src/ calls, and the host's side of it (Time.Run, Input.Hold,
// GameObject.Destroy, Time.Reset). A simulated clock runs frames of 0.02 s and calls the scripts'
// messages as Unity does: Awake and OnEnable when added, Start before the first frame, then each frame
// FixedUpdate, Update and the coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI {}
namespace UnityEngine.SceneManagement {}

namespace UnityEngine {
	public enum KeyCode { Escape }

	public static class Input {
		static KeyCode held;
		internal static int heldUntil;

		public static bool GetKey (KeyCode key) {
			return key == held && Time.frameCount <= heldUntil;
		}

		/// <summary>The host holds a key down for the next frames.</summary>
		public static void Hold (KeyCode key, int frames) {
			held = key;
			heldUntil = Time.frameCount + frames;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine ("{0,6:0.00} {1}", Time.time, message);
		}
	}

	public static class Time {
		static List<Action> nextFrame = new List<Action> ();
		public static int frameCount { get; private set; }
		public static float time { get { return frameCount / 50f; } }

		/// <summary>An SDK's callback runs on the next frame, never inside the call that asked for it.</summary>
		internal static void NextFrame (Action callback) {
			nextFrame.Add (callback);
		}

		public static void Run (float seconds) {
			for (int frames = (int) Math.Round (seconds * 50); frames > 0; frames--) {
				frameCount++;
				var callbacks = nextFrame;
				nextFrame = new List<Action> ();
				callbacks.ForEach (callback => callback ());
				foreach (var script in Live ().Where (script => !script.started)) {
					script.started = true;
					script.Send ("Start");
				}
				Live ().ForEach (script => script.Send ("FixedUpdate"));
				Live ().ForEach (script => script.Send ("Update"));
				Live ().ForEach (script => script.Resume ());
			}
		}

		static List<MonoBehaviour> Live () {
			return GameObject.scene.Where (obj => obj.activeSelf).SelectMany (obj => obj.scripts).ToList ();
		}

		/// <summary>An empty scene at time 0.</summary>
		public static void Reset () {
			frameCount = 0;
			nextFrame.Clear ();
			GameObject.scene.Clear ();
			Input.heldUntil = 0;
		}
	}

	public class WaitForSeconds {
		internal readonly float until;

		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}

	public class MonoBehaviour {
		internal bool started;
		internal readonly List<IEnumerator> routines = new List<IEnumerator> ();
		public GameObject gameObject { get; internal set; }

		/// <summary>Runs the routine up to its first yield at once, then on from the frame its wait ends.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add (routine);
		}

		internal void Resume () {
			foreach (var routine in routines.ToList ()) {
				var wait = routine.Current as WaitForSeconds;
				if (wait != null && Time.time < wait.until) continue;
				if (!routine.MoveNext ()) routines.Remove (routine);
			}
		}

		/// <summary>Messages are found by name, private ones too; of an overloaded name, the parameterless one.</summary>
		internal void Send (string message) {
			var method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) method.Invoke (this, null);
		}
	}

	public class GameObject {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
		public readonly string name;
		public readonly Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform (this);
			activeSelf = true;
			scene.Add (this);
		}

		public T AddComponent<T> () where T : MonoBehaviour, new () {
			var script = new T { gameObject = this };
			scripts.Add (script);
			script.Send ("Awake");
			if (activeSelf) script.Send ("OnEnable");
			return script;
		}

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var script in scripts) {
				script.Send (value ? "OnEnable" : "OnDisable");
				if (!value) script.routines.Clear ();
			}
		}

		public void SendMessage (string message) {
			scripts.ForEach (script => script.Send (message));
		}

		/// <summary>Finds an active object by name.</summary>
		public static GameObject Find (string name) {
			return scene.FirstOrDefault (obj => obj.activeSelf && obj.name == name);
		}

		public static void Destroy (GameObject obj) {
			obj.transform.children.ForEach (child => Destroy (child.gameObject));
			if (obj.activeSelf) obj.scripts.ForEach (script => script.Send ("OnDisable"));
			obj.scripts.ForEach (script => script.Send ("OnDestroy"));
			scene.Remove (obj);
		}
	}

	public class Transform {
		public readonly GameObject gameObject;
		internal readonly List<Transform> children = new List<Transform> ();

		internal Transform (GameObject gameObject) {
			this.gameObject = gameObject;
		}

		public void SetParent (Transform parent) {
			parent.children.Add (this);
		}

		/// <summary>Walks a path of child names, inactive children too.</summary>
		public Transform Find (string path) {
			var found = this;
			foreach (var name in path.Split ('/')) {
				found = found.children.FirstOrDefault (child => child.gameObject.name == name);
				if (found == null) break;
			}
			return found;
		}
	}
}
