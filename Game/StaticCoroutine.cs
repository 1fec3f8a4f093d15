using UnityEngine;
using System.Collections;

//Attach this to any object to make a static coroutine
public class StaticCoroutine : MonoBehaviour {
	/// <summary>
	/// Set by the last StaticCoroutine to run Awake. It is null until one has.
	/// </summary>
	public static StaticCoroutine instance;//Internal Instance reference used by the rest of the script

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Waits for the wrapped coroutine to finish, then runs onComplete; a null callback becomes a
	/// no-op.
	/// </summary>
	IEnumerator Perform(IEnumerator coroutine, System.Action onComplete = null) {
		//Set to an empty function
		if (onComplete == null)
			onComplete = () => {};

		//Perform the coroutine
		yield return StartCoroutine(coroutine);

		//Execute the 'OnComplete' function
		onComplete();
	}

	/// <summary>
	/// Lets non-MonoBehaviour code start coroutines on the shared instance.
	/// </summary>
	public static void DoCoroutine(IEnumerator coroutine, System.Action onComplete = null) {
		//Perform the coroutine from the instance
		instance.StartCoroutine(instance.Perform(coroutine, onComplete));
	}

}
