// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: a scene of GameObjects, the
// player loop (Engine, driven by the host), input fed by the host, a sphere-collider raycast, and
// text output of what the GUI draws, what plays and what loads. Only the members that the scripts
// in src/ call, plus the few a host needs (marked "host").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal virtual bool live { get { return true; } }
		public static implicit operator bool(Object o) { return o != null && o.live; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = (original as GameObject ?? ((Component)original).gameObject).clone(null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.awake_new();
			return original is Component ? clone.GetComponent(original.GetType()) : clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		internal override bool live { get { return !destroyed; } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>
		/// This matches the whole name among all scene objects; Unity's Find returns only active
		/// objects and treats a name containing '/' as a path.
		/// </summary>
		public static GameObject Find(string name) { return Engine.scene.Find(g => g.name == name); }
		/// <summary>
		/// options is ignored, so RequireReceiver prints nothing when no script has the method,
		/// where Unity logs an error.
		/// </summary>
		public void SendMessageUpwards(string method, SendMessageOptions options) {
			for (var t = transform; t != null; t = t.parent) t.gameObject.send(method, new object[0]);
		}

		// calls the method on each script of this object that has it
		internal void send(string method, object[] args) {
			foreach (var s in components.OfType<MonoBehaviour>().ToArray()) Engine.call(s, method, args);
		}
		internal GameObject clone(Transform parent) {
			var c = new GameObject(name) { tag = tag };
			foreach (var k in components) if (!(k is Transform)) {
				var n = k.copy();
				n.gameObject = c;
				c.components.Add(n);
			}
			c.transform.parent = parent;
			c.transform.localPosition = transform.localPosition;
			c.transform.rotation = transform.rotation;
			foreach (var t in transform.children) t.gameObject.clone(c.transform);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		internal override bool live { get { return gameObject.live; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public void SendMessageUpwards(string method, SendMessageOptions options) { gameObject.SendMessageUpwards(method, options); }
		internal Component copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;
		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}
		public Vector3 position {
			// Only the parents' positions are added up here; in Unity a parent's rotation and
			// scale also turn and stretch the child's offset.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}
		public Transform Find(string path) {
			var t = this;
			foreach (var n in path.Split('/')) if ((t = t.children.Find(c => c.name == n)) == null) return null;
			return t;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.start(routine); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	// host: the player loop. Methods of the scripts are found by name, as Unity does.
	public static class Engine {
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static List<string> screen = new List<string>();
		public static bool quit;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static string next_level;
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		class Routine { public IEnumerator e; public float until; public int frame; }

		public static void load(string level) {
			Console.WriteLine("level loaded: " + level);
			foreach (var g in scene) g.destroyed = true;
			scene.Clear();
			routines.Clear();
			next_level = null;
			Action build;
			if (levels.TryGetValue(level, out build)) build();
			awake_new();
		}
		public static void run(float seconds) {
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0 && !quit; i--) frame(0.02f);
		}
		public static void frame(float delta) {
			Time.frameCount++;
			Time.deltaTime = delta;
			Time.time += delta;
			PhotonNetwork.dispatch();
			awake_new();
			var scripts = all_scripts().Where(s => s.enabled).ToArray();
			foreach (var s in scripts) if (started.Add(s)) call(s, "Start");
			send(scripts, "Update");
			foreach (var r in routines.ToArray()) if (r.frame < Time.frameCount && Time.time >= r.until) step(r);
			send(scripts, "LateUpdate");
			var before = screen;
			screen = new List<string>();
			// OnGUI is called once a frame here; Unity calls it at least twice a frame, for layout
			// and repaint, and again for each input event.
			send(scripts, "OnGUI");
			if (!screen.SequenceEqual(before)) Console.WriteLine("screen: " + string.Join(" | ", screen));
			Input.end_frame();
			if (next_level != null) load(next_level);
		}
		// host: sends a message to every script of the scene that has the method
		public static void broadcast(string method, params object[] args) {
			foreach (var g in scene.ToArray()) g.send(method, args);
		}
		internal static void awake_new() {
			foreach (var s in all_scripts()) if (awoken.Add(s)) call(s, "Awake");
		}
		static MonoBehaviour[] all_scripts() { return scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }
		static void send(MonoBehaviour[] scripts, string method) {
			foreach (var s in scripts) if (s.live && s.enabled) call(s, method);
		}
		// a method whose parameters differ from the arguments is not called
		internal static void call(object target, string method, params object[] args) {
			var types = Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType());
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			try {
				if (m != null) m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				report(target, e.InnerException);
			}
		}
		static void report(object where, Exception e) {
			Console.WriteLine("error in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}
		internal static void start(IEnumerator e) {
			var r = new Routine { e = e };
			routines.Add(r);
			step(r);
		}
		static void step(Routine r) {
			r.frame = Time.frameCount;
			try {
				if (!r.e.MoveNext()) {
					routines.Remove(r);
					return;
				}
			} catch (Exception e) {
				routines.Remove(r);
				report(r.e, e);
				return;
			}
			var wait = r.e.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public static class Time {
		public static float time, deltaTime;
		public static int frameCount;
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static void hold(KeyCode key) { if (held.Add(key)) down.Add(key); } // host
		public static void press(KeyCode key) { hold(key); once.Add(key); } // host: down for one frame
		public static void release(KeyCode key) { held.Remove(key); } // host
		public static void set_axis(string name, float value) { axes[name] = value; } // host
		internal static void end_frame() {
			down.Clear();
			held.ExceptWith(once);
			once.Clear();
		}
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static float GetAxis(string name) {
			float value;
			// An axis that was never set gives 0 here, where Unity throws ArgumentException for an
			// axis not set up in the Input Manager.
			axes.TryGetValue(name, out value);
			return value;
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static void Label(Rect position, string text, string style) { Engine.screen.Add(style + ": " + text); }
		public static void DrawTexture(Rect position, Texture2D image) { Engine.screen.Add("[" + image.name + "]"); }
	}

	public static class GUILayout {
		public static void Label(string text) { Engine.screen.Add(text); }
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.next_level = name; }
		public static void Quit() {
			Console.WriteLine("application quit");
			Engine.quit = true;
		}
	}

	public class Camera : Behaviour {
		public Color backgroundColor;
		public static Camera main {
			get {
				var g = Engine.scene.Find(o => o.tag == "MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		/// <summary>
		/// The screen point and the camera's rotation are ignored: the ray always leaves the
		/// camera's position along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, new Vector3(0, 0, 1)); }
	}

	public static class Physics {
		// the nearest SphereCollider that the ray meets ahead of its origin and that does not hold it
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var g in Engine.scene) {
				var sphere = g.GetComponent<SphereCollider>();
				if (sphere == null) continue;
				var to_center = g.transform.position - ray.origin;
				float along = Vector3.Dot(to_center, ray.direction), r2 = sphere.radius * sphere.radius;
				float inside = r2 - (Vector3.Dot(to_center, to_center) - along * along);
				if (Vector3.Dot(to_center, to_center) <= r2 || along < 0 || inside < 0) continue;
				float distance = along - (float)Math.Sqrt(inside);
				if (distance < hit.distance) hit = new RaycastHit { transform = g.transform, distance = distance };
			}
			return hit.transform != null;
		}
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public class CharacterController : Component {
		public bool isGrounded; // host
		public Vector3 velocity; // host
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	// Play and PlayOneShot print a line: the stand-in's loudspeaker
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() {
			PlayOneShot(clip);
			// isPlaying stays true until Stop here, while in Unity it turns false once the clip
			// ends.
			isPlaying = true;
		}
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + name + " plays " + clip.name); }
		public void Stop() {
			if (isPlaying) Console.WriteLine("sound: " + name + " stops");
			isPlaying = false;
		}
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				AnimationState state;
				states.TryGetValue(name, out state);
				return state;
			}
		}
		public void add_clip(string name) { states[name] = new AnimationState(); } // host
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class ParticleEmitter : Component {
		public Particle[] particles = new Particle[0]; // the host fills it
		public int particleCount { get { return particles.Length; } }
	}

	public struct Particle {
		public float energy;
		public Color color;
		public Vector3 position;
	}
}
