/*
 * Shows the off sprite when music (sprite_swap) or sound (sprite_swap2) is muted, else the on
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class sprite_swapper : MonoBehaviour
{
	public Sprite on_sprite, off_sprite;

	public void sprite_swap(){
		GetComponent<Image> ().sprite = GameManager1.isMusicMute ? off_sprite : on_sprite;
	}

	public void sprite_swap2(){
		GetComponent<Image> ().sprite = GameManager1.isSoundMute ? off_sprite : on_sprite;
	}
}
