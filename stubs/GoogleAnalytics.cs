// Stand-in for the analytics service: the scene's analytics object, which prints each screen name
// it logs and sends nothing.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake ()
	{
		instance = this;
	}

	public void LogScreen (string title)
	{
		Console.WriteLine ("[analytics] " + title);
	}
}
