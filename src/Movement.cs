using UnityEngine;

/// <summary>
/// The level's vehicle movement. The level clears ismoving2 before it leaves or reloads the scene.
/// </summary>
public class Movement : MonoBehaviour
{
	public static bool ismoving2;
}
