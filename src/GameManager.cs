/*
 * Holds level number and kill count statics; plays clicks unless sound is muted.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static int level_no;
	public static int soldier_killed;
	public AudioSource click_sound;

	public void play_click_sound(){
		if (!GameManager1.isSoundMute) {
			click_sound.Play ();
		}
	}
}
