/*
 * Loads the main menu scene in the background while an optional full-screen movie plays, then lets
 * the scene activate once loading is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameSplash : MonoBehaviour {

	public string videoName;

	private void Start() {
		AsyncOperation loadingOperation = SceneManager.LoadSceneAsync (GameConstants.MainMenuScene);
		loadingOperation.allowSceneActivation = false;

		if (videoName != null) {
			Handheld.PlayFullScreenMovie(videoName, Color.black, FullScreenMovieControlMode.CancelOnInput);
		}

		StartCoroutine (showSplash (loadingOperation));
	}

	private IEnumerator showSplash(AsyncOperation operation) {
		// While activation is held back, Unity stops progress at 0.9, so this loop waits for that
		// point.
		while (operation.progress < 0.9f) {
			yield return null;
		}
		operation.allowSceneActivation = true;
	}

}
