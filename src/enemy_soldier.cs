/*
 * Enemy state: spawn id, health and alert flag. Damage to zero or below, or a building or barrel
 * death, adds a kill and destroys the object.
 */
using UnityEngine;

public class enemy_soldier : MonoBehaviour
{
	public int spawn_id = -1;
	public float health = 100f;
	public bool is_alerted;

	public void my_spawn_id(int id){
		spawn_id = id;
	}

	public void damage_is(float damage){
		health -= damage;
		if (health <= 0) {
			die ();
		}
	}

	public void die_with_building(){
		die ();
	}

	public void die_with_barrel_explosion(){
		die ();
	}

	public void start_shooting(){
		is_alerted = true;
	}

	void die(){
		GameManager.soldier_killed += 1;
		Destroy (gameObject);
	}
}
