/*
 * Counts the cheeses touched into the kept container, resets that count at Start, and on win saves
 * the best score, opens the next level and loads the end scene.
 */
using UnityEngine;

public class player : MonoBehaviour {
	
	GameObject cont;
	
	void Start () {
		cont = GameObject.Find("container");
		container cntnr = cont.GetComponent("container") as container;
		cntnr.chesee = 0;
	}
	
	void OnTriggerEnter (Collider other) {
		container cntnr = cont.GetComponent("container") as container;
		if (other.tag == "cheese") {
			cntnr.chesee++;
			Destroy(other.gameObject);
		}
	}
	
	void win () {
		container cntnr = cont.GetComponent("container") as container;
		cntnr.nextlevl = Application.loadedLevel+1;
		// In scene 1.1, which is index 1, key "0" gets the cheeses plus one when that is higher,
		// and key "1" opens at 1.
		string key = string.Format("{0}", Application.loadedLevel-1);
		if (cntnr.chesee+1 > PlayerPrefs.GetInt(key)) PlayerPrefs.SetInt(key, cntnr.chesee+1);
		string next = string.Format("{0}", Application.loadedLevel);
		if (PlayerPrefs.GetInt(next) == 0) PlayerPrefs.SetInt(next, 1);
		Application.LoadLevel("end");
	}
	
	void scale () {
		if (transform.localScale.x == 1) transform.localScale = Vector3.one*0.5f;
		else transform.localScale = Vector3.one;
	}
}
