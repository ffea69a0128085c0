/*
 * Runs a main-menu screen by switching UI panels on and off from button handlers and keeping
 * settings in PlayerPrefs. Start picks the first screen: the language panel on first launch,
 * weapon selection when GameManager1.make_weapon_selection is set, and otherwise the main menu
 * with the ad panel. Navigation goes from play to mission selection, then level selection, then
 * weapon selection. The chosen mission is kept in the static mission_no and folded into
 * GameManager.level_no. The exit flow reads the "yes_no_rate_us" key to decide between a rating
 * prompt, a popup or quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DarkArtsStudios.ScreenshotCreator;
using UnityEngine.Purchasing.Security;

public class main_menu_1 : MonoBehaviour
{
	/// <summary>
	/// True means muted. It mirrors the PlayerPrefs "Music" value "yes" and is copied to
	/// GameManager1.isMusicMute on every toggle.
	/// </summary>
	private bool isMusicMute;
	private bool isSoundMute;
	public GameObject level_selection_panel, setting_menu_panel, main_menu_panel, main_menu_item, mission_selection_panel,
	Weapon_Selection, rate_us_panel, adv_panel, header_panel, store_panel, store_penel_play, nec_panel;
	int level_no;
	int levels_unlocked = 1;
	GameObject ads_obj;
	/// <summary>
	/// Static, so it keeps its value across scene loads. mission_btn_pressed sets it and
	/// level_btn_pressed reads it.
	/// </summary>
	public static int mission_no = 0;
	public GameObject[] anim;
	/// <summary>
	/// Makes exit_rate show the want_to_rate prompt at most once per menu instance.
	/// </summary>
	bool once;
	public GameObject want_to_rate, share_panel;
    public GameObject languages_panel;
    bool first_time;

    void Awake()
	{
		
		game_data.is_game_end = false;
	}

	void Start()
	{
        // On first launch the main menu stays hidden until language_selection_panel closes the
        // language panel and opens it.
        if (PlayerPrefs.HasKey("first_time") == false)
        {
            PlayerPrefs.SetInt("first_time", 1);
            languages_panel.SetActive(true);
            first_time = true;
        }
        else
        {
            main_menu_panel.SetActive(true);
        }

        // Start writes 1 here, while the ad calls in the handlers below need this key to read 0.
        if (!PlayerPrefs.HasKey ("Playing_first_time")) {
			PlayerPrefs.SetInt ("Playing_first_time", 1);
		}
		// Only the exact value "yes" counts as muted. Any other stored value, or no key at all,
		// leaves music on.
		if (PlayerPrefs.GetString("Music") == "yes")
		{
			isMusicMute = true;
		}
		else
		{
			isMusicMute = false;
		}

		if (PlayerPrefs.GetString("Sound") == "yes")
		{
			isSoundMute = true;
		}
		else
		{
			isSoundMute = false;
		}
		if (PlayerPrefs.HasKey ("levels_unlocked") == false) {
			PlayerPrefs.SetInt ("levels_unlocked", 1);
		}
		// Key values: 1 shows the rating or share popup on exit, 0 quits at once, and -1 shows the
		// want_to_rate prompt first.
		if (!PlayerPrefs.HasKey ("yes_no_rate_us")) {
			PlayerPrefs.SetInt ("yes_no_rate_us", 1);
		}

		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		// Clearing the flag means only this one load jumps straight to weapon selection; later
		// loads show the normal menu.
		if (GameManager1.make_weapon_selection) {
			GameManager1.make_weapon_selection = false;
			main_menu_panel.SetActive (false);
			main_menu_item.SetActive (false);
			Weapon_Selection.SetActive (true);
		} else {
			adv_panel.SetActive (true);
		}
		// If nothing carries the tag, ads_obj stays null. show_ads then does nothing, and
		// remove_adds searches for it again.
		if (GameObject.FindGameObjectWithTag ("ads_obj") != null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	public void play_btn_presssed(){
		main_menu_panel.SetActive (false);
		main_menu_item.SetActive (false);
		adv_panel.SetActive (false);

		mission_selection_panel.SetActive (true);
		header_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
		if (anim.Length > 0) {
			foreach (GameObject item in anim) {
				item.SetActive (false);
			}
		}
	}
	public void setting_btn_pressed()
	{
		main_menu_item.SetActive (false);
		main_menu_panel.SetActive (false);
		 if(read_date.dev_release && PlayerPrefs.GetInt ("Playing_first_time", 0) == 0){
			show_ads ();
		}
		setting_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
		if (anim.Length > 0) {
			foreach (GameObject item in anim) {
				item.SetActive (false);
			}
		}
	}
	public void exit(){
		if(read_date.dev_release && PlayerPrefs.GetInt ("Playing_first_time", 0) == 0){
			show_ads ();
		}
		rate_us_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void rate_us_btn_pressed(){
		Application.OpenURL (links.rate_us_link);
		Camera.main.SendMessage ("Click");
	}
	public void more_game_pressed(){
		Application.OpenURL (links.more_games_link);
		Camera.main.SendMessage ("Click");
	}
	public void mission_btn_pressed(int mission_no_pressed){
		mission_no = mission_no_pressed;
		mission_selection_panel.SetActive (false);
		level_selection_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void back_of_mission_pressed(){
		main_menu_item.SetActive (true);
		main_menu_panel.SetActive (true);
		adv_panel.SetActive (true);
		mission_selection_panel.SetActive (false);
		Camera.main.SendMessage ("Click");
	}
	public void level_btn_pressed(int level_no_pressed){
		level_no = level_no_pressed;
		// Each mission spans 30 level numbers. For example, mission_no 2 with level button 5 gives
		// 5 + 60 = 65.
		level_no = level_no + (mission_no * 30);
		GameManager.level_no = level_no;

		level_selection_panel.SetActive (false);
		if(read_date.dev_release && PlayerPrefs.GetInt ("Playing_first_time", 0) == 0){
			show_ads ();
		}
		Weapon_Selection.SetActive (true);	
		Camera.main.SendMessage ("Click");
	}
	public void back_of_level_selection_pressed(){
		level_selection_panel.SetActive (false);
		mission_selection_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	/// <summary>
	/// Flips the mute state, saves it, and copies it to GameManager1. It then asks the pressed
	/// button to swap its sprite so the icon matches.
	/// </summary>
	public void music_clicked(GameObject button_clicked)
	{
		if(!isMusicMute)
		{
			Camera.main.SendMessage ("Click");
			isMusicMute = true;
			PlayerPrefs.SetString("Music","yes");
			GameManager1.isMusicMute = true;
		}
		else
		{
			Camera.main.SendMessage ("Click");
			isMusicMute = false;
			PlayerPrefs.SetString("Music","no");
			GameManager1.isMusicMute = false;
		}
		button_clicked.SendMessage ("sprite_swap");
	}
	public void sound_clicked(GameObject sound_btnClicked)
	{
			if(!isSoundMute)
		{
			Camera.main.SendMessage ("Click");
				isSoundMute = true;
				PlayerPrefs.SetString("Sound","yes");
			GameManager1.isSoundMute = true;
		}
		else
		{
			Camera.main.SendMessage ("Click");
			isSoundMute = false;	
			PlayerPrefs.SetString("Sound","no");
			GameManager1.isSoundMute = false;	
		}
			sound_btnClicked.SendMessage ("sprite_swap2");
	}
	public void back_of_setting_pressed(){
		setting_menu_panel.SetActive (false);
		main_menu_item.SetActive (true);
		main_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void show_ads(){
		if (ads_obj != null) {
			ads_obj.SendMessage ("start_ad");

		}
	}
		public void open_more_games1() {
		Application.OpenURL(links.more_games_link1);
	}
	public void store_open(){
		// Opens the store only when neither store panel is already showing.
		if(store_penel_play.activeSelf == false && store_panel.activeSelf == false){
			store_panel.SetActive (true);
		}

	}
	public void show_pop_up(){
		// Shows the rating panel until "rate_us_pressed" holds a nonzero value, then shows the
		// share panel instead.
		if(PlayerPrefs.GetInt ("rate_us_pressed",0) == 0){
			rate_us_panel.SetActive (true);
		}else{
			share_panel.SetActive (true);
		}
	}
	public void quit(){ 
		Application.Quit ();
	}
	public void exit_rate()
	{
		if(read_date.dev_release && PlayerPrefs.GetInt ("Playing_first_time", 0) == 0){
			show_ads ();
		}
		// Trace for -1: the first call shows the prompt. A second call skips it, finds the value
		// is not 1, and quits.
		if (!once && PlayerPrefs.GetInt ("yes_no_rate_us") == -1) {
			want_to_rate.SetActive (true);
			once = true;
		} else {
			if (PlayerPrefs.GetInt ("yes_no_rate_us") == 1) {
				show_pop_up ();
			} else {
				Application.Quit ();
			}
		}
	}
	/// <summary>
	/// Answers other than 0 or 1 change nothing. Yes saves 1 so later exits go straight to the
	/// popup, and no saves 0 so later exits quit.
	/// </summary>
	public void yes_or_no(int answer){
		if (answer == 1) {
			want_to_rate.SetActive (false);
			PlayerPrefs.SetInt ("yes_no_rate_us", 1);
			show_pop_up ();
		} else if (answer == 0) {
			want_to_rate.SetActive (false);
			PlayerPrefs.SetInt ("yes_no_rate_us", 0);
			Application.Quit ();
		}
	}
public void nec_open(){
		if(nec_panel.activeSelf == false){
			nec_panel.SetActive (true);
		}
	}
	public void share_game(){
		// Depends on a Share component being present somewhere in the loaded scene.
		Share share_script = FindObjectOfType(typeof(Share)) as Share;
		share_script.share_game ();
	}
	public void privacy(){
		Application.OpenURL (links.privacy_link);
	}
	public void remove_adds(){
		// Searches again because the tagged ads object may not have existed when Start ran.
		if (ads_obj == null) {
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		}
		if (ads_obj != null) {
			ads_obj.SendMessage ("buy_remove_ads");
		}
}
    public void language_selection_panel(int lang_id)
    {
        // Saves the choice for later launches and also sets the static
        // language_changer.language_number so the current session uses it.
        PlayerPrefs.SetInt("language_selected", lang_id);
        language_changer.language_number = lang_id;
        languages_panel.SetActive(false);
        main_menu_panel.SetActive(true);
    }

    public void language_change()
    {
        languages_panel.SetActive(true);
        main_menu_panel.SetActive(false);
    }
    public void open_fb_link()
    {
        Application.OpenURL(links.fb_link);
    }
}
