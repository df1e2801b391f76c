// Stand-in for the Unity engine: maths, input, time, saved values, physics of boxes, and the frame step a host drives.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}
	
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
	}
	
	public struct Quaternion {
		public static Quaternion identity;
	}
	
	public static class Mathf {
		public static float Round (float f) { return (float)Math.Round(f); }
	}
	
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
	
	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	
	public struct RaycastHit {
		public Collider collider;
	}
	
	public static class Physics {
		// The nearest active collider that the ray meets at the depth of its middle.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			foreach (GameObject g in GameObject.scene) {
				Transform b = g.transform;
				Collider c = g.Get<Collider>();
				float t = (b.position.z - ray.origin.z) / ray.direction.z;
				Vector3 p = ray.origin + ray.direction * t - b.position;
				if (g.active && c != null && t >= 0 && t <= distance && Math.Abs(p.x) <= b.localScale.x / 2 && Math.Abs(p.y) <= b.localScale.y / 2) {
					distance = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
		
		internal static bool Overlap (Transform a, Transform b) {
			Vector3 d = a.position - b.position, s = (a.localScale + b.localScale) * 0.5f;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}
	
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	
	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
	
	// Set by the host before each frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		/// <summary>
		/// The button number is ignored here, unlike Unity, where 0, 1 and 2 are separate mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return mouseDown; }
	}
	
	public static class Screen {
		public static int width, height;
	}
	
	public static class Time {
		public static float time, deltaTime;
	}
	
	public static class AudioListener {
		public static float volume = 1;
	}
	
	// Kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static bool HasKey (string key) { return prefs.ContainsKey(key); }
		public static int GetInt (string key) { int v; prefs.TryGetValue(key, out v); return v; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear(); }
	}
	
	public static class GUI {
		/// <summary>
		/// Only prints the texture's name; Unity draws it in the given rectangle, which this stub
		/// ignores.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image) {
			Console.WriteLine("draw: " + image.name);
		}
	}
	
	public static class Application {
		public static string[] scenes;
		public static Action<string> build;
		public static int loadedLevel;
		public static bool quit;
		static int next = -1;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		
		public static void LoadLevel (int index) { next = index; }
		public static void LoadLevel (string name) { next = Array.IndexOf(scenes, name); }
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("open: " + url); }
		public static void Quit () { Console.WriteLine("quit"); quit = true; }
		
		// One frame: Start, Update, triggers, OnGUI, then the scene switch that LoadLevel asked for.
		public static void RunFrame (float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			List<GameObject> objs = new List<GameObject>(GameObject.scene);
			Each(objs, "Start");
			Each(objs, "Update");
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Collider> cs = GameObject.scene.FindAll(g => g.active && g.Get<Collider>() != null).ConvertAll(g => g.Get<Collider>());
			// Any two overlapping active colliders get OnTriggerEnter on their first frame of
			// overlap; Unity sends it only when one is a trigger and one has a Rigidbody, and this
			// stub sends no OnTriggerExit.
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (Physics.Overlap(cs[i].transform, cs[j].transform) && now.Add((cs[i], cs[j])) && !touching.Contains((cs[i], cs[j]))) {
						cs[i].gameObject.SendMessage("OnTriggerEnter", cs[j], SendMessageOptions.DontRequireReceiver);
						cs[j].gameObject.SendMessage("OnTriggerEnter", cs[i], SendMessageOptions.DontRequireReceiver);
					}
			touching = now;
			Each(objs, "OnGUI");
			if (next >= 0) {
				loadedLevel = next;
				next = -1;
				Console.WriteLine("load: " + scenes[loadedLevel]);
				GameObject.scene.RemoveAll(g => !g.keep);
				build(scenes[loadedLevel]);
			}
		}
		
		// Start only once, before the first Update; the rest only after it.
		static void Each (List<GameObject> objs, string msg) {
			foreach (GameObject g in objs)
				if (g.active && GameObject.scene.Contains(g))
					foreach (Component c in g.comps.ToArray())
						if (c.started == (msg != "Start")) {
							c.started = true;
							c.Call(msg, null);
						}
		}
	}
}
