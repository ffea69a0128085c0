// The menu and the level as Unity would load them, built in code: the objects that each scene holds, their
// public fields set as the scene sets them. Prefabs are inactive objects, as assets stand outside a scene.
using UnityEngine;
using UnityEngine.UI;

public static class scenes
{
	/// <summary>
	/// The new object joins the scene under construction. Inactive objects are skipped by Find and
	/// by Engine's Awake, Start and Update calls. y is always 0, so positions lie in the x-z plane.
	/// </summary>
	static GameObject obj (string name, bool active = true, string tag = "Untagged", float x = 0, float z = 0) {
		GameObject g = new GameObject (name) { tag = tag };
		g.SetActive (active);
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	/// <summary>
	/// The clip name is what AudioSource.Play prints as "sound: NAME" when the source is not muted.
	/// </summary>
	static AudioSource sound (GameObject g, string clip) {
		AudioSource s = g.AddComponent<AudioSource> ();
		s.clip = new AudioClip { name = clip };
		return s;
	}

	/// <summary>
	/// The camera is tagged MainCamera, so Camera.main finds it.
	/// </summary>
	public static void menu () {
		GameObject cam = obj ("camera", true, "MainCamera");
		cam.AddComponent<Camera> ();
		GameManager1 manager = cam.AddComponent<GameManager1> ();
		manager.click_sound = sound (cam, "click");
		manager.music = sound (cam, "menu_music");
		main_menu_1 menu = obj ("main_menu").AddComponent<main_menu_1> ();
		// Every public GameObject field of main_menu_1 gets an object of the same name, and only
		// main_menu_item starts active. The tests look these panels up by field name.
		foreach (var field in typeof (main_menu_1).GetFields ())
			if (field.FieldType == typeof (GameObject))
				field.SetValue (menu, obj (field.Name, field.Name == "main_menu_item"));
		menu.anim = new[] { obj ("anim_1"), obj ("anim_2") };
		foreach (string name in new[] { "music_btn", "sound_btn" }) {
			GameObject button = obj (name);
			sprite_swapper swap = button.AddComponent<sprite_swapper> ();
			// The chained assignment makes on_sprite and the Image's first sprite the same object.
			// The "_on" and "_off" names are what the tests read back.
			swap.on_sprite = button.AddComponent<Image> ().sprite = new Sprite { name = name + "_on" };
			swap.off_sprite = new Sprite { name = name + "_off" };
		}
		GameObject title = obj ("title");
		title.AddComponent<Text> ();
		// Indexed by language_changer.language_number: 0, 1 or 2, so language 2 shows "Hauptmenü".
		title.AddComponent<language_changer> ().texts = new[] { "Main menu", "Menu principal", "Hauptmenü" };
		obj ("read_date").AddComponent<read_date> ().release_date = "2020-01-01";
		obj ("share").AddComponent<Share> ();
		// Tagged ads_obj, the tag the ads manager is looked up by.
		obj ("ads", true, "ads_obj").AddComponent<ads_manager> ();
	}

	public static void level () {
		GameObject cam = obj ("camera", true, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<GameManager> ().click_sound = sound (cam, "click");
		obj ("ingamegui", true, "ingamegui").AddComponent<InGameGUI> ();
		game_starter starter = obj ("game_starter").AddComponent<game_starter> ();
		// The enemy templates are inactive and tagged enemy_soldier. Their clones copy the tag, so
		// tag searches count only placed enemies.
		starter.prefabs_enemy_objs = new[] { obj ("enemy_0", false, "enemy_soldier"), obj ("enemy_1", false, "enemy_soldier") };
		foreach (GameObject enemy in starter.prefabs_enemy_objs)
			enemy.AddComponent<enemy_soldier> ();
		// The spawn points lie at z 10 with x 0, 3, 20 and 40. The barrel at (1.5, 10) is 1.5 from
		// each of the first two, and building_1 at (20, 14) is 4 from the third.
		float[] spawn_x = { 0, 3, 20, 40 };
		Transform[] spawn_points = new Transform[4];
		for (int i = 0; i < 4; i++)
			spawn_points[i] = obj ("spawn_" + i, false, "Untagged", spawn_x[i], 10).transform;
		// Slot 0 stays null and only slots 1 and 2 are filled, so only levels 1 and 2 have an
		// environment.
		starter.env_array = new GameObject[3];
		starter.env_array_pos = new Transform[3];
		// Both environments share the same four spawn points and element list. env_pos_i lies at z
		// = -10 * i.
		for (int i = 1; i < 3; i++) {
			starter.env_array[i] = obj ("env_" + i, false);
			starter.env_array_pos[i] = obj ("env_pos_" + i, false, "Untagged", 0, -10 * i).transform;
			array_start_pos pos = starter.env_array[i].AddComponent<array_start_pos> ();
			pos.array_enemy_pos = spawn_points;
			pos.level_elements = new[] { 0, 1, 0, 2, 1, 0 };
		}
		starter.level_show_text = obj ("level_text").AddComponent<Text> ();
		starter.start_panel = obj ("start_panel");
		starter.tutorial_panel = obj ("tutorial_panel", false);
		starter.tips_panel = obj ("tips_panel", false);
		starter.start_objs = new[] { obj ("fire_btn"), obj ("crosshair") };
		starter.player = obj ("player");
		starter.skin = new GUISkin ();
		// Both effects are inactive templates shared by all three targets.
		GameObject[] effects = { obj ("explosion", false), obj ("smoke", false) };
		string[] targets = { "barrel", "building_1", "building_2" };
		float[] target_x = { 1.5f, 20, 60 };
		for (int i = 0; i < 3; i++) {
			// Target z is 10, 14 and 18. Index 0 is the barrel and the others are buildings.
			on_barrel_explode target = obj (targets[i], true, "Untagged", target_x[i], 10 + 4 * i).AddComponent<on_barrel_explode> ();
			target.is_building = i > 0;
			target.destroy_prefab = effects;
		}
		obj ("ads", true, "ads_obj").AddComponent<ads_manager> ();
	}
}
