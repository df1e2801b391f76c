using UnityEngine;

public class scaler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale -= new Vector3 (1, 1, 1)*Time.deltaTime; 
		if (transform.localScale.x < 1) transform.localScale = Vector3.one;
	}
}
