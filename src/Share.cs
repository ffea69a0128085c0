/*
 * Opens a mail draft whose body is the escaped store link.
 */
using UnityEngine;

public class Share : MonoBehaviour
{
	public void share_game(){
		Application.OpenURL ("mailto:?body=" + System.Uri.EscapeDataString (links.rate_us_link));
	}
}
