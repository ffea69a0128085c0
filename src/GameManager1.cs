/*
 * Awake loads mute flags from PlayerPrefs ("yes" mutes); each Update copies the music flag onto
 * the music source, and Click plays only when sound is unmuted.
 */
using UnityEngine;

public class GameManager1 : MonoBehaviour
{
	public static bool make_weapon_selection;
	public static bool isMusicMute;
	public static bool isSoundMute;
	public AudioSource click_sound, music;

	void Awake () {
		isMusicMute = PlayerPrefs.GetString ("Music") == "yes";
		isSoundMute = PlayerPrefs.GetString ("Sound") == "yes";
	}

	void Update () {
		music.mute = isMusicMute;
	}

	public void Click(){
		if (!isSoundMute) {
			click_sound.Play ();
		}
	}
}
