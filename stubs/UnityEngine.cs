// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), a host that can't be had here.
// It holds only what the scripts call, and Host, which plays the engine's part: it keeps the scene,
// sets [SerializeField] fields as a scene would, sends Awake, OnEnable, OnDisable, Start, Update and
// OnTriggerEnter, and runs frames. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	/// <summary>
	/// A destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		public string name;
		private bool _destroyed;

		public static void Destroy(Object obj)
		{
			if (!obj._destroyed)
			{
				obj._destroyed = true;
				obj.OnDestroyed();
			}
		}

		public static void Destroy(Object obj, float delay)
		{
			Host.Delayed[obj] = delay;
		}

		internal virtual void OnDestroyed()
		{
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._destroyed;
			return aNull ? (object)b == null || b._destroyed : (object)a == b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override void OnDestroyed()
		{
			if (gameObject.activeSelf)
			{
				Host.Send(this, "OnDisable");
			}
			gameObject.Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Started;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Host.Scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; }

		public T AddComponent<T>() where T : Component, new()
		{
			return Host.Add<T>(this, null);
		}

		public T GetComponent<T>()
		{
			return Components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			if (value != activeSelf)
			{
				activeSelf = value;
				foreach (Component component in Components.ToList())
				{
					Host.Send(component, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal override void OnDestroyed()
		{
			foreach (Component component in Components.ToList())
			{
				Destroy(component);
			}
			Host.Scene.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		/// <summary>
		/// Turns so that forward (+Z) points at the target: yaw about Y, pitch about X, in 0 to 360.
		/// </summary>
		public void LookAt(Transform target)
		{
			float x = target.position.x - position.x;
			float y = target.position.y - position.y;
			float z = target.position.z - position.z;
			float pitch = -MathF.Atan2(y, MathF.Sqrt(x * x + z * z)) * 180 / MathF.PI;
			float yaw = MathF.Atan2(x, z) * 180 / MathF.PI;
			eulerAngles = new Vector3((pitch + 360) % 360, (yaw + 360) % 360, 0);
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class Collider : Component
	{
	}

	/// <summary>
	/// Records the state it was last asked to play; nothing is animated.
	/// </summary>
	public class Animator : Behaviour
	{
		public string playing;
		public float normalizedTime;

		public void Play(string stateName)
		{
			playing = stateName;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			playing = stateName;
			this.normalizedTime = normalizedTime;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Renderer : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Texture2D : Object
	{
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();

		public static float value
		{
			get { return (float)_random.NextDouble(); }
		}

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range(int min, int max)
		{
			return _random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		K
	}

	public static class Input
	{
		internal static KeyCode? KeyDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return KeyDown == key;
		}
	}

	/// <summary>
	/// There are no scene files: loading a level destroys every object in the scene and records its
	/// name, and the caller builds the new scene.
	/// </summary>
	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Load level " + name);
			foreach (GameObject gameObject in Host.Scene.ToList())
			{
				Object.Destroy(gameObject);
			}
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Kept in memory; a key never set gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue)
		{
			return _values.TryGetValue(key, out object value) && value is int saved ? saved : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			_values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return _values.TryGetValue(key, out object value) && value is float saved ? saved : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			_values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// The engine's part: the scene, its scripts' messages and the frames.
	/// </summary>
	public static class Host
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly Dictionary<Object, float> Delayed = new Dictionary<Object, float>();

		/// <summary>
		/// Makes an object with one component whose fields are set from the properties of fields.
		/// </summary>
		public static T Make<T>(string name, object fields = null, string tag = "Untagged") where T : Component, new()
		{
			GameObject gameObject = new GameObject(name);
			gameObject.tag = tag;
			return Add<T>(gameObject, fields);
		}

		/// <summary>
		/// Adds a component, sets its fields as a scene would, then sends Awake and, on an active
		/// object, OnEnable.
		/// </summary>
		public static T Add<T>(GameObject gameObject, object fields) where T : Component, new()
		{
			T component = new T();
			component.gameObject = gameObject;
			foreach (PropertyInfo property in fields?.GetType().GetProperties() ?? new PropertyInfo[0])
			{
				FieldInfo field = typeof(T).GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				field.SetValue(component, property.GetValue(fields));
			}
			gameObject.Components.Add(component);
			Send(component, "Awake");
			if (gameObject.activeSelf)
			{
				Send(component, "OnEnable");
			}
			return component;
		}

		/// <summary>
		/// One frame: delayed destroys that are due, Start on scripts that have not started, then
		/// Update on the enabled scripts of active objects.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (Object obj in Delayed.Keys.ToList())
			{
				Delayed[obj] -= deltaTime;
				if (Delayed[obj] <= 0)
				{
					Delayed.Remove(obj);
					Object.Destroy(obj);
				}
			}
			List<MonoBehaviour> scripts = Scene.Where(o => o.activeSelf).SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(s => s != null && !s.Started))
			{
				script.Started = true;
				Send(script, "Start");
			}
			foreach (MonoBehaviour script in scripts)
			{
				if (script != null && script.enabled && script.gameObject.activeSelf)
				{
					Send(script, "Update");
				}
			}
			Input.KeyDown = null;
		}

		/// <summary>
		/// Presses a key for the next frame.
		/// </summary>
		public static void Press(KeyCode key)
		{
			Input.KeyDown = key;
		}

		/// <summary>
		/// other enters the trigger of target's active object.
		/// </summary>
		public static void Trigger(Component target, Collider other)
		{
			if (target.gameObject.activeSelf)
			{
				foreach (Component component in target.gameObject.Components.ToList())
				{
					Send(component, "OnTriggerEnter", other);
				}
			}
		}

		/// <summary>
		/// Calls the message on the script, private or public, declared on its class or a base class.
		/// </summary>
		internal static void Send(Component component, string message, params object[] args)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
				{
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public int fontSize;
	}

	/// <summary>
	/// Comes with its fill object, as the scene's sliders do.
	/// </summary>
	public class Slider : Behaviour
	{
		public float value;
		public RectTransform fillRect = new GameObject("Fill").AddComponent<RectTransform>();
	}

	public class Image : Behaviour
	{
	}
}
