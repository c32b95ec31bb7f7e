/*
 * Keeps static kill counters that Start resets, and decides when a level ends. Once
 * waves_completed is set, Update checks every few frames whether no "enemy_soldier" objects remain
 * and the humvee and heli counts have reached this level's totals, which counts as a win.
 * call_game_end plays the matching sound and, 0.4 s later, sends game_is_ended with the outcome to
 * this GameObject. player_dead and game_lost_called end the level as a loss through the same path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager :MonoBehaviour{
    public static int level_no ;

    public static int humvee_destroyed;

    public static int heli_destroyed;

    public static int soldier_killed;

	public static int soldier_head_killed;

	public static int soldier_body_killed;

	public static bool waves_completed;

    int counter;
    bool is_game_end;
    int max_humvee;
    int max_heli;

	[HideInInspector]
    public bool is_game_status;
	bool game_end_called;

	void Awake () {
		enemy_spawner spawner = GameObject.FindGameObjectWithTag ("enemy_spawner").GetComponent<enemy_spawner>();
		// The totals are indexed by the static level_no, so level_no must already hold a valid
		// index into the spawner's arrays before this Awake runs.
		max_humvee = spawner.number_of_humvees[level_no];
		max_heli = spawner.number_of_helis [level_no];
	}

	void Start()
	{
		humvee_destroyed = 0;
		heli_destroyed = 0;
		soldier_killed = 0;
		soldier_head_killed = 0;
		soldier_body_killed = 0;
		waves_completed = false;
		is_game_end = false;
	}

    void Update () {
		if (is_game_end)
			return;
		
		if(waves_completed == false  || is_game_end == true)
    	 return;

		// counter counts 1 to 6 and then resets to 0, so the tag search runs about once every six
		// frames.
		if(counter<=6)
        counter++;
        if(counter >= 6)
        {
        	counter = 0;
        	GameObject[] objs = GameObject.FindGameObjectsWithTag("enemy_soldier");
            if( objs.Length <= 0 && humvee_destroyed>=max_humvee && heli_destroyed >= max_heli)
            {
                is_game_end=true;
               	is_game_status = true;
               	call_game_end();
            }
        }
    }

	public void call_game_end()
	{
		// Only the first call does anything, so the first outcome, win or loss, is final.
		if (game_end_called == false) {
			game_end_called = true;
			Invoke ("send_msg_for_game_end",.4f);
			if (is_game_status == true) {
				if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
					GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_mission_accomplished");
				}
			}
			else {
				if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
					GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_generic_mission_fail");
				}
			}
		}
	}

	public void send_msg_for_game_end()
	{
		// true means the level was won and false means it was lost.
		gameObject.SendMessage ("game_is_ended", is_game_status);
	}

	public void player_dead()
	{
		is_game_status = false;
		call_game_end ();
	}

	public bool is_game_ended()
	{
		return game_end_called;
	}

	public void game_lost_called()
	{
		is_game_status = false;
		call_game_end ();
	}
}
