// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Analytics):
// only the members that src/ and example/ call. There is no renderer, no scene file and no device: objects live in
// one list, messages are sent by reflection, coroutines run through at once and everything shown is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static List<GameObject> live = new List<GameObject>();
		bool destroyed;
		public string name;

		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
				foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (field.GetValue(behaviour) is Object value && copies.TryGetValue(value, out Object copied))
						field.SetValue(behaviour, copied);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Instantiate(original);
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			copy.transform.SetParent(parent, false);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
				copies[component] = copy.Attach((Component)component.MemberwiseClone());
			for (int i = 0; i < original.transform.childCount; i++)
				Copy(original.transform.GetChild(i).gameObject, copy.transform, copies);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destruction is immediate here, children included, so the object equals null at once;
			// Unity's Destroy takes effect only after the current Update loop.
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				live.Remove(gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
				while (gameObject.transform.childCount > 0)
					Destroy(gameObject.transform.GetChild(0).gameObject);
				gameObject.transform.SetParent(null, false);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Scene loads keep every object here.
		}

		public static Object FindObjectOfType(Type type)
		{
			return live.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			live.Add(this);
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			(component as MonoBehaviour)?.Send("Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SendMessage(string methodName)
		{
			// A component without the method is skipped silently, whereas Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Send(methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Transform : Component
	{
		Transform parent;
		List<Transform> children = new List<Transform>();

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			// The routine runs to its end within this call, every yield included; Unity runs it
			// only to its first yield and resumes it in later frames.
			while (routine.MoveNext())
			{
			}
		}

		internal void Send(string methodName)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
			GetType().GetMethod(methodName, flags, null, Type.EmptyTypes, null)?.Invoke(this, null);
		}
	}

	public class Canvas : Component
	{
	}

	// Kept in a file in the program's own folder, so that they last between runs as on a device.
	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return prefs.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
			// Each SetString rewrites the whole file; Unity keeps changes in memory and writes
			// them on quit or on PlayerPrefs.Save.
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			prefs.Clear();
			File.Delete(file);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		// The Player Settings, set by the host.
		public static string productName = string.Empty;
		public static string identifier = string.Empty;

		public static event Action quitting;

		public static void OpenURL(string url)
		{
			Debug.Log("Open URL " + url);
		}

		// The player ends: every object hears OnApplicationQuit, then the scene is gone.
		public static void Quit()
		{
			foreach (GameObject gameObject in Object.live.ToArray())
				gameObject.SendMessage("OnApplicationQuit");
			quitting?.Invoke();
			// The process goes on after Quit here, with every object destroyed and the quitting
			// handlers resetting the stubs' statics so that a later Build starts afresh; a built
			// Unity player exits instead.
			foreach (GameObject gameObject in Object.live.ToArray())
				Object.Destroy(gameObject);
		}
	}

	// The stand-in device's screen.
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			// No renderer: the pixels read stay blank.
		}

		public void Apply()
		{
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public struct Vector3
	{
		public static Vector3 zero;
	}

	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public enum TextAnchor
	{
		UpperCenter,
		LowerCenter
	}

	public class WaitForEndOfFrame
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class TextAreaAttribute : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	// There are no scene files: the loaded scene keeps the objects, and they hear OnLevelWasLoaded.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Loaded("scene " + sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Loaded("scene #" + sceneBuildIndex);
		}

		static void Loaded(string scene)
		{
			Debug.Log("Loaded " + scene);
			foreach (GameObject gameObject in Object.live.ToArray())
				gameObject.SendMessage("OnLevelWasLoaded");
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName)
		{
			Debug.Log("Analytics: event " + customEventName);
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("Analytics: event " + customEventName + " (" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + ")");
		}
	}
}
