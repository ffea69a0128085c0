/*
 * Handles the destruction of an explosive barrel or, when is_building is set, a building. It
 * spawns the destroy_prefab effects, then damages nearby enemies, plays sound and music cues and
 * removes itself. Both public entry points end in the same check_and_strike coroutine.
 */
using UnityEngine;
using System.Collections;

public class on_barrel_explode : MonoBehaviour 
{
	public  bool is_building = false; 
	public  GameObject[] destroy_prefab = new GameObject[2];
    float max_explode_distance = 10f;
    float min_explode_distance = 6f;

    /// <summary>
    /// Only buildings use this: each explode_barrel call takes 100, so the fifth hit brings 500 to
    /// 0 and destroys it.
    /// </summary>
    float health = 500;

	void  Start () {
	}

	public  void  explode_barrel () {
        health -= 100f;
        if (is_building && health <= 0)
        {
            for (int i = 0; i < destroy_prefab.Length; i++)
            {
                Instantiate(destroy_prefab[i], transform.position, transform.rotation);
            }
            StartCoroutine(check_and_strike());
        }
        else if (!is_building)
        {
            for (int i = 0; i < destroy_prefab.Length; i++)
            {
                // Barrel effects use a fixed -90 degree X rotation instead of the object's own
                // rotation.
                Instantiate(destroy_prefab[i], transform.position, Quaternion.Euler(-90f, 0, 0));
            }
            StartCoroutine(check_and_strike());
        }
	}

	public  void  explode_barrel_rocket () {
		// Rocket hits skip the health check, so a building is destroyed on the first call.
		if(is_building)
        {
			for (int i = 0; i < destroy_prefab.Length; i++)
            {
				Instantiate (destroy_prefab [i], transform.position, transform.rotation);
			}
			StartCoroutine (check_and_strike ());
		}
		else if(!is_building)
        {
			for (int i = 0; i < destroy_prefab.Length; i++)
            {
				Instantiate(destroy_prefab[i], transform.position, Quaternion.Euler(-90f, 0, 0));
			}
			StartCoroutine (check_and_strike ());
		}
	}

	IEnumerator  check_and_strike (){
		// Waits one frame after the effects are spawned before measuring enemy distances.
		yield return null;	
		GameObject[] enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		foreach (var enemy in enemies) {
			if(enemy!=null){ 
                var dist = Vector3.Distance (enemy.transform.position, transform.position);
				// Enemies closer than 6 units die outright, those from 6 up to 10 take 50 damage,
				// and every tagged enemy, however far away, is told to start shooting.
				if (dist < min_explode_distance && enemy != null) {
					if (is_building) {
						enemy.SendMessage ("die_with_building");
					} else {
						enemy.SendMessage ("die_with_barrel_explosion");
					}
				} else if (dist < max_explode_distance && enemy != null) {
					enemy.SendMessage ("damage_is", 50f);
				}
				enemy.SendMessage ("start_shooting");
			}
		}

		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			if (is_building) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("barrel_shot_sound");
			} else {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("barrel_shot_sound");
			}
		}
		if (GameObject.FindGameObjectWithTag ("ingame_music") != null) {			
			GameObject.FindGameObjectWithTag ("ingame_music").SendMessage ("change_music", 2);
		}
		// Destroying the object ends this coroutine, so this must stay the last step.
		Destroy (this.gameObject);
	}
}
