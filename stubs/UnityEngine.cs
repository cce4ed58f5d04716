// A plain stand-in for Unity: only what the scripts call, and a frame loop; no physics, drawing or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal static List<GameObject> scene = new();

		public static Object FindObjectOfType(Type type) => scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		/// <summary>
		/// This removes the object at once and accepts only a GameObject, because the cast throws
		/// for a component; Unity also accepts components and destroys after the current frame's
		/// updates.
		/// </summary>
		public static void Destroy(Object obj) => scene.Remove((GameObject)obj);
		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;

		/// <summary>
		/// The rotation is ignored and only the root's components are shallow-copied, without
		/// children; Unity applies the rotation and clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name) { tag = prefab.tag };
			copy.transform.localPosition = position;
			foreach (var component in prefab.components)
				copy.Add((Component)component.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(o => o.tag == tag).ToArray();
		public void SendMessage(string methodName, object value) => components.ForEach(c => c.Send(methodName, value));

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			component.Send("Awake");
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal void Send(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }
	public class Collider : Component { }

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// Here up is a separate field, unchanged by eulerAngles or Rotate and the reverse; in
		/// Unity both are views of one rotation.
		/// </summary>
		public Vector3 localPosition, eulerAngles, up = Vector3.up;
		public Transform parent;
		Vector3 origin => parent?.position ?? Vector3.zero;
		IEnumerable<Transform> children => scene.Select(o => o.transform).Where(child => child.parent == this);

		public Vector3 position { get => localPosition + origin; set => localPosition = value - origin; }
		public Transform GetChild(int index) => children.ElementAt(index);
		/// <summary>
		/// First throws when no child has the name; Unity's Find returns null.
		/// </summary>
		public Transform Find(string name) => children.First(child => child.gameObject.name == name);
		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new(0, 0, 0), up = new(0, 1, 0);

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		/// <summary>
		/// A zero vector gives NaN components here; Unity's normalized returns zero.
		/// </summary>
		public Vector3 normalized => 1 / Mathf.Sqrt(Dot(this, this)) * this;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => -1 * a;
		public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
	}

	public struct Quaternion { public static readonly Quaternion identity; }

	public static class Mathf
	{
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Log(float f) => (float)Math.Log(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float value => (float)random.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public static class Time { public static float deltaTime, timeSinceLevelLoad; }

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Resources
	{
		public static Dictionary<string, Object> prefabs = new();
		public static Object Load(string path) => prefabs[path];
	}

	public static class Input
	{
		public static Dictionary<string, float> axes = new();
		public static HashSet<string> keys = new();
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(string name) => keys.Contains(name);
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing integrates these: force and torque only accumulate until code resets them,
		/// whereas Unity applies forces at each physics step and then clears them.
		/// </summary>
		public Vector3 velocity, force, torque;

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			var r = position - transform.position;
			this.force += force;
			torque += new Vector3(r.y * force.z - r.z * force.y, r.z * force.x - r.x * force.z, r.x * force.y - r.y * force.x);
		}
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public static class PlayerLoop
	{
		public static void Frame(float deltaTime)
		{
			if (SceneManager.pending is int index)
			{
				SceneManager.pending = null;
				Object.scene.RemoveAll(o => !o.kept);
				Time.timeSinceLevelLoad = 0;
				SceneManager.builders[index]();
			}
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			var behaviours = Object.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			behaviours.Where(b => !b.started).ToList().ForEach(b => { b.started = true; b.Send("Start"); });
			// Every MonoBehaviour gets FixedUpdate and Update once per frame, enabled or not;
			// Unity skips disabled behaviours and runs FixedUpdate on its own fixed timestep.
			behaviours.ForEach(b => b.Send("FixedUpdate"));
			behaviours.ForEach(b => b.Send("Update"));
			Input.keys.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Dictionary<int, Action> builders = new();
		internal static int? pending;
		public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
}
