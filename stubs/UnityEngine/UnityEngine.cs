// A plain stand-in for the Unity engine (4.x API): objects, fields and lists with the members the scripts use and
// the few the host in example/ needs. No physics, no rendering, no scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { A, D, E, K, Q, Space, LeftShift }

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Object {
		public string name;

		public static void Destroy(Object obj)
		{
			// Only a component is removed, and at once; a GameObject passed here stays in the
			// scene, unlike Unity, which destroys either after the current Update loop.
			Component component = obj as Component;
			if(component != null) component.gameObject.components.Remove(component);
		}
	}

	public class GameObject : Object {
		// The objects of the loaded level, inactive ones too.
		public static List<GameObject> scene = new List<GameObject>();

		public string tag = "Untagged";

		public bool activeSelf = true;

		public Transform transform;

		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Rigidbody2D rigidbody2D { get { return (Rigidbody2D)GetComponent("Rigidbody2D"); } }

		/// <summary>
		/// Only flips the flag, unlike Unity, which also calls OnEnable or OnDisable on the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

		// Calls the method, private or not, on each script that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(Component script in GetComponents(typeof(MonoBehaviour)))
			{
				MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null) method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) { return scene.Find(o => o.activeSelf && o.name == name); }

		public static GameObject FindWithTag(string tag) { return scene.Find(o => o.activeSelf && o.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public Renderer renderer { get { return (Renderer)GetComponent("Renderer"); } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component {
		public Vector3 position;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate(Vector3 translation)
		{
			position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public float gravityScale = 1;

		// Applied and cleared by the host at its step.
		public Vector2 force;

		public void AddForce(Vector2 force) { this.force = new Vector2(this.force.x + force.x, this.force.y + force.y); }
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public GameObject gameObject;

		public ContactPoint2D[] contacts;
	}

	public class Animator : Component {
		public string state;

		/// <summary>
		/// Only records the name, unlike Unity, which starts playing that state.
		/// </summary>
		public void Play(string stateName) { state = stateName; }
	}

	public class SpringJoint2D : Component {
		public Rigidbody2D connectedBody;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName) { return offsets[propertyName]; }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component {
		// Each waits on its WaitForSeconds; RunCoroutines resumes it once that has passed.
		public static List<IEnumerator> waiting = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			if(routine.MoveNext()) waiting.Add(routine);
		}

		public static void RunCoroutines(float deltaTime)
		{
			foreach(IEnumerator routine in waiting.ToArray())
			{
				// Only WaitForSeconds is handled: a yielded null makes this throw, unlike Unity,
				// where it waits one frame.
				WaitForSeconds wait = (WaitForSeconds)routine.Current;
				wait.seconds -= deltaTime;
				if(wait.seconds <= 0.001f && waiting.Remove(routine) && routine.MoveNext()) waiting.Add(routine);
			}
		}
	}

	public static class Input {
		static List<KeyCode> held = new List<KeyCode>(), before = new List<KeyCode>();

		// The keys held in the host's new frame.
		public static void SetKeys(IEnumerable<KeyCode> keys)
		{
			before = held;
			held = keys.ToList();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }

		public static bool GetKeyUp(KeyCode key) { return before.Contains(key) && !held.Contains(key); }
	}

	public static class Application {
		// The build's levels in order, given by the host.
		public static string[] levels;

		public static int loadedLevel;

		// The level asked for, or -1; the host loads it after the frame.
		public static int requested = -1;

		// The host ends after the frame.
		public static bool quitting;

		public static void LoadLevel(int index) { requested = index; }

		public static void LoadLevel(string name) { requested = Array.IndexOf(levels, name); }

		public static void Quit() { quitting = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
