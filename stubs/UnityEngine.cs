// Stand-in for the Unity engine: the scene's objects, messages to scripts, prefs, audio, input and downloads.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public bool destroyed;

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject) original;
			var copy = new GameObject (prefab.name + "(Clone)") { tag = prefab.tag };
			foreach (var component in prefab.components)
			{
				var clone = (Component) component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			GameObject.sceneObjects.Add (copy);
			copy.SendMessage ("Awake");
			return copy;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject) target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> sceneObjects = new List<GameObject> ();
		public readonly List<Component> components = new List<Component> ();
		public string tag;
		public bool activeSelf = true;
		public bool kept;

		public GameObject (string name)
		{
			this.name = name;
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			// No parents exist here, so this equals activeSelf. In Unity an inactive parent also
			// makes it false.
			get { return activeSelf; }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, params object[] args)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToArray ())
			{
				script.Call (methodName, args);
			}
		}

		public static GameObject Find (string name)
		{
			// Finds hidden objects too, unlike Unity's Find, which returns only active ones.
			return sceneObjects.Find (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return sceneObjects.Find (o => o.tag == tag && o.activeSelf);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		// Like the engine, an exception in a script is logged and the run goes on.
		public object Call (string methodName, params object[] args)
		{
			var method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll (args, a => a.GetType ()), null);
			try
			{
				return method?.Invoke (this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
				return null;
			}
		}

		// Downloads finish inside the WWW constructor, so the coroutine runs to its end at once.
		public void StartCoroutine (string methodName)
		{
			var routine = (IEnumerator) Call (methodName);
			try
			{
				while (routine.MoveNext ())
				{
				}
			}
			catch (Exception e)
			{
				Debug.Log (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	// Kept as "key<TAB>value" lines in a file in the working directory.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Read ()
		{
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}

		public static bool HasKey (string key)
		{
			return Read ().ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return Read ().GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value)
		{
			var prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying;

		public void Play ()
		{
			// Only sets the flag. No sound is played, unlike Unity.
			isPlaying = true;
		}
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		public static Action<string> buildScene;
		public static string loadedLevelName;
		public static bool quitting;

		public static RuntimePlatform platform
		{
			// Always Android, unlike Unity, which reports the platform actually running.
			get { return RuntimePlatform.Android; }
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}

		public static void Quit ()
		{
			// Only sets a flag that Program.Main checks before reading each line. Unity closes the
			// player.
			quitting = true;
		}

		// Destroys every object not kept by DontDestroyOnLoad, then has the start build the scene.
		public static void LoadLevel (string name)
		{
			foreach (var o in GameObject.sceneObjects.Where (o => !o.kept).ToArray ())
			{
				o.destroyed = true;
				GameObject.sceneObjects.Remove (o);
			}
			loadedLevelName = name;
			buildScene (name);
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		public static KeyCode down;

		public static bool GetKeyDown (KeyCode key)
		{
			// Holds one key per frame, so only that key reads as pressed. Unity tracks every key.
			return key == down;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		public static int Range (int min, int max)
		{
			return System.Random.Shared.Next (min, max);
		}
	}

	public struct Vector2
	{
		public Vector2 (float x, float y)
		{
		}
	}

	public struct Vector3
	{
		public Vector3 (float x, float y, float z)
		{
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;
	}

	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// Keeps only the texture. The rect, pivot and pixelsPerUnit are dropped, unlike Unity.
			return new Sprite { texture = texture };
		}
	}

	// Downloads at once; WWW_ORIGIN, when set, takes the place of each URL's scheme, host and port.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		readonly byte[] bytes;
		public readonly string text, error;

		public WWW (string url)
		{
			var origin = Environment.GetEnvironmentVariable ("WWW_ORIGIN");
			try
			{
				var uri = new Uri (string.IsNullOrEmpty (origin) ? url : origin.TrimEnd ('/') + new Uri (url).PathAndQuery);
				bytes = uri.IsFile ? File.ReadAllBytes (uri.LocalPath) : client.GetByteArrayAsync (uri).GetAwaiter ().GetResult ();
				text = Encoding.UTF8.GetString (bytes);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		// Width and height come from the PNG header; the pixels are not decoded.
		public Texture2D texture
		{
			get { return new Texture2D { width = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (16)), height = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (20)) }; }
		}
	}
}
