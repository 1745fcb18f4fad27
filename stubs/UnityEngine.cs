// Stand-in for the Unity engine (namespace UnityEngine): not Unity, only the members that the game's
// scripts call, behaving as Unity runs them. Scenes, frames and Invokes are kept by SceneManager in
// SceneManagement.cs, the host's side that example/ drives. Nothing is drawn: sounds, addresses and
// logs are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object reads false, as in Unity.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Copies a prefab GameObject, with its tag and active state, into the loaded scene.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive (source.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			SceneManager.objects.Add (copy);
			return copy as T;
		}

		public static void Destroy (Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null) {
				foreach (Component component in gameObject.components) {
					component.destroyed = true;
				}
				SceneManager.objects.Remove (gameObject);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		bool active = true;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent == null ? null : parent.transform;
		}

		public bool activeSelf {
			get { return active; }
		}

		/// <summary>
		/// Active itself and under active parents: only such objects run their scripts and show.
		/// </summary>
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject FindWithTag (string tag)
		{
			return SceneManager.objects.FirstOrDefault (o => o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time)
		{
			SceneManager.Schedule (this, methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			SceneManager.Schedule (this, methodName, time, repeatRate);
		}

		/// <summary>
		/// Calls a method of the script by name, public or private, if it has one.
		/// </summary>
		internal void Call (string methodName)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke (this, null);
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

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	/// <summary>
	/// Keeps its keys in one plain file in the working directory, as a phone keeps them between
	/// launches. A missing key reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> saved = new Dictionary<string, int> ();

		static PlayerPrefs ()
		{
			foreach (string line in File.Exists (file) ? File.ReadAllLines (file) : new string[0]) {
				int split = line.LastIndexOf ('=');
				saved [line.Substring (0, split)] = int.Parse (line.Substring (split + 1));
			}
		}

		public static IReadOnlyDictionary<string, int> All {
			get { return saved; }
		}

		public static int GetInt (string key)
		{
			int value;
			saved.TryGetValue (key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			saved [key] = value;
			Save ();
		}

		public static bool HasKey (string key)
		{
			return saved.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			saved.Clear ();
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (file, saved.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// Prints the clip it plays, only while it is enabled and the listener is not muted.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play ()
		{
			PlayOneShot (clip, 1);
		}

		public void Stop ()
		{
		}

		public void PlayOneShot (AudioClip clip, float volumeScale)
		{
			if (enabled && AudioListener.volume > 0 && clip != null) {
				Console.WriteLine ("[sound] " + clip.name);
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel {
			get { return SceneManager.loadedIndex; }
		}

		/// <summary>
		/// Both loads switch to the scene of that build index at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			SceneManager.pendingIndex = index;
		}

		public static void LoadLevelAsync (int index)
		{
			LoadLevel (index);
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[open] " + url);
		}

		public static void Quit ()
		{
			SceneManager.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static bool GetKey (KeyCode key)
		{
			return SceneManager.heldKeys.Contains (key);
		}
	}
}
