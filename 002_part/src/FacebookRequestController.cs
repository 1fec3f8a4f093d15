using UnityEngine;

/// <summary>
/// Holds the friend search text. When not empty, friend rows whose name does not contain it are
/// hidden.
/// </summary>
public class FacebookRequestController : MonoBehaviour {
	public static string searchString = "";
}
