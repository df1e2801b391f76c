/*
 * Drives the menu as a small state machine: state 0 shows the title, state 1 a swipeable row of
 * five chapter buttons, and state 2 the level buttons of one chapter. Start loads saved level
 * values from PlayerPrefs, totals them per chapter and unlocks chapters. Update handles the first
 * touch by raycast, drags and snaps the chapter row, and refreshes the counter digits and the
 * buttons anchored to the screen edges. The shared container object carries the chosen chapter
 * between scenes, while setChapter, activate and deactivate switch which objects are visible.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public Texture2D mute;
	public Texture2D nonmute;
	
	bool act2;
	bool act3;
	bool act4;
	bool act5;
	
	public Texture2D loading;
	public Texture2D load;
	bool isload;
	
	public GameObject wall;
	public GameObject MuteButton;
	public GameObject exit;
	public GameObject play;
	public GameObject ChapterButton1;
	public GameObject ChapterButton2;
	public GameObject ChapterButton3;
	public GameObject ChapterButton4;
	public GameObject ChapterButton5;
	public GameObject ChapterSelector;
	public GameObject back;
	public GameObject CounterDisplay;
	public GameObject line;
	public GameObject point;
	public GameObject ChapterLevels;
	public GameObject name;
	public GameObject contain;
	
	public Texture2D nety;
	
	/// <summary>
	/// Menu state: 0 is the title, 1 the chapter row, 2 the level list of one chapter.
	/// </summary>
	int state = 0;
	int chapter;
	public float screenAspect;
	public float screenWidth;
	public float screenHeight;
	float nexttime = 0;
	public bool left;
	public bool right;
	public float nextx;
	
	GameObject cont;
	
	public GameObject[] LevelButtons = new GameObject[5];
	public GameObject[] bcifr = new GameObject[5];
	
	public Texture2D[] LevelTextures = new Texture2D[4];
	public Texture2D[] ChapterTextures = new Texture2D[4]; 
	public Texture2D[] DigitTextures = new Texture2D[10];
	/// <summary>
	/// Saved value per level, used as an index into LevelTextures; 0 means locked, because a level
	/// button showing LevelTextures[0] cannot be opened.
	/// </summary>
	public int[] lvlstat = new int[100];
	/// <summary>
	/// Per-chapter totals of each level's saved value above 1, shown by the counter.
	/// </summary>
	public int[] koll = new int[5];
	public int sum;
	Vector3 bah;
	
	bool click = false;
	bool go = false;
	bool move = false;
	bool settled;
	bool done;
	
	float timef;
		
	void Start () {
		cont = GameObject.Find("container");
		// Reuses the container from an earlier scene if there is one; otherwise it creates one and
		// renames it, because Instantiate adds a clone suffix and the later Find calls by name
		// would miss it.
		if (cont==null) {
			cont = Instantiate(contain, Vector3.zero, Quaternion.identity) as GameObject;
			cont.name = "container";
		}
		container cntnr = cont.GetComponent("container") as container;
		// Reads the keys "0" to "5"; a stored 3 at index 4 adds 2 to koll[1], since index/3 picks
		// the chapter.
		for (int i = 0; i < 6; i++) {
			if (PlayerPrefs.HasKey(string.Format("{0}", i))) {
				lvlstat[i] = PlayerPrefs.GetInt(string.Format("{0}", i));
				if (lvlstat[i] > 1) koll[i/3] += lvlstat[i]-1;
			}
			else lvlstat[i] = 0;
		}
		// The first level is open even when nothing has been saved.
		if (lvlstat[0] == 0) lvlstat[0] = 1;
		// A chapter other than -1 means the player came back from a level, so the menu opens
		// straight on that chapter's level list.
		if (cntnr.chapter != -1) {
			deactivate();
			play.active = false;
			name.active = false;
			state = 2;
			ChapterLevels.SetActiveRecursively(true);
			setChapter(cntnr.chapter); 
		}
		// Chapters 2 to 5 open when their checked lvlstat entry is nonzero; otherwise the button
		// gets a locked texture from ChapterTextures.
		if (lvlstat[3] != 0) act2 = true;
			else ChapterButton2.renderer.material.mainTexture = ChapterTextures[0];
		if (lvlstat[40] != 0) act3 = true;
			else ChapterButton3.renderer.material.mainTexture = ChapterTextures[1];
		if (lvlstat[60] != 0) act4 = true;
			else ChapterButton4.renderer.material.mainTexture = ChapterTextures[2];
		if (lvlstat[80] != 0) act5 = true;
			else ChapterButton5.renderer.material.mainTexture = ChapterTextures[3];
		sum = koll[0]+koll[1]+koll[2]+koll[3]+koll[4];
		// In state 0 the music waits until the wall is touched in Update.
		if (state != 0) audio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// Outside the title screen the touch wall is no longer needed.
		if (state != 0 && wall != null) Destroy(wall);
		MuteButton.active = play.active;
		exit.active = play.active;
		back.active = !play.active;
		move = false;
		settled = false;
		// settled is true only when the chapter row is within 0.1 of a slot at 0, 6, 12, 18 or 24,
		// so a swipe that ends over a chapter button does not open it.
		if ((ChapterSelector.transform.position.x < 0.1f && ChapterSelector.transform.position.x > -0.1f) ||
			(ChapterSelector.transform.position.x < 6.1f && ChapterSelector.transform.position.x > 5.9f) ||
			(ChapterSelector.transform.position.x < 12.1f && ChapterSelector.transform.position.x > 11.9f) ||
			(ChapterSelector.transform.position.x < 18.1f && ChapterSelector.transform.position.x > 17.9f) ||
			(ChapterSelector.transform.position.x < 24.1f && ChapterSelector.transform.position.x > 23.9f)
			) settled = true;
		// Only the first touch is read, and the ray reaches 100 units.
		if (Input.touchCount>0) {
			Ray ray = camera.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100)) {
				if (hit.collider.gameObject == wall) {
					if (Input.GetTouch(0).phase == TouchPhase.Began) {
						Destroy(wall);		
						audio.Play();
					}
				}
				if (hit.collider.gameObject == play) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						activate();
						play.active = false;
						name.active = false;
						state = 1;
					}
				}
				if (hit.collider.gameObject == MuteButton) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						// Volume toggles between exactly 1 and 0; any other volume takes the
						// unmute branch and is set to 1.
						if (AudioListener.volume == 1) {
							MuteButton.renderer.material.mainTexture = mute;
							AudioListener.volume = 0;
						} else {
							MuteButton.renderer.material.mainTexture = nonmute;
							AudioListener.volume = 1;
						}
					}
				}
				if (hit.collider.gameObject == exit) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						Application.Quit();
					}
				}
				if (hit.collider.gameObject == ChapterButton1) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && settled){
						deactivate();
						state = 2;
						ChapterLevels.SetActiveRecursively(true);
						setChapter(1); 
					}
				}
				if (hit.collider.gameObject == ChapterButton2) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && act2 && settled){
						deactivate();
						state = 2;
						ChapterLevels.SetActiveRecursively(true);
						setChapter(2); 
					}
				}
				if (hit.collider.gameObject == ChapterButton3) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && act3 && settled){
						deactivate();
						state = 2;
						ChapterLevels.SetActiveRecursively(true);
						setChapter(3); 
					}
				}
				if (hit.collider.gameObject == ChapterButton4) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && act4 && settled){
						deactivate();
						state = 2;
						ChapterLevels.SetActiveRecursively(true);
						setChapter(4); 
					}
				}
				if (hit.collider.gameObject == ChapterButton5) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && act5 && settled){
						deactivate();
						state = 2;
						ChapterLevels.SetActiveRecursively(true);
						setChapter(5); 
					}
				}
				// Back steps from the level list to the chapter row, and from the chapter row to
				// the title.
				if (hit.collider.gameObject == back) {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && settled){
						if (state == 2) {
							activate();	
							state = 1;
							ChapterLevels.SetActiveRecursively(false);
						} else if (state == 1) {
							deactivate();
							state = 0;
							play.active = true;
							name.active = true;
						}
					}
				}
				// Level buttons load the scene named chapter, dot, button name, so chapter 2 with
				// a button named 3 loads "2.3"; buttons showing the locked texture are ignored.
				if (hit.collider.tag == "button") {
					if (Input.GetTouch(0).phase == TouchPhase.Ended && hit.collider.renderer.material.mainTexture != LevelTextures[0]){ 
 						Application.LoadLevel(string.Format("{0}", chapter) + "." + hit.collider.name);
						isload = true;
					}
				}
			}
		
		}
		if (Input.touchCount>0) {
			// Dragging in state 1 slides the row against the finger, and move blocks snapping
			// while the finger moves or rests.
			if (Input.GetTouch(0).phase == TouchPhase.Moved && state == 1) {
				move = true;
				Vector2 deltaPos = Input.GetTouch(0).deltaPosition;
				ChapterSelector.transform.Translate(-deltaPos.x*Vector3.right*Time.deltaTime);
			}
		}
		if (Input.touchCount>0) {
			if (Input.GetTouch(0).phase == TouchPhase.Stationary) {
				move = true; 
			}
		}
		// The position marker maps row x to 1.3 - x/8.95, clamped to the range -1.4 to 1.3: x 0
		// gives 1.3, and x 24 gives about -1.38.
		point.transform.position = new Vector3(1.3f-ChapterSelector.transform.position.x/8.95f, point.transform.position.y, point.transform.position.z);
		if (point.transform.position.x >= 1.3f) point.transform.position = new Vector3(1.3f, point.transform.position.y, point.transform.position.z);
		if (point.transform.position.x <= -1.4f) point.transform.position = new Vector3(-1.4f, point.transform.position.y, point.transform.position.z);
		
		// When the row rests between slots and nothing is moving it, nextx becomes the nearest
		// multiple of 6 from 0 to 24: x 8.5 gives 6 and a glide to the left, x 10 gives 12 and a
		// glide to the right.
		if (ChapterSelector.transform.position.x != 0) {
			if (ChapterSelector.transform.position.x != 6) {
				if (ChapterSelector.transform.position.x != 12) {
					if (ChapterSelector.transform.position.x != 18) {
						if (ChapterSelector.transform.position.x != 24) {
							if (!left) {
								if (!right) {
									if (!move) {
										nextx = Mathf.Round(ChapterSelector.transform.position.x/6)*6;
										if (nextx < 0) nextx = 0;
										if (nextx > 24) nextx = 24;
										if (nextx > ChapterSelector.transform.position.x) {
											right = true;
										} else {
											left = true;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The glide runs at 16 units per second and stops after it passes nextx, so it overshoots
		// by at most one frame's step.
		if (left) {
			if (ChapterSelector.transform.position.x >= nextx){
				ChapterSelector.transform.Translate(-Vector3.right*16*Time.deltaTime);
			} else left = false;
		}
		if (right) {
			if (ChapterSelector.transform.position.x <= nextx) {
				ChapterSelector.transform.Translate(Vector3.right*16*Time.deltaTime);
			} else right = false;
		}	
		// Once the row is still, x is rounded to a whole number, which lands on the slot when the
		// overshoot is under half a unit.
		if (left == false && right == false && move == false){
			if (ChapterSelector.transform.position.x != Mathf.Round(ChapterSelector.transform.position.x)){
				ChapterSelector.transform.position = new Vector3(Mathf.Round(ChapterSelector.transform.position.x), ChapterSelector.transform.position.y, ChapterSelector.transform.position.z);
			}
		}
		// State 1 shows sum in up to three digits and blanks leading zeros with nety: sum 47 shows
		// blank, 4, 7, and sum 7 shows blank, blank, 7.
		if (state > 0) {
			CounterDisplay.SetActiveRecursively(true);
			if (state == 1) {
				bcifr[0].active = false;
				bcifr[1].active = false;
				CounterDisplay.renderer.material.mainTexture = DigitTextures[11];
				if (sum/100 != 0)  {
					bcifr[2].renderer.material.mainTexture = DigitTextures[sum/100];
				} 
				else {
					bcifr[2].renderer.material.mainTexture = nety;
				}
				bcifr[3].renderer.material.mainTexture = DigitTextures[((sum%100)/10)];
				if (sum/10 == 0) {
					bcifr[3].renderer.material.mainTexture = nety;
				}
				bcifr[4].renderer.material.mainTexture = DigitTextures[(sum%10)];
			}
			// State 2 shows the current chapter's koll total as two digits, with the tens blanked
			// when they are zero.
			if (state == 2) {
				CounterDisplay.renderer.material.mainTexture = DigitTextures[10];
				bcifr[2].active = false;
				bcifr[3].active = false;
				bcifr[4].active = false;
				if (koll[chapter-1]/10 != 0) {
					bcifr[0].renderer.material.mainTexture = DigitTextures[koll[chapter-1]/10];
				}
					else {
						bcifr[0].renderer.material.mainTexture = nety;
					}
				bcifr[1].renderer.material.mainTexture = DigitTextures[koll[chapter-1]%10];
			}
		} else {
			CounterDisplay.SetActiveRecursively(false);
		}
		// The width/height ratio times 3.6 sets the x positions of the edge buttons: at 1920x1080
		// it is 6.4, which puts back at 5.8 and exit at -5.4.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		screenAspect = screenWidth/screenHeight*3.6f;
		back.transform.position = new Vector3(screenAspect-0.6f, 1, back.transform.position.z);
		CounterDisplay.transform.position = new Vector3(-screenAspect+1, 1, CounterDisplay.transform.position.z);
		exit.transform.position = new Vector3(-screenAspect+1, 1, exit.transform.position.z);
		MuteButton.transform.position = new Vector3(screenAspect-1, 1, exit.transform.position.z);
	}
	
	/// <summary>
	/// Stores the chapter in container so that Start can reopen it after a level. Level buttons 0
	/// to 2 take their textures from lvlstat starting at 3*(act-1), so chapter 2 reads entries 3 to
	/// 5, and buttons 3 to 19 get the locked texture.
	/// </summary>
	void setChapter (int act) {
		for (int i = 0; i < 3; i++) {
			cont = GameObject.Find("container");
			container cntnr = cont.GetComponent("container") as container;
			cntnr.chapter = act;
			chapter = act;
			LevelButtons[i].renderer.material.mainTexture = LevelTextures[lvlstat[i+3*(act-1)]];
 		}
		for (int i = 3; i < 20; i++) LevelButtons[i].renderer.material.mainTexture = LevelTextures[0];
	}
	
	/// <summary>
	/// Hides the chapter row and its marker; activate shows them again.
	/// </summary>
	void deactivate(){
		ChapterButton1.active = false;
		ChapterButton2.active= false;
		ChapterButton3.active = false;
		ChapterButton4.active = false;
		ChapterButton5.active = false;
		line.active = false;
		point.active = false;
	}
	
	void activate() {
		ChapterButton1.active = true;
		ChapterButton2.active= true;
		ChapterButton3.active = true;
		ChapterButton4.active = true;
		ChapterButton5.active = true;
		line.active = true;
		point.active = true;
	}
	
	/// <summary>
	/// While a level scene loads, covers the menu with the loading images, as EndScreen does.
	/// </summary>
	void OnGUI () {
		if (isload) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), load);
			GUI.DrawTexture(new Rect(Screen.width-Screen.height*0.4f, Screen.height*0.9f, Screen.height*0.4f, Screen.height*0.1f), loading);
		}
	}
}
