/*
 * Spins the object around its up axis at rotate degrees per second.
 */
using UnityEngine;

public class rotator : MonoBehaviour {
	
	public int rotate;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(Vector3.up*rotate*Time.deltaTime);
	}
}
