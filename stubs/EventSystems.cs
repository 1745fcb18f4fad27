// Stand-in for Unity's UI event system (namespace UnityEngine.EventSystems): passes the player's
// click on to the handler its button is wired to, a public method of a script in the loaded scene,
// with the int argument the button gives, if any.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine.EventSystems
{
	public static class EventSystem
	{
		public static void Click (string scriptName, string methodName, int? argument)
		{
			MonoBehaviour script = SceneManager.objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().First (s => s.GetType ().Name == scriptName);
			script.GetType ().GetMethod (methodName).Invoke (script, argument.HasValue ? new object[] { argument.Value } : null);
		}
	}
}
