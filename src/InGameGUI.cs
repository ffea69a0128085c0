using UnityEngine;
using System.Collections;

public class InGameGUI : MonoBehaviour
{
	public int Mode;
	public bool can_fire;

	/// <summary>
	/// Waits one frame, so the tap that starts the game fires no shot.
	/// </summary>
	public IEnumerator permit_to_fire(){
		yield return null;
		can_fire = true;
	}
}
