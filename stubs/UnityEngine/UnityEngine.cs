// A plain stand-in for the Unity 4 engine, which can't run here: the members that the game's scripts
// call, and what the host (example/) needs to build a scene and run its frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A point or a size.
	/// </summary>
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

		public static Vector3 operator *(Vector3 vector, float factor)
		{
			return new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
		}

		public static Vector3 operator +(Vector3 left, Vector3 right)
		{
			return new Vector3(left.x + right.x, left.y + right.y, left.z + right.z);
		}
	}

	/// <summary>
	/// An object, put into the scene when made.
	/// </summary>
	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Scene.Objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public void SetActive(bool value)
		{
			this.activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return this.components.OfType<T>().FirstOrDefault();
		}
	}

	/// <summary>
	/// A part of a game object.
	/// </summary>
	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return this.gameObject.GetComponent<T>();
		}

		/// <summary>
		/// The components of this object and of those below it.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Inactive objects are included here. Unity leaves them out unless asked.
			return Scene.Objects.Where(item => item.transform.IsWithin(this.transform)).SelectMany(item => item.components.OfType<T>()).ToArray();
		}
	}

	/// <summary>
	/// Where an object stands, and its size.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// Only the parent's position is added, while Unity also applies the parent's rotation
			// and scale.
			get { return this.parent == null ? this.localPosition : this.parent.position + this.localPosition; }
			set { this.localPosition = this.parent == null ? value : value + this.parent.position * -1; }
		}

		internal bool IsWithin(Transform ancestor)
		{
			return this == ancestor || (this.parent != null && this.parent.IsWithin(ancestor));
		}
	}

	/// <summary>
	/// A script, run by the scene's frames.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		public AudioSource audio
		{
			get { return this.GetComponent<AudioSource>(); }
		}

		/// <summary>
		/// Puts a copy of the object into the scene, with its name only.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			return new GameObject(original.name + "(Clone)");
		}

		/// <summary>
		/// Takes the object and its children out of the scene.
		/// </summary>
		public static void Destroy(GameObject gameObject)
		{
			// The objects leave the scene at once. Unity destroys them at the end of the frame.
			Scene.Objects.RemoveAll(item => item.transform.IsWithin(gameObject.transform));
		}
	}

	public class GUIText : Component
	{
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class AudioClip
	{
	}

	/// <summary>
	/// Only knows whether it plays.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying;

		public void Play()
		{
			this.isPlaying = true;
		}

		public void Stop()
		{
			this.isPlaying = false;
		}
	}

	/// <summary>
	/// A file of the working directory, one key=value a line.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string Path = "PlayerPrefs.txt";

		public static bool HasKey(string key)
		{
			return File.Exists(Path) && File.ReadAllLines(Path).Any(line => line.StartsWith(key + "="));
		}

		public static void DeleteAll()
		{
			File.Delete(Path);
		}
	}

	/// <summary>
	/// The axes, set by the host for each frame.
	/// </summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		public static float GetAxis(string axis)
		{
			float value;
			Axes.TryGetValue(axis, out value);
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Set by the host.
		/// </summary>
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The level that LoadLevel asked for, for the host to build.
		/// </summary>
		public static string LevelToLoad;

		public static void LoadLevel(string name)
		{
			LevelToLoad = name;
			Console.WriteLine("LoadLevel " + name);
		}
	}

	/// <summary>
	/// The objects of the scene, and its frames.
	/// </summary>
	public static class Scene
	{
		public static readonly List<GameObject> Objects = new List<GameObject>();

		/// <summary>
		/// Start once on the new scripts of the active objects, then Update.
		/// </summary>
		public static void Frame()
		{
			// Only the object's own activeSelf counts. In Unity an inactive parent also stops its
			// children.
			List<MonoBehaviour> scripts = Objects.Where(item => item.activeSelf).SelectMany(item => item.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts.Where(item => !item.started))
			{
				script.started = true;
				Call(script, "Start");
			}

			foreach (MonoBehaviour script in scripts)
			{
				Call(script, "Update");
			}
		}

		private static void Call(MonoBehaviour script, string name)
		{
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(script, null);
			}
		}
	}
}
