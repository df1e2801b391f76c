/*
 * Plays a sound and sends "scale" with this trigger's position to any object that enters at a
 * matching size.
 */
using UnityEngine;

public class smaller : MonoBehaviour {
	public bool issmaller = true;
	void OnTriggerEnter (Collider other) {
		if (issmaller) {
			// With issmaller set, only objects at x scale exactly 1 react; otherwise only those at
			// exactly 0.5 react.
			if (other.gameObject.transform.localScale.x == 1) {
				audio.Play();
				other.gameObject.SendMessage("scale", transform.position, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (!issmaller) {
			if (other.gameObject.transform.localScale.x == 0.5f) {
				audio.Play();
				other.gameObject.SendMessage("scale", transform.position, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
