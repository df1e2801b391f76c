using UnityEngine;

public class scaler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shrinks by one unit per second and stops at scale 1, so an enlarged object eases back to
		// normal size.
		transform.localScale -= Vector3.one*Time.deltaTime; 
		if (transform.localScale.x < 1) transform.localScale = Vector3.one;
	}
}
