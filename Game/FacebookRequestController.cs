using UnityEngine;

/// <summary>
/// Holds the friend search text. When not empty, friend rows whose name does not contain it are
/// hidden.
/// </summary>
public class FacebookRequestController : MonoBehaviour {
	public static string searchString = "";

	/// <summary>
	/// The Facebook canvas' search box calls this with the typed text; lists built after it are filtered.
	/// </summary>
	public void searchTextChanged(string text) {
		searchString = text;
	}
}
