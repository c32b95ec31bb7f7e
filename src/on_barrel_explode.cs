/*
 * Spawns destroy_prefab when explode_barrel is called, then a coroutine scans every
 * "enemy_soldier" object. Soldiers closer than 6 units die, and those closer than 15 units take 50
 * damage. After the scan it plays the barrel sound, switches the music to 2 and destroys the
 * barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class on_barrel_explode : MonoBehaviour {

	public GameObject destroy_prefab;
	float max_explode_distance = 15f;
	float min_explode_distance = 6f;


	void Start () {
	}

	public void explode_barrel()
	{
		Instantiate (destroy_prefab,transform.position,transform.rotation);
		StartCoroutine (check_and_strike());
	}

	IEnumerator check_and_strike()
	{
		yield return null;
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		foreach (GameObject obj in objs) 
		{
			if (obj != null) 
			{
				float distance = Vector3.Distance (obj.transform.position, transform.position);
				if (distance < min_explode_distance && obj!=null) {
					obj.SendMessage ("die_with_barrel_explosion");
				} 
				else if (distance < max_explode_distance && obj!=null) 
				{
					obj.SendMessage ("damage_is",50f);
				}
				// Every soldier found gets this message, including those beyond 15 units that take
				// no damage.
				obj.SendMessage ("start_shooting");
			}
		}

		if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
			GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("barrel_shot_sound");
		}
		if (GameObject.FindGameObjectWithTag ("ingame_music") != null) {
			GameObject.FindGameObjectWithTag ("ingame_music").SendMessage ("change_music", 2);
		}
		Destroy (gameObject);
	}

	void OnDestroy()
	{
		StopCoroutine ("check_and_strike");
	}
}
