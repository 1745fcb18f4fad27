// Stand-in for Unity's scene loading and player loop (namespace UnityEngine.SceneManagement): the
// host's side of the engine stand-in, as much as example/ needs. It holds the build's scene list,
// the loaded scene's objects, the keys held down and the Invokes, and runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// One frame's unscaled length: a power of two, so that seconds add up exactly.
		/// </summary>
		public const float frameTime = 1f / 32;
		/// <summary>
		/// The build's scenes: element i builds the objects of build index i.
		/// </summary>
		public static Action[] buildScenes;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();
		public static int loadedIndex;
		/// <summary>
		/// Set by Application.Quit: the host ends the run.
		/// </summary>
		public static bool quit;
		internal static int pendingIndex = -1;
		static double clock;
		static readonly List<Delayed> invokes = new List<Delayed> ();

		class Delayed
		{
			public MonoBehaviour target;
			public string methodName;
			public double due;
			public float repeatRate;
		}

		/// <summary>
		/// Destroys the loaded scene's objects, builds the scene of that index, wakes its active
		/// scripts once all are in place and starts them.
		/// </summary>
		public static void LoadScene (int index)
		{
			foreach (GameObject gameObject in objects.ToList ()) {
				Object.Destroy (gameObject);
			}
			invokes.Clear ();
			pendingIndex = -1;
			loadedIndex = index;
			buildScenes [index] ();
			StartPending ();
		}

		/// <summary>
		/// One frame: scripts that became active wake and start, every active script updates, the
		/// Invokes that are due run on scaled time, and a requested scene loads.
		/// </summary>
		public static void Step ()
		{
			StartPending ();
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			foreach (MonoBehaviour script in Active ()) {
				if (script && script.gameObject.activeInHierarchy) {
					script.Call ("Update");
				}
			}
			Delayed next;
			while ((next = invokes.Where (d => d.due <= clock).OrderBy (d => d.due).FirstOrDefault ()) != null) {
				if (next.repeatRate > 0) {
					next.due += next.repeatRate;
				} else {
					invokes.Remove (next);
				}
				if (next.target) {
					next.target.Call (next.methodName);
				} else {
					invokes.Remove (next);
				}
			}
			if (pendingIndex >= 0) {
				LoadScene (pendingIndex);
			}
		}

		internal static void Schedule (MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			invokes.Add (new Delayed { target = target, methodName = methodName, due = clock + time, repeatRate = repeatRate });
		}

		static List<MonoBehaviour> Active ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
		}

		/// <summary>
		/// Awake runs for every waiting script before any Start; scripts that a Start shows are
		/// started too, before the next Update.
		/// </summary>
		static void StartPending ()
		{
			List<MonoBehaviour> waiting;
			while ((waiting = Active ().Where (s => !s.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour script in waiting.Where (s => !s.awoken)) {
					script.awoken = true;
					script.Call ("Awake");
				}
				foreach (MonoBehaviour script in waiting.Where (s => s.gameObject.activeInHierarchy)) {
					script.started = true;
					script.Call ("Start");
				}
			}
		}
	}
}
