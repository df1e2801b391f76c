/*
 * Drives the game through Game.Run commands and checks object state, textures, saved values and
 * the printed log. xUnit makes a new instance for each test, so the constructor points the console
 * at a StringWriter before Game.Begin resets the statics and loads the menu, and every later print
 * lands in it. Lookups go through GameObject.Find, which sees only active objects still in the
 * scene list, so Assert.Null covers both hidden and destroyed objects.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Each test starts a fresh game at the menu and plays it with the host's commands; one class, so one test at a time.
public class GameTests {
	StringWriter screen = new StringWriter();
	
	public GameTests () {
		// Redirecting first lets the log hold the menu's load line too.
		Console.SetOut(screen);
		Game.Begin();
	}
	
	void Run (params string[] lines) {
		foreach (string l in lines) Game.Run(l);
	}
	
	// From a chapter's levels: plays LEVEL, takes the first CHEESES cheeses and reaches the goal.
	void Play (string level, int cheeses) {
		Run("tap " + level);
		// Player x -5+i*1.5 matches the cheese positions built by Game.Level, so i 1 is -3.5.
		for (int i = 1; i <= cheeses; i++) Run(string.Format("move Player {0} 0", -5+i*1.5f));
		Run("move Player 5 0");
	}
	
	static GameObject Find (string name) {
		return GameObject.Find(name);
	}
	
	static string Tex (string name) {
		return Find(name).renderer.material.mainTexture.name;
	}
	
	[Fact]
	public void The_splash_goes_at_a_tap_and_play_opens_the_chapters_with_the_counter () {
		// The wall lies nearest the camera, so this tap hits it and not the play button behind it.
		Run("tap wall");
		Assert.Null(Find("wall"));
		Assert.Contains("sound: Main Camera", screen.ToString());
		Run("tap play");
		Assert.Null(Find("play"));
		Assert.NotNull(Find("ChapterButton1"));
		Assert.Equal("total", Tex("CounterDisplay"));
		Assert.Equal("nety", Tex("bcifr3"));
		Assert.Equal("0", Tex("bcifr4"));
	}
	
	[Fact]
	public void Locked_chapters_and_levels_do_nothing_and_open_as_levels_are_won () {
		Run("tap play", "swipe -300", "wait 1", "tap ChapterButton2");
		Assert.Equal("locked2", Tex("ChapterButton2"));
		Assert.Null(Find("1"));
		Run("swipe 300", "wait 1", "tap ChapterButton1", "tap 2");
		// Level 2 is still locked, so the tap loads nothing.
		Assert.DoesNotContain("load: 1.2", screen.ToString());
		Run("tap 1");
		// Each turn wins a level and presses Next, walking scenes 1.1 to 2.3; after 2.3, Next
		// leads through the loading draws to the menu.
		for (int i = 0; i < 6; i++) Run("move Player 5 0", "click NextLevelButton");
		Assert.Contains("load: 2.3\nload: end\ndraw: load\ndraw: loading\nload: menu", screen.ToString());
		Run("tap back", "swipe -300", "wait 1");
		Assert.Equal("locked3", Tex("ChapterButton3"));
		Run("tap ChapterButton2");
		Assert.Equal("open", Tex("1"));
	}
	
	[Fact]
	public void A_swipe_moves_the_selector_which_settles_on_the_nearest_chapter_and_the_point_follows () {
		Run("tap play", "swipe -200");
		Assert.Equal(4, Find("ChapterButton1").transform.position.x, 3);
		Run("wait 1");
		Assert.Equal(6, Find("ChapterButton1").transform.position.x);
		Assert.Equal(1.3f-6/8.95f, Find("point").transform.position.x, 3);
		Run("swipe 500");
		Assert.Equal(1.3f, Find("point").transform.position.x);
		Run("wait 1");
		Assert.Equal(0, Find("ChapterButton1").transform.position.x);
	}
	
	[Fact]
	public void A_chapter_shows_its_levels_and_an_open_level_loads_by_its_name () {
		Run("tap play", "tap ChapterButton1");
		Assert.Equal("open", Tex("1"));
		Assert.Equal("locked", Tex("2"));
		Assert.Equal("chapter", Tex("CounterDisplay"));
		Assert.Equal("0", Tex("bcifr1"));
		Run("tap 1");
		// Tapping an open level draws the load textures and then loads scene 1.1.
		Assert.EndsWith("draw: load\ndraw: loading\nload: 1.1\n", screen.ToString());
		Assert.NotNull(Find("Player"));
	}
	
	[Fact]
	public void Back_goes_to_the_chapters_and_the_start_mute_switches_and_exit_quits () {
		Run("tap play", "tap ChapterButton1", "tap back");
		Assert.Null(Find("1"));
		Assert.NotNull(Find("ChapterButton1"));
		Run("tap back");
		Assert.NotNull(Find("play"));
		Assert.Null(Find("ChapterButton1"));
		Run("tap MuteButton");
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("mute", Tex("MuteButton"));
		Run("tap MuteButton");
		Assert.Equal(1, AudioListener.volume);
		Assert.Equal("nonmute", Tex("MuteButton"));
		Run("tap exit");
		Assert.True(Application.quit);
	}
	
	[Fact]
	public void In_a_level_cheeses_count_the_gates_resize_and_the_goal_saves_and_opens_the_next () {
		// Positions -3.5 and -2 are cheese1 and cheese2, so the count reaches 2.
		Run("tap play", "tap ChapterButton1", "tap 1", "move Player -3.5 0", "move Player -2 0");
		Assert.Null(Find("cheese1"));
		Assert.Equal(2, (Find("container").GetComponent("container") as container).chesee);
		Run("move Player 1 0");
		Assert.Equal(0.5f, Find("Player").transform.localScale.x);
		Assert.Contains("sound: smaller", screen.ToString());
		Run("move Player 3 0");
		Assert.Equal(1, Find("Player").transform.localScale.x);
		Run("move Player 5 0");
		// Two cheeses store 2+1 under key "0" for scene 1, and key "1" opens at 1.
		Assert.Equal(3, PlayerPrefs.GetInt("0"));
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Assert.EndsWith("load: end\n", screen.ToString());
	}
	
	[Fact]
	public void The_end_screen_shows_stars_in_time_and_the_level_and_its_buttons_go_where_they_should () {
		Run("tap play", "tap ChapterButton1");
		Play("1", 3);
		Assert.Equal("1", Tex("LevelNumberDisplay"));
		Assert.Null(Find("Star2"));
		// 1.1 s is 55 frames of 0.02 s.
		Run("wait 1.1");
		Assert.NotNull(Find("Star2"));
		Assert.Null(Find("Star3"));
		Run("wait 1");
		Assert.NotNull(Find("Star3"));
		Run("click RetryButton");
		Assert.Equal(1, Application.loadedLevel);
		// The retry wins with no cheese and would store 1, which is below the 4 from three
		// cheeses, so key "0" stays 4.
		Run("move Player 5 0", "wait 2.2");
		Assert.Null(Find("Star1"));
		Assert.Null(Find("Star2"));
		Assert.Equal(4, PlayerPrefs.GetInt("0"));
		Run("click NextLevelButton");
		Assert.Equal(2, Application.loadedLevel);
		Run("move Player 5 0", "click RateAppButton");
		Assert.Contains("open: https://play.google.com/store/apps/details?id=studio.example.WhereIsMyCheese", screen.ToString());
		// RateApp and net both go back to the menu, index 0.
		Assert.Equal(0, Application.loadedLevel);
		Run("tap 2", "move Player 5 0", "click net");
		Assert.Equal(0, Application.loadedLevel);
	}
	
	[Fact]
	public void Back_at_the_menu_after_a_level_it_opens_on_that_chapters_levels () {
		Run("tap play", "tap ChapterButton1");
		Play("1", 2);
		Run("click MainMenuButton");
		Assert.Null(Find("play"));
		Assert.Equal("star2", Tex("1"));
		Assert.Equal("open", Tex("2"));
		Assert.Equal("2", Tex("bcifr1"));
		Run("tap back");
		Assert.Equal("2", Tex("bcifr4"));
	}
	
	[Fact]
	public void Cheeses_spin_the_burst_grows_and_goes_and_stars_settle_at_full_size () {
		Run("tap play", "tap ChapterButton1", "tap 1");
		float y = Find("cheese1").transform.eulerAngles.y;
		Run("wait 0.5");
		// Half a second is 25 frames.
		Assert.Equal(y+45, Find("cheese1").transform.eulerAngles.y, 3);
		Assert.Null(Find("burst"));
		Run("move Player -3.5 0", "move Player 5 0");
		Assert.Equal(2, Find("Star1").transform.localScale.x, 1);
		Run("wait 1.1");
		Assert.Equal(1, Find("Star1").transform.localScale.x);
	}
	
	[Fact]
	public void The_saver_reads_the_saved_value_of_level_1_1 () {
		// The key "1.1" differs from the index keys such as "0" that player.win writes.
		PlayerPrefs.SetInt("1.1", 3);
		Run("tap play", "tap ChapterButton1", "tap 1");
		Assert.Equal(3, (Find("saver").GetComponent("saver") as saver).text1);
	}
}
