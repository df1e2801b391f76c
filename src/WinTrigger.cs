/*
 * Sends "win" to any object tagged Player that enters this trigger.
 */
using UnityEngine;

public class WinTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.collider.gameObject.tag == "Player") other.collider.gameObject.SendMessage("win");
	}
	
}
