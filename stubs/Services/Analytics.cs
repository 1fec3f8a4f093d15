// Stand-in for GoogleAnalyticsV3 (Google Analytics for Unity): a component that prints the session start
// and the screens it is told to log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Debug.Log("Analytics: session started"); }

	public void LogScreen(string title) { Debug.Log("Analytics: screen " + title); }
}
