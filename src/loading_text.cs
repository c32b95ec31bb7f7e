/*
 * Shows an animated "LOADING" label while loading a scene in the background, updating a fill bar
 * and a percentage text as it goes. Every 8 frames Update calls assign_string to change the number
 * of dots. start_loading or start_loading_loaded starts the coroutine, which holds scene
 * activation back until progress reaches 0.9. It then shows "99%" for 15 more frames before it
 * lets the scene switch. The shared loaded flag ends the coroutine's loop, changes the label to
 * its completed text and gates onlick_next_pressed. OnEnable clears loaded and hides each non-null
 * entry in objs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loading_text : MonoBehaviour {
	public Text loading_string;

	public GameObject[] objs;
	public Text percentage_loaded;
	public Image loading_bar;
	/// <summary>
	/// Advanced once per 8-frame tick; assign_string picks the dot count from its value mod 3.
	/// </summary>
	int changer;
	int looper=0;
	bool loaded=false;
	bool next_pressed=false;
	int counter = 0;
	public GameObject header;
	void Start()
	{


	}
	void OnEnable()
	{

		loaded =false;
				if (objs.Length > 0) {
			foreach(GameObject g in objs)
				if(g !=null)
					g.SetActive (false);
				}

	}
	void Update () {
		looper++;
		if (looper >= 8) {
			looper = 0;
			changer++;
			assign_string ();
		}
	}
	public void start_loading(string scene_name)
	{


		if (header.activeInHierarchy) {
			header.SetActive (false);
		}

		StartCoroutine (AsynchronousLoad (scene_name));

	}
	public void start_loading_loaded()
	{
		string scene_name = SceneManager.GetActiveScene ().name;
		StartCoroutine (AsynchronousLoad (scene_name));
	}
	IEnumerator AsynchronousLoad (string scene) {
		yield return null;
		AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
		// With activation held back, Unity stops progress at 0.9 and keeps the current scene. Only
		// the branch below sets this true.
		ao.allowSceneActivation = false;
		while (!ao.isDone && !loaded) {
			
			// [0, 0.9] > [0, 1]
			float progress = Mathf.Clamp01(ao.progress / 0.9f);
		
			loading_bar.fillAmount = ao.progress ;
			// Example: raw progress 0.45 becomes 0.45 / 0.9 = 0.5, shown as "50%".
			int percentage= (int)(progress *100);
		

			if (ao.progress == 0.9f) {
				// counter rises once per frame while progress sits at 0.9. After 15 frames of
				// "99%" at fill 0.98 the load is marked done.
				if (counter >= 15) {
					loaded = true;

					percentage_loaded.text = "Done";
					loading_bar.fillAmount = 1;
					ao.allowSceneActivation = true;
				} else {
					loading_bar.fillAmount = 0.98f;
					counter++;

					percentage_loaded.text = "99%";
				}
			} else
				percentage_loaded.text = percentage.ToString () + "%";


			yield return null;
		}
	}

	public void onlick_next_pressed()
	{
		if (loaded == true) {
			next_pressed = true;
		}
	}
	public void assign_string()
	{
		

		if (loaded == false) {
		

			// Example: changer 4 gives 4 % 3 = 1, so the label reads "LOADING .".
			if (changer % 3 == 0)
				loading_string.text = "LOADING ...";
			if (changer % 3 == 1)
				loading_string.text = "LOADING .";
			if (changer % 3 == 2)
				loading_string.text = "LOADING ..";
		} 
		else {
		
			loading_string.text = "Wait! Loading Completed";
		}
	}
	void OnDestroy()
	{
		StopCoroutine ("AsynchronousLoad");

	}
}
