/*
 * Plays through the example's menu and level as a player would, asserting on which objects are
 * found, on PlayerPrefs, on statics and on console text. The constructor clears PlayerPrefs and
 * resets statics, so each fact starts as a first launch. relaunch alone mimics a restart that
 * keeps saved prefs. The helpers follow every message with one Engine.Frame, so queued
 * destruction, Updates and coroutine steps land before the next assertion. Console output is
 * captured by swapping the process-wide Console.Out, which is one reason parallel runs are
 * disabled.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test loads a scene of the example and presses what a player presses, one frame after each.
public class jobs
{
	/// <summary>
	/// xUnit builds a new instance for every fact, so this runs before each one.
	/// </summary>
	public jobs () {
		PlayerPrefs.DeleteAll ();
		relaunch ();
	}

	// A new launch: the statics start again, PlayerPrefs stay.
	static void relaunch () {
		// The chained assignment sets all four flags false. GameManager.soldier_killed is not
		// reset here.
		GameManager1.make_weapon_selection = GameManager1.isMusicMute = GameManager1.isSoundMute = read_date.dev_release = false;
		GameManager.level_no = main_menu_1.mission_no = language_changer.language_number = 0;
	}

	/// <summary>
	/// With no value, SendMessage still passes one null argument. The stub's Call drops it for
	/// parameterless methods, so press("play_btn_presssed") works.
	/// </summary>
	static void send (string obj, string method, object value = null) {
		GameObject.Find (obj).SendMessage (method, value);
		Engine.Frame ();
	}

	static void press (string method, object value = null) {
		send ("main_menu", method, value);
	}

	/// <summary>
	/// Find skips inactive objects and objects a Frame has removed, so hidden and destroyed both
	/// give false.
	/// </summary>
	static bool shown (string name) {
		return GameObject.Find (name) != null;
	}

	static void menu () {
		Engine.LoadScene (scenes.menu);
		Engine.Frame ();
	}

	/// <summary>
	/// The finally block restores Console.Out even if act throws, so later facts do not write into
	/// this writer.
	/// </summary>
	static string output (Action act) {
		StringWriter writer = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (writer);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return writer.ToString ();
	}

	/// <summary>
	/// The inactive enemy templates are skipped by the tag search, so only placed clones are
	/// returned.
	/// </summary>
	static enemy_soldier[] enemies () {
		return GameObject.FindGameObjectsWithTag ("enemy_soldier").Select (g => g.GetComponent<enemy_soldier> ()).ToArray ();
	}

	/// <summary>
	/// Counts enemies strictly closer than 6. For example, an enemy at (0, 0, 10) is 1.5 from the
	/// barrel at (1.5, 0, 10).
	/// </summary>
	static int in_reach (string target) {
		return enemies ().Count (e => Vector3.Distance (e.transform.position, GameObject.Find (target).transform.position) < 6);
	}

	[Fact]
	public void first_launch_asks_the_language_and_later_launches_open_the_menu_in_it () {
		menu ();
		Assert.True (shown ("languages_panel"));
		Assert.False (shown ("main_menu_panel"));
		// Index 2 picks the third title text. language_changer.Update writes it during the Frame
		// that press runs.
		press ("language_selection_panel", 2);
		Assert.False (shown ("languages_panel"));
		Assert.Equal ("Hauptmenü", GameObject.Find ("title").GetComponent<Text> ().text);
		// relaunch sets language_number back to 0, so the German title must come from
		// language_changer.Awake reading the saved "language_selected".
		relaunch ();
		menu ();
		Assert.True (shown ("main_menu_panel"));
		Assert.Equal ("Hauptmenü", GameObject.Find ("title").GetComponent<Text> ().text);
		press ("language_change");
		Assert.True (shown ("languages_panel"));
		Assert.False (shown ("main_menu_panel"));
	}

	[Fact]
	public void menu_path_gives_the_level_number_and_the_back_buttons_return () {
		menu ();
		press ("play_btn_presssed");
		Assert.True (shown ("mission_selection_panel"));
		Assert.False (shown ("main_menu_item") || shown ("anim_1"));
		press ("mission_btn_pressed", 2);
		press ("back_of_level_selection_pressed");
		Assert.True (shown ("mission_selection_panel"));
		Assert.False (shown ("level_selection_panel"));
		press ("back_of_mission_pressed");
		Assert.True (shown ("main_menu_panel") && shown ("main_menu_item"));
		Assert.False (shown ("mission_selection_panel"));
		press ("play_btn_presssed");
		press ("mission_btn_pressed", 2);
		Assert.True (shown ("level_selection_panel"));
		press ("level_btn_pressed", 5);
		Assert.Equal (65, GameManager.level_no);
		Assert.True (shown ("Weapon_Selection"));
		Assert.False (shown ("level_selection_panel"));
	}

	[Fact]
	public void weapon_selection_opens_straight_away_once () {
		GameManager1.make_weapon_selection = true;
		menu ();
		Assert.True (shown ("Weapon_Selection"));
		Assert.False (shown ("main_menu_item") || shown ("adv_panel"));
		menu ();
		Assert.False (shown ("Weapon_Selection"));
		Assert.True (shown ("adv_panel"));
	}

	[Fact]
	public void music_and_sound_toggle_their_buttons_and_are_kept () {
		menu ();
		// Taken from the camera's GameManager1. After the scene is rebuilt, a fresh reference is
		// fetched, because the old object is no longer in the scene.
		AudioSource music = Camera.main.GetComponent<GameManager1> ().music;
		press ("setting_btn_pressed");
		Assert.True (shown ("setting_menu_panel"));
		press ("music_clicked", GameObject.Find ("music_btn"));
		press ("sound_clicked", GameObject.Find ("sound_btn"));
		Assert.Equal ("yes", PlayerPrefs.GetString ("Music"));
		Assert.Equal ("yes", PlayerPrefs.GetString ("Sound"));
		// music.mute only follows isMusicMute in GameManager1.Update, which ran in the Frame after
		// the press.
		Assert.True (music.mute);
		Assert.Equal ("music_btn_off", GameObject.Find ("music_btn").GetComponent<Image> ().sprite.name);
		Assert.Equal ("sound_btn_off", GameObject.Find ("sound_btn").GetComponent<Image> ().sprite.name);
		// With sound muted, the back press must print no click.
		Assert.DoesNotContain ("sound: click", output (() => press ("back_of_setting_pressed")));
		Assert.False (shown ("setting_menu_panel"));
		relaunch ();
		menu ();
		music = Camera.main.GetComponent<GameManager1> ().music;
		// relaunch cleared these statics, so true here can only come from GameManager1.Awake
		// reading "yes" from the prefs.
		Assert.True (GameManager1.isMusicMute && GameManager1.isSoundMute && music.mute);
		press ("music_clicked", GameObject.Find ("music_btn"));
		Assert.Equal ("no", PlayerPrefs.GetString ("Music"));
		Assert.False (GameManager1.isMusicMute || music.mute);
		Assert.Equal ("music_btn_on", GameObject.Find ("music_btn").GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void exit_opens_the_rate_panel_then_the_share_panel_and_quit_quits () {
		menu ();
		press ("exit_rate");
		Assert.True (shown ("rate_us_panel"));
		Assert.False (shown ("share_panel"));
		// The saved rate_us_pressed changes what the second exit_rate opens.
		PlayerPrefs.SetInt ("rate_us_pressed", 1);
		press ("exit_rate");
		Assert.True (shown ("share_panel"));
		menu ();
		press ("exit");
		Assert.True (shown ("rate_us_panel"));
		Assert.Contains ("quit", output (() => press ("quit")));
	}

	[Fact]
	public void the_rate_question_is_asked_once_and_yes_or_no_answers_it () {
		menu ();
		// -1 in yes_no_rate_us is the state this fact expects to make the rate question appear.
		PlayerPrefs.SetInt ("yes_no_rate_us", -1);
		Assert.DoesNotContain ("quit", output (() => press ("exit_rate")));
		Assert.True (shown ("want_to_rate"));
		press ("yes_or_no", 2);
		Assert.True (shown ("want_to_rate"));
		Assert.Equal (-1, PlayerPrefs.GetInt ("yes_no_rate_us"));
		Assert.Contains ("quit", output (() => press ("exit_rate")));
		press ("yes_or_no", 1);
		Assert.False (shown ("want_to_rate"));
		Assert.True (shown ("rate_us_panel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("yes_no_rate_us"));
		Assert.Contains ("quit", output (() => press ("yes_or_no", 0)));
		Assert.Equal (0, PlayerPrefs.GetInt ("yes_no_rate_us"));
	}

	[Fact]
	public void outside_pages_and_share_open_their_addresses () {
		menu ();
		string opened = output (() => {
			foreach (string page in new[] { "rate_us_btn_pressed", "more_game_pressed", "open_more_games1", "privacy", "open_fb_link", "share_game" })
				press (page);
		});
		// The mailto body is rate_us_link through Uri.EscapeDataString: ":" becomes %3A, "/" %2F,
		// "?" %3F and "=" %3D. NewLine is appended so each address must end the printed line.
		foreach (string address in new[] { "market://details?id=com.example.program", "market://search?q=pub:Example",
			"https://play.google.com/store/apps/developer?id=Example", "https://example.com/privacy", "https://example.com/facebook",
			"mailto:?body=market%3A%2F%2Fdetails%3Fid%3Dcom.example.program" })
			Assert.Contains ("open " + address + Environment.NewLine, opened);
	}

	[Fact]
	public void ads_show_only_once_released_and_played_and_remove_ads_stays_unpaid () {
		menu ();
		Assert.DoesNotContain ("ads:", output (() => press ("setting_btn_pressed")));
		PlayerPrefs.SetInt ("Playing_first_time", 0);
		Assert.Contains ("ads: interstitial shown", output (() => press ("exit")));
		// Overrides the value read_date.Awake computed during menu().
		read_date.dev_release = false;
		Assert.DoesNotContain ("ads:", output (() => press ("level_btn_pressed", 1)));
		Assert.Contains ("billing: remove ads unpaid", output (() => press ("remove_adds")));
	}

	[Fact]
	public void store_and_nec_panels_open_only_when_closed () {
		menu ();
		press ("store_open");
		press ("nec_open");
		Assert.True (shown ("store_panel") && shown ("nec_panel"));
		menu ();
		GameObject.Find ("main_menu").GetComponent<main_menu_1> ().store_penel_play.SetActive (true);
		press ("store_open");
		Assert.False (shown ("store_panel"));
	}

	[Fact]
	public void level_load_places_the_enemies_and_waits_paused () {
		// Set before LoadScene, because Awake and Start read the statics during the load.
		read_date.dev_release = true;
		GameManager.level_no = 2;
		GameManager.soldier_killed = 7;
		string log = output (() => Engine.LoadScene (scenes.level));
		Assert.Contains ("ads: interstitial shown", log);
		// level_no 2 selects env_2, whose clone carries the shared spawn points.
		Transform[] points = GameObject.Find ("env_2(Clone)").GetComponent<array_start_pos> ().array_enemy_pos;
		enemy_soldier[] placed = enemies ();
		// Five enemies are placed, alternating between the two templates.
		Assert.Equal (new[] { "enemy_0(Clone)", "enemy_1(Clone)", "enemy_0(Clone)", "enemy_1(Clone)", "enemy_0(Clone)" }, placed.Select (e => e.gameObject.name));
		// Positions wrap through the four points from the first one. With start 3, they are points
		// 3, 0, 1, 2, 3, and the even ones carry ids 3, 1, 3. Odd ones keep the default -1.
		int start = Array.FindIndex (points, p => p.position.Equals (placed[0].transform.position));
		for (int i = 0; i < placed.Length; i++) {
			Assert.Equal (points[(start + i) % 4].position, placed[i].transform.position);
			Assert.Equal (i % 2 == 0 ? (start + i) % 4 : -1, placed[i].spawn_id);
		}
		Assert.Equal (0f, Time.timeScale);
		// 7 was set before the load, so 0 shows the load reset the count.
		Assert.Equal (0, GameManager.soldier_killed);
		Assert.Equal (-1, GameObject.Find ("ingamegui").GetComponent<InGameGUI> ().Mode);
		Assert.Equal ("2", GameObject.Find ("level_text").GetComponent<Text> ().text);
		Assert.False (shown ("fire_btn") || shown ("crosshair"));
	}

	[Fact]
	public void a_level_without_an_environment_falls_back_to_1 () {
		// Level 0 hits the null slot 0, and level 3 has no slot at all.
		foreach (int level_no in new[] { 0, 3 }) {
			GameManager.level_no = level_no;
			Engine.LoadScene (scenes.level);
			Assert.Equal (1, GameManager.level_no);
			Assert.True (shown ("env_1(Clone)"));
			Assert.Equal ("1", GameObject.Find ("level_text").GetComponent<Text> ().text);
		}
	}

	[Fact]
	public void start_button_starts_the_level_once () {
		Engine.LoadScene (scenes.level);
		InGameGUI gui = GameObject.Find ("ingamegui").GetComponent<InGameGUI> ();
		// Sent without a Frame. StartCoroutine runs only to the first yield, and permit_to_fire
		// sets can_fire after it.
		string log = output (() => GameObject.Find ("game_starter").SendMessage ("start_the_game"));
		Assert.Contains ("sound: click", log);
		Assert.Contains ("ads: banner hidden", log);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (0, gui.Mode);
		// The next Frame resumes coroutines past their yield, which is when can_fire turns true.
		Assert.False (gui.can_fire);
		Engine.Frame ();
		Assert.True (gui.can_fire);
		Assert.True (shown ("fire_btn") && shown ("crosshair") && shown ("tips_panel") && shown ("tutorial_panel"));
		Assert.False (shown ("start_panel"));
		// A second start must print nothing: no click and no ad call.
		Assert.Equal ("", output (() => send ("game_starter", "start_the_game")));
	}

	[Fact]
	public void start_button_shows_tips_only_on_level_1_and_the_tutorial_until_done () {
		PlayerPrefs.SetInt ("tut", 3);
		GameManager.level_no = 2;
		Engine.LoadScene (scenes.level);
		send ("game_starter", "start_the_game");
		Assert.False (shown ("tips_panel") || shown ("tutorial_panel"));
	}

	[Fact]
	public void a_barrel_bursts_on_the_first_hit_and_kills_the_enemies_in_reach () {
		Engine.LoadScene (scenes.level);
		// Counted before the blast, because killed enemies leave the tag search.
		int killed = in_reach ("barrel");
		Assert.True (killed >= 2);
		GameObject.Find ("barrel").SendMessage ("explode_barrel");
		// Before the Frame, no kill is counted yet.
		Assert.Equal (0, GameManager.soldier_killed);
		Engine.Frame ();
		Assert.Equal (killed, GameManager.soldier_killed);
		Assert.Equal (5 - killed, enemies ().Length);
		Assert.All (enemies (), e => Assert.True (e.is_alerted));
		Assert.True (shown ("explosion(Clone)") && shown ("smoke(Clone)"));
		Assert.False (shown ("barrel"));
	}

	[Fact]
	public void a_building_falls_on_the_fifth_hit_or_one_rocket () {
		Engine.LoadScene (scenes.level);
		int killed = in_reach ("building_1");
		// Four hits leave the building standing and spawn no effect.
		for (int hit = 1; hit < 5; hit++)
			send ("building_1", "explode_barrel");
		Assert.True (shown ("building_1"));
		Assert.False (shown ("explosion(Clone)"));
		send ("building_1", "explode_barrel");
		Assert.False (shown ("building_1"));
		Assert.Equal (killed, GameManager.soldier_killed);
		// Spawn point x 40, z 10 is about 21.5 from building_2 at x 60, z 18, so the rocket kills
		// nobody and the count stays the same.
		send ("building_2", "explode_barrel_rocket");
		Assert.False (shown ("building_2"));
		Assert.Equal (killed, GameManager.soldier_killed);
		Assert.All (enemies (), e => Assert.True (e.is_alerted));
	}
}
