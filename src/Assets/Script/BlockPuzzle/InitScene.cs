/*
 * Sets app-wide runtime options when the object wakes, then waits two frames in a coroutine before
 * loading the Intro scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitScene : MonoBehaviour {
	void Awake() {
		Application.runInBackground = true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
		Application.targetFrameRate = 60;
	}

	IEnumerator Start() {
		yield return null;

		yield return null;

		SceneManager.LoadScene ("Intro");
	}
}
