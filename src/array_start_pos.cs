/*
 * Holds an environment's enemy spawn points and its list of level elements.
 */
using UnityEngine;

public class array_start_pos : MonoBehaviour
{
	public Transform[] array_enemy_pos;
	public int[] level_elements;
}
