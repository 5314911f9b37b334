/*
 * Marks a checkpoint done when the Player-tagged collider enters it, advances the gameplay's
 * checkpoint count, shows the next sibling checkpoint if there is one, and hides itself.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	public bool checkPointCompleted;

	void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag (GameConstants.PlayerTag)) {
			return;
		}
		checkPointCompleted = true;
		Gameplay gameplay = FindObjectOfType<Gameplay> ();
		gameplay.currentCheckPoint++;
		// After the increment, currentCheckPoint is the index of the sibling to show next; once it
		// reaches the child count, nothing more is shown.
		if (gameplay.currentCheckPoint < transform.parent.childCount) {
			transform.parent.GetChild (gameplay.currentCheckPoint).gameObject.SetActive (true);
		}
		gameObject.SetActive (false);
	}
}
