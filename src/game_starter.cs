/*
 * Builds the current level and holds the match in a paused pre-start state until start_the_game is
 * called. Awake picks the level from GameManager.level_no and spawns its environment and enemies.
 * OnEnable caches the in-game GUI and freezes time, and Start hides start_objs and may request an
 * ad. start_the_game then resumes time, switches the GUI mode, reactivates start_objs, shows the
 * tips and tutorial panels and disables this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_starter : MonoBehaviour
{
	bool is_game_started = false;
	public bool play_it_is = false;
	public GUISkin skin;
    float native_width = 1280;
    float native_height = 800;
	int level_no;
	InGameGUI gui_script;

    public GameObject[] prefabs_enemy_objs;
	public GameObject[] env_array;
	public Transform[] env_array_pos;
	public Text level_show_text;
	public GameObject start_panel;

	public GameObject tutorial_panel;
    public GameObject tips_panel;

	public GameObject[] start_objs;
	public GameObject player;

    bool once_called = false;
    GameObject ads_obj;

	void Awake (){       
		if (play_it_is) {
			Camera.main.GetComponent<GameManager> ();
		} else {
			level_no = GameManager.level_no;
            
            // A stored level of 0 is treated as level 1 and written back to GameManager.
            if (level_no==0)
			{
				level_no = 1;
				GameManager.level_no = level_no;
			}

			// Any level not below env_array.Length falls back to 1, so env_array and env_array_pos
			// need at least two entries for index 1 to exist.
			if (level_no >= env_array.Length)
            {
				Debug.Log ("level number is greater than what we have made");
				level_no=1;
				GameManager.level_no = level_no;
			}
				
			GameManager.level_no = level_no;
            
            if (env_array [level_no] != null) {
				GameObject env = Instantiate (env_array [level_no], env_array_pos [level_no].position, env_array_pos [level_no].rotation);
                array_start_pos pos_script = env.GetComponent<array_start_pos>();
                
                // Enemies fill spawn points round-robin from a random start: with 3 points and a
                // start of 2, successive valid elements go to points 2, 0, 1, 2 and so on.
                int spawn_pos_no = Random.Range(0, pos_script.array_enemy_pos.Length);
                

                foreach (int level_element in pos_script.level_elements) {
                    // Each level element indexes prefabs_enemy_objs; out-of-range entries are
                    // logged and skipped without advancing the spawn point.
                    if(level_element >=0 && level_element < prefabs_enemy_objs.Length){
                        var enemy = Instantiate(prefabs_enemy_objs[level_element], pos_script.array_enemy_pos[spawn_pos_no].position, Quaternion.identity);
                        if (level_element == 0)
                        {
                            // Only enemies made from prefab 0 are told which spawn point they got.
                            enemy.SendMessage("my_spawn_id", spawn_pos_no);
                        }
                        spawn_pos_no += 1;
                        if (spawn_pos_no >= pos_script.array_enemy_pos.Length)
                        {
                            spawn_pos_no = 0;
                        }
                    }else{
                        Debug.Log("see your input regarding generation of the enemies");
                    }
                }
			}
		}
	}

    void OnEnable(){
        // OnEnable runs before Start, so gui_script is already set when Start uses it.
        gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
        gui_script.Mode = -1;

        // Time is frozen only on the first enable, and the game stays paused until start_the_game
        // sets timeScale back to 1.
        if (!is_game_started) {
			is_game_started = true;
			Time.timeScale = 0f;
		}
	}

	void Start () {
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        
        gui_script.Mode = -1;
        GameManager.soldier_killed = 0; 
		// start_objs stay inactive during the pre-start screen and are reactivated in
		// start_the_game.
		foreach (var start_obj in start_objs) {
			if(start_obj != null){
				start_obj.SetActive(false);
			}	
		}
		level_show_text.text = level_no.ToString ();

		if (!once_called && read_date.dev_release)
        {
            show_ads();
        }
    }

	void Update () {
	}

	public void start_the_game(){
        // once_called makes every call after the first return at once, so time, GUI mode and
        // panels are set only once.
        if (once_called)
        {
            return;
        }
        
        once_called = true;
        Time.timeScale = 1f;
		gui_script.Mode = 0;

        if (GameObject.FindGameObjectWithTag("tut_manager"))
        {
            GameObject.FindGameObjectWithTag("tut_manager").SendMessage("custom_start");
        }
        else
        {
            print("tut_manager not found");
        }

        StartCoroutine (gui_script.permit_to_fire());


        if (GameObject.FindGameObjectWithTag("interactive_sound") != null) {
			// Random.Range(0, 2) returns 0 or 1, so the voice line plays with 1-in-2 odds, and
			// always on level 1.
			if (Random.Range (0, 2) == 0 || level_no == 1) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_kill_them_all");
			}
		}

		foreach (var start_obj in start_objs) {
			if(start_obj != null){
				start_obj.SetActive(true);
			}				
		}

        if (GameManager.level_no == 1)
        {
            tips_panel.SetActive(true);
        }
        else
        {
            tips_panel.SetActive(false);
        }


        start_panel.SetActive (false);
        // The tutorial panel shows unless the stored "tut" value is exactly 3; a missing key reads
        // as 0, so it shows.
        if(PlayerPrefs.GetInt("tut")!=3){
			tutorial_panel.SetActive (true);
		}
		// Disabling the component stops its Update calls; if it is enabled again, is_game_started
		// keeps OnEnable from refreezing time.
		base.enabled = false;
		Camera.main.SendMessage ("play_click_sound");
        // add for ads and analytics
        if(ads_obj != null)
        {
            ads_obj.SendMessage("hide_banner");
        }
    }
    
    /* add for ads and analytics */
    public void show_ads()
    {
        if(ads_obj != null)
        {
            ads_obj.SendMessage("start_ad");
        }
    }
}
