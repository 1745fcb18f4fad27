using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, from a fresh install, and reads what the player sees.
/// </summary>
static class Game
{
	public static void Install ()
	{
		PlayerPrefs.DeleteAll ();
		foreach (Type script in new[] { typeof (MenuManager), typeof (GarageScript), typeof (GameController), typeof (Movement) }) {
			foreach (FieldInfo field in script.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral)) {
				field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
			}
		}
		Time.timeScale = 1;
		AudioListener.volume = 1;
		RCC_Settings.Instance.useSteeringWheelForSteering = RCC_Settings.Instance.useAccelerometerForSteering = false;
		SceneManager.quit = false;
		Program.Launch ();
	}

	/// <summary>
	/// Runs commands and returns what they printed.
	/// </summary>
	public static string Run (params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			foreach (string command in commands) {
				Program.Run (command);
			}
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	public static bool Shown (string name)
	{
		return SceneManager.objects.Any (o => o.name == name && o.activeSelf);
	}

	public static T Get<T> ()
	{
		return SceneManager.objects.SelectMany (o => o.components).OfType<T> ().First ();
	}
}
