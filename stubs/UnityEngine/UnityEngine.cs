// A stand-in for the Unity engine: only what the game's scripts use, with a plain player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GameObject {
		public string name;
		public readonly Transform transform = new Transform ();
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			Engine.scene.Add (this);
		}
		/// <summary>
		/// Only sets the flag here; Unity's SetActive also sends OnEnable or OnDisable to the
		/// object's scripts.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Transform {
		public Vector2 localScale = new Vector2 (1, 1);
		public Quaternion rotation;
		/// <summary>
		/// Adds z straight to rotation.z as degrees and ignores x and y, whereas Unity turns a real
		/// quaternion whose z is no angle.
		/// </summary>
		public void Rotate (float x, float y, float z) { rotation.z += z; }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	// Only a turn about z, in degrees: the scripts turn nothing else.
	public struct Quaternion {
		public float z;
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
	}

	public class AudioSource : Component {
		public float time;
		public bool isPlaying;
		/// <summary>
		/// Nothing here advances time while playing, unlike Unity, where it follows playback.
		/// </summary>
		public void Play () { isPlaying = true; time = 0; }
		public void Stop () { isPlaying = false; time = 0; }
	}

	public class GUIText : Component {
		public string text;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => i.target == this && i.method == methodName); }
	}

	public static class Time {
		public static float time;
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>
		/// Both overloads only clear the current scene and load nothing, unlike Unity, which loads
		/// the requested scene in its place.
		/// </summary>
		public static void LoadLevel (int index) {
			loadedLevel = index;
			Debug.Log ("LoadLevel " + index);
			Engine.Unload ();
		}
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log ("LoadLevel " + name);
			Engine.Unload ();
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>
	/// The engine's part: the objects created form the scene; Run steps time by 0.02 s, sending Start once,
	/// then FixedUpdate, Update and the invokes that fall due; Click sends OnMouseDown.
	/// </summary>
	public static class Engine {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static int steps;

		public static void Unload () {
			scene.Clear ();
			invokes.Clear ();
		}

		public static void Run (float seconds) {
			for (int n = (int) Math.Round (seconds * 50); n > 0; n--) {
				var behaviours = scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
				foreach (var behaviour in behaviours.Where (b => !b.started)) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
				Time.time = ++steps / 50f;
				behaviours.ForEach (b => Send (b, "FixedUpdate"));
				behaviours.ForEach (b => Send (b, "Update"));
				foreach (var invocation in invokes.Where (i => i.due <= Time.time).ToList ()) {
					if (!invokes.Contains (invocation))
						continue;
					if (invocation.rate > 0)
						invocation.due += invocation.rate;
					else
						invokes.Remove (invocation);
					Send (invocation.target, invocation.method);
				}
			}
		}

		public static void Click (GameObject target) {
			if (target.activeSelf)
				target.components.OfType<MonoBehaviour> ().ToList ().ForEach (b => Send (b, "OnMouseDown"));
		}

		static void Send (MonoBehaviour target, string message) {
			var method = target.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
