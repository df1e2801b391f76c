// Stand-in for the Unity engine: the objects of a scene and their components, only what the game's scripts call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Copies the name, tag, scale, position and components but no children, rotation or
			// active state; Unity clones the whole hierarchy and uses the rotation.
			GameObject o = (GameObject)original, g = new GameObject(o.name + "(Clone)");
			g.tag = o.tag;
			g.transform.localScale = o.transform.localScale;
			g.transform.position = position;
			foreach (Component c in o.comps) if (!(c is Transform)) g.Add((Component)c.MemberwiseClone());
			return g;
		}
		
		public static void Destroy (Object obj) {
			// Removes a GameObject at once and does nothing for a component; Unity destroys
			// either, after the current frame's updates.
			GameObject.scene.Remove(obj as GameObject);
		}
		
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true;
		}
	}
	
	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public bool active = true;
		public string tag = "Untagged";
		public Transform transform;
		internal bool keep;
		internal List<Component> comps = new List<Component>();
		public Renderer renderer { get { return Get<Renderer>(); } }
		
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		
		public T AddComponent<T> () where T : Component, new() {
			return (T)Add(new T());
		}
		
		internal Component Add (Component c) {
			c.gameObject = this;
			comps.Add(c);
			c.Call("Awake", null);
			return c;
		}
		
		public Component GetComponent (string type) {
			return comps.Find(c => c.GetType().Name == type);
		}
		
		internal T Get<T> () where T : Component {
			return comps.Find(c => c is T) as T;
		}
		
		public static GameObject Find (string name) {
			return scene.Find(g => g.active && g.name == name);
		}
		
		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (GameObject g in scene.ToArray()) if (g.transform.parent == transform) g.SetActiveRecursively(state);
		}
		
		public void SendMessage (string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}
		
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool got = false;
			foreach (Component c in comps.ToArray()) got |= c.Call(methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver) throw new System.Exception("SendMessage " + methodName + " has no receiver!");
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.Get<Camera>(); } }
		public AudioSource audio { get { return gameObject.Get<AudioSource>(); } }
		public Collider collider { get { return gameObject.Get<Collider>(); } }
		public string tag { get { return gameObject.tag; } }
		public new string name { get { return gameObject.name; } }
		
		// A message, called by name as the engine does, private methods too, with the value or with no parameter.
		internal bool Call (string method, object value) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return true;
		}
	}
	
	public class MonoBehaviour : Component { }
	
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
		
		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		
		public void Translate (Vector3 translation) {
			position += translation;
		}
		
		public void Rotate (Vector3 eulerAngles) {
			this.eulerAngles += eulerAngles;
		}
	}
	
	public class Renderer : Component {
		public Material material = new Material();
	}
	
	public class Material {
		public Texture mainTexture;
	}
	
	// A box at its transform's position, as large as its localScale.
	public class Collider : Component { }
	
	public class AudioSource : Component {
		public void Play () {
			System.Console.WriteLine("sound: " + gameObject.name);
		}
	}
	
	// Art is missing: a texture is a named blank placeholder.
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { }
	
	// Orthographic, looking along +z, 3.6 units from the middle of the screen to its top.
	public class Camera : Component {
		public Ray ScreenPointToRay (Vector3 position) {
			float u = 3.6f / (Screen.height / 2f);
			return new Ray(transform.position + new Vector3((position.x - Screen.width / 2f) * u, (position.y - Screen.height / 2f) * u, 0), new Vector3(0, 0, 1));
		}
		
		public Vector3 WorldToScreenPoint (Vector3 position) {
			float u = (Screen.height / 2f) / 3.6f;
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x * u, Screen.height / 2f + d.y * u, d.z);
		}
	}
}
