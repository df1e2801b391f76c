/*
 * Keeps three numbers on an object that survives scene loads.
 */
using UnityEngine;

public class container : MonoBehaviour {
	
	public int chapter = -1;
	public int chesee;
	public int nextlevl;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
