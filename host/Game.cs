// The start: stands in for the Unity player. It builds each scene's objects in code, with the game's scripts on them
// and blank named textures for art, runs frames, reads taps from standard input and prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Game {
	/// <summary>
	/// Index order is the level number: 0 is the menu, 1 to 6 are the levels and 7 is the end
	/// screen, and player.win counts on this order.
	/// </summary>
	static string[] scenes = { "menu", "1.1", "1.2", "1.3", "2.1", "2.2", "2.3", "end" };
	/// <summary>
	/// Raised by Build, consumed by Frame.
	/// </summary>
	static bool built;
	
	public static void Main () {
		Begin();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) Run(line);
	}
	
	// A fresh game: no objects, no saved values, the menu loaded.
	public static void Begin () {
		// Invariant culture keeps float.Parse and the 0.## output on a dot, whatever the locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// These statics outlive a game, so each call of Begin resets them.
		GameObject.scene.Clear();
		PlayerPrefs.DeleteAll();
		AudioListener.volume = 1;
		Application.quit = false;
		Screen.width = 800;
		Screen.height = 480;
		Application.scenes = scenes;
		Application.build = Build;
		// LoadLevel only queues the menu; this Frame builds it and, through built, runs its first
		// frame.
		Application.LoadLevel(0);
		Frame();
	}
	
	public static void Run (string line) {
		string[] w = line.Split(' ');
		GameObject g = w.Length > 1 ? GameObject.Find(w[1]) : null;
		GameObject cam = GameObject.Find("Main Camera");
		// The camera gives the object's screen point, e.g. world (0, 1.5) maps to (400, 340) at
		// 800x480; with no object or no camera the point is (-1, -1), which is off screen.
		Vector3 p = g != null && cam != null ? (cam.GetComponent("Camera") as Camera).WorldToScreenPoint(g.transform.position) : new Vector3(-1, -1, 0);
		bool seen = p.x > 0 && p.x < Screen.width && p.y > 0 && p.y < Screen.height;
		// && binds before ||, so tap and click need a visible target, while move needs only an
		// existing one.
		if ((w[0] == "tap" || w[0] == "click") && !seen || w[0] == "move" && g == null) Console.WriteLine(w[1] + " is not on screen");
		else if (w[0] == "tap") {
			// A tap is a Began frame, an Ended frame, then a frame with no touch.
			Touch(p, TouchPhase.Began, 0);
			Touch(p, TouchPhase.Ended, 0);
			Frame();
		}
		else if (w[0] == "swipe") Touch(new Vector3(Screen.width/2, Screen.height/2, 0), TouchPhase.Moved, float.Parse(w[1]));
		else if (w[0] == "click") {
			Input.mousePosition = p;
			Input.mouseDown = true;
			Frame();
		}
		else if (w[0] == "move") {
			// z is kept so the object stays at its depth for Overlap; the frame then fires any new
			// trigger.
			g.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), g.transform.position.z);
			Frame();
		}
		else if (w[0] == "wait") for (int i = 0; i < Math.Round(float.Parse(w[1])/0.02f); i++) Frame();
		else if (w[0] == "show") foreach (GameObject o in GameObject.scene)
			if (o.active && o.renderer != null) Console.WriteLine("{0} {1:0.##} {2:0.##} {3:0.##} {4}", o.name, o.transform.position.x, o.transform.position.y, o.transform.localScale.x, o.renderer.material.mainTexture.name);
	}
	
	// Input lasts one frame; a scene just loaded runs its first frame before the next command.
	static void Frame () {
		Application.RunFrame(0.02f);
		Input.touches = new Touch[0];
		Input.mouseDown = false;
		if (built) {
			built = false;
			Frame();
		}
	}
	
	static void Touch (Vector3 p, TouchPhase phase, float dx) {
		Touch t = new Touch();
		t.position = new Vector2(p.x, p.y);
		t.deltaPosition = new Vector2(dx, 0);
		t.phase = phase;
		Input.touches = new Touch[] { t };
		Frame();
	}
	
	/// <summary>
	/// Any name but menu and end builds the same level.
	/// </summary>
	static void Build (string scene) {
		built = true;
		if (scene == "menu") Menu();
		else if (scene == "end") End();
		else Level();
	}
	
	static void Menu () {
		MainMenu m = MainCamera().AddComponent<MainMenu>();
		m.wall = Obj("wall", 0, 0, 13, null);
		// At z -1 the wall is nearer the camera at z -10 than the buttons at 0, so a ray meets it
		// first (t 9 against 10).
		m.wall.transform.position = new Vector3(0, 0, -1);
		m.play = Obj("play", 0, -1.5f, 1, null);
		m.name = Obj("name", 0, 1.5f, 2, null);
		m.MuteButton = Obj("MuteButton", 5, 1, 1, null);
		m.exit = Obj("exit", -5, 1, 1, null);
		m.back = Obj("back", 5.4f, 1, 1, null);
		m.ChapterSelector = new GameObject("ChapterSelector");
		m.ChapterButton1 = Obj("ChapterButton1", 0, 0, 3, m.ChapterSelector);
		m.ChapterButton2 = Obj("ChapterButton2", -6, 0, 3, m.ChapterSelector);
		m.ChapterButton3 = Obj("ChapterButton3", -12, 0, 3, m.ChapterSelector);
		m.ChapterButton4 = Obj("ChapterButton4", -18, 0, 3, m.ChapterSelector);
		m.ChapterButton5 = Obj("ChapterButton5", -24, 0, 3, m.ChapterSelector);
		m.line = Obj("line", 0, -2.6f, 1, null);
		m.point = Obj("point", 1.3f, -2.6f, 0.5f, null);
		m.ChapterLevels = new GameObject("ChapterLevels");
		m.LevelButtons = new GameObject[20];
		for (int i = 0; i < 20; i++) {
			// Five columns 1.8 apart from x -3.6 and four rows 1.4 apart from y 1.8, so i 7 is
			// button 8 at (0, 0.4).
			m.LevelButtons[i] = Obj(string.Format("{0}", i+1), -3.6f+i%5*1.8f, 1.8f-i/5*1.4f, 1, m.ChapterLevels);
			m.LevelButtons[i].tag = "button";
		}
		m.CounterDisplay = Obj("CounterDisplay", -5, 1, 1, null);
		for (int i = 0; i < 5; i++) m.bcifr[i] = Obj("bcifr" + i, -4.4f+i*0.5f, 1, 0.5f, m.CounterDisplay);
		// Awake marks it kept, then it leaves the scene list, so it gets no messages and Find
		// cannot return it; only the contain field holds it.
		m.contain = new GameObject("container");
		m.contain.AddComponent<container>();
		GameObject.scene.Remove(m.contain);
		m.DigitTextures = Blanks("0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "chapter", "total");
		m.LevelTextures = Blanks("locked", "open", "star1", "star2", "star3");
		m.ChapterTextures = Blanks("locked2", "locked3", "locked4", "locked5");
		m.mute = Blank("mute");
		m.nonmute = Blank("nonmute");
		m.loading = Blank("loading");
		m.load = Blank("load");
		m.nety = Blank("nety");
		m.ChapterSelector.SetActiveRecursively(false);
		m.line.active = false;
		m.point.active = false;
		m.ChapterLevels.SetActiveRecursively(false);
		m.CounterDisplay.SetActiveRecursively(false);
	}
	
	static void Level () {
		Obj("Player", -5, 0, 1, null).AddComponent<player>().gameObject.tag = "Player";
		for (int i = 1; i <= 3; i++) {
			// Cheeses sit at x -3.5, -2 and -0.5; unit boxes overlap only when under 1 apart, so a
			// player moved onto one cheese touches just that one.
			GameObject c = Obj("cheese" + i, -5+i*1.5f, 0, 1, null);
			c.tag = "cheese";
			c.AddComponent<rotator>().rotate = 90;
		}
		GameObject s = Obj("smaller", 1, 0, 1, null);
		s.AddComponent<AudioSource>();
		s.AddComponent<smaller>();
		GameObject b = Obj("bigger", 3, 0, 1, null);
		b.AddComponent<AudioSource>();
		// The bigger gate is the smaller script with issmaller false.
		b.AddComponent<smaller>().issmaller = false;
		Obj("goal", 5, 0, 1, null).AddComponent<WinTrigger>();
		Obj("burst", 0, 2.5f, 0.5f, null).AddComponent<scaletodie>();
		new GameObject("saver").AddComponent<saver>();
	}
	
	static void End () {
		EndScreen e = MainCamera().AddComponent<EndScreen>();
		e.MainMenuButton = Obj("MainMenuButton", -4.8f, -2, 1, null);
		e.RetryButton = Obj("RetryButton", -2.4f, -2, 1, null);
		e.NextLevelButton = Obj("NextLevelButton", 0, -2, 1, null);
		e.RateAppButton = Obj("RateAppButton", 2.4f, -2, 1, null);
		e.net = Obj("net", 4.8f, -2, 1, null);
		e.Star1 = Obj("Star1", -2, 1.5f, 2, null).AddComponent<scaler>().gameObject;
		e.Star2 = Obj("Star2", 0, 1.5f, 2, null).AddComponent<scaler>().gameObject;
		e.Star3 = Obj("Star3", 2, 1.5f, 2, null).AddComponent<scaler>().gameObject;
		e.Star2.active = false;
		e.Star3.active = false;
		e.LevelNumberDisplay = Obj("LevelNumberDisplay", -5, 3, 1, null);
		e.DigitTextures = new Texture2D[20];
		for (int i = 0; i < 20; i++) e.DigitTextures[i] = Blank(string.Format("{0}", i+1));
		e.loading = Blank("loading");
		e.load = Blank("load");
	}
	
	static GameObject MainCamera () {
		GameObject c = new GameObject("Main Camera");
		c.transform.position = new Vector3(0, 0, -10);
		c.AddComponent<Camera>();
		c.AddComponent<AudioSource>();
		return c;
	}
	
	static GameObject Obj (string name, float x, float y, float size, GameObject parent) {
		GameObject g = new GameObject(name);
		// The parent is set first, so x and y are world coordinates, stored relative to the
		// parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = Vector3.one*size;
		// Each object gets a texture named like itself and a box collider of its size, which both
		// taps and triggers use.
		g.AddComponent<Renderer>().material.mainTexture = Blank(name);
		g.AddComponent<Collider>();
		return g;
	}
	
	static Texture2D Blank (string name) {
		Texture2D t = new Texture2D();
		t.name = name;
		return t;
	}
	
	static Texture2D[] Blanks (params string[] names) {
		return Array.ConvertAll(names, Blank);
	}
}
