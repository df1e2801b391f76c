/*
 * Runs the end-of-level screen from values on the shared container object, which it finds again
 * each frame. It hides the first star when chesee is 0, shows the second and third stars after one
 * and two seconds when chesee exceeds 1 and 2, and shows the level digit. A click on any of its
 * buttons loads a scene and sets isload, after which OnGUI covers the screen with loading images.
 */
using UnityEngine;

public class EndScreen : MonoBehaviour {
	
	public Texture2D loading;
	public Texture2D load;
	public Texture2D[] DigitTextures = new Texture2D[20];
	bool isload;
	
	public bool isend;
	
	public GameObject RateAppButton;
	public GameObject net;
	public GameObject MainMenuButton;
	public GameObject RetryButton;
	public GameObject NextLevelButton;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject LevelNumberDisplay;
	
	GameObject cont;
	
	float startTime;
		
	void Start () {
		cont = GameObject.Find("container");
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		cont = GameObject.Find("container");
		container cntnr = cont.GetComponent("container") as container;
		if (!isend) {
			if (Time.time-startTime > 1 && cntnr.chesee > 1) Star2.SetActiveRecursively(true);
			if (Time.time-startTime > 2 && cntnr.chesee > 2) Star3.SetActiveRecursively(true);
			// The level digit comes from (nextlevl-1)%20, where 0 stands for 20: nextlevl 5 gives
			// 4 and texture index 3, while nextlevl 21 gives 0 and index 19.
			if ((cntnr.nextlevl-1)%20 == 0) {
				LevelNumberDisplay.renderer.material.mainTexture = DigitTextures[19];
			}
			else {
				LevelNumberDisplay.renderer.material.mainTexture = DigitTextures[(cntnr.nextlevl-1)%20-1];
			}
			if (cntnr.chesee == 0) {
				Star1.SetActiveRecursively(false);
			}
		}
		// Buttons are hit-tested with a ray cast from the mouse position that reaches 100 units.
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100)) {
			if (hit.collider.gameObject == MainMenuButton) {
					if (Input.GetMouseButtonDown(0)) {
						Application.LoadLevel(0);
						isload = true;
					}
			}
			if (hit.collider.gameObject == RetryButton) {
					if (Input.GetMouseButtonDown(0)) {
						Application.LoadLevel(cntnr.nextlevl-1);
						isload = true;
					}
			}
			if (hit.collider.gameObject == NextLevelButton) {
					if (Input.GetMouseButtonDown(0)) {
						// When nextlevl is 7, the player goes back to scene 0 instead of loading
						// another level.
						if (cntnr.nextlevl == 7) {
							Application.LoadLevel(0);
						}
						else {
							Application.LoadLevel(cntnr.nextlevl);
						}
						isload = true;
					}
			}
			if (hit.collider.gameObject == RateAppButton) {
					if (Input.GetMouseButtonDown(0)) {
						Application.OpenURL("https://play.google.com/store/apps/details?id=studio.example.WhereIsMyCheese");
						Application.LoadLevel(0);
						isload = true;
					}
			}
			if (hit.collider.gameObject == net) {
					if (Input.GetMouseButtonDown(0)) {
						Application.LoadLevel(0);
						isload = true;
					}
			}
		}
	}
	
	void OnGUI () {
		if (isload) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), load);
			GUI.DrawTexture(new Rect(Screen.width-Screen.height*0.4f, Screen.height*0.9f, Screen.height*0.4f, Screen.height*0.1f), loading);
		}
	}
}
