using UnityEngine;

public class scaletodie : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Grows two units per second and is destroyed past 1.4, which takes about 0.2 s from scale
		// 1.
		transform.localScale += new Vector3 (2, 2, 2)*Time.deltaTime; 
		if (transform.localScale.x > 1.4f) {
			Destroy(gameObject);
		}
	}
}
