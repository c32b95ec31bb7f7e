/*
 * Runs the main menu. Button handlers switch which panels are active, play a click by sending
 * "Click" to Camera.main, and open URLs from links. Start writes default PlayerPrefs and shows the
 * language panel on a first launch; otherwise it shows the header, store button and main menu. It
 * also reads the mute flags and can jump straight to weapon selection. A mission button stores a
 * static mission_no, and a level button combines it with its own index to set
 * GameManager.level_no. The music and sound toggles keep a local flag, a PlayerPrefs string and a
 * GameManager1 static in step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
 
public class main_menu_1 : MonoBehaviour {
	public GameObject level_selection_panel,setting_menu_panel,main_menu_panel,mission_selection_panel,Weapon_Selection,rate_us_panel,adv_panel,languages_panel,share_panel,store_panel,store_button,nec_panel,header;
	bool isMusicMute=false;
	bool isSoundMute=false;
	/// <summary>
	/// Static, so the value outlives this instance. mission_btn_pressed sets it and
	/// level_btn_pressed reads it.
	/// </summary>
	public static int mission_no = 0;
	int levels_unlocked = 1;
	int level_no;
	GameObject ads_obj;
	/// <summary>
	/// True only when Start found no "first_time" key. In that run the adv_panel stays hidden.
	/// </summary>
	bool first_time=false;
	public GameObject env_obj;
	void Awake ()
	{



	}


	// Use this for initialization
	void Start () 
	{
		// Runs first so the defaults exist before anything reads them. Keys that already exist are
		// left alone.
		set_player_prefs ();

		
		// The key is written at once, so the language panel is forced only on the first launch.
		// Later changes go through language_change.
		if(!PlayerPrefs.HasKey("first_time"))
		{
			PlayerPrefs.SetInt ("first_time", 1);
			languages_panel.SetActive(true);
			store_button.SetActive (false);
			first_time=true;
		}
				else {	header.SetActive (true);
			store_button.SetActive (true);
			main_menu_panel.SetActive (true);
		}
		// "yes" means muted. Any other stored value, including a missing key, counts as unmuted.
		if (PlayerPrefs.GetString ("Music") == "yes")
			isMusicMute = true;
		else
			isMusicMute = false;
		if (PlayerPrefs.GetString ("Audio") == "yes")
			isSoundMute = true;
		else
			isSoundMute = false;
		
		if (!PlayerPrefs.HasKey("levels_unlocked"))
			PlayerPrefs.SetInt ("levels_unlocked", 1);
		levels_unlocked = PlayerPrefs.GetInt ("levels_unlocked");


		// The flag is cleared here, so only the next Start after it is set opens weapon selection
		// directly. Otherwise the ad panel is shown, except on a first launch.
		if (GameManager1.make_weapon_selection==true) {
			GameManager1.make_weapon_selection = false;
			main_menu_panel.SetActive (false);
			Weapon_Selection.SetActive (true);		
		} else 
			if(first_time==false && adv_panel!=null){adv_panel.SetActive(true);}

		// ads_obj stays null if no object carries the tag. remove_ads searches again later.
		if (GameObject.FindGameObjectWithTag ("ads_obj") != null)
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		if (env_obj != null) {
			env_obj.SetActive (true);
		}
		else
			Debug.Log ("main_menu env_obj is missing");

		
		// Keeps the screen from dimming and locks the menu to landscape.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation=ScreenOrientation.LandscapeLeft;
	}
	
	public void play_btn_presssed()
	{
		main_menu_panel.SetActive (false);
		if(adv_panel!=null){adv_panel.SetActive(false);}
		mission_selection_panel.SetActive (true);
		level_selection_panel.SetActive (true);
		Camera.main.SendMessage ("Click");

	}
	public void setting_btn_pressed()
	{
		store_button.SetActive (false);
		main_menu_panel.SetActive (false);
		if(adv_panel!=null){adv_panel.SetActive(true);}
		setting_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void store_button_pressed()
	{
		store_panel.SetActive (true);
		store_button.SetActive (false);
	}
	public void store_panel_back()
	{
		store_panel.SetActive (false);
		store_button.SetActive (true);
		
	
	}
	public void exit()
	{
		share_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void rate_us_btn_pressed()
	{
		store_button.SetActive (false);
		Application.OpenURL (links.rate_us_link);
		Camera.main.SendMessage ("Click");
	}
	public void more_game_pressed()
	{
		Application.OpenURL (links.more_games_link);
		Camera.main.SendMessage ("Click");
	}
	public void mission_btn_pressed(int mission_no1)
	{
		mission_no = mission_no1;

		// Turning the level panel off and on runs OnDisable and OnEnable on its components again,
		// after mission_no has changed.
		level_selection_panel.SetActive (false);
		level_selection_panel.SetActive (true);
		show_ads ();
		Camera.main.SendMessage ("Click");

	}
	public void back_of_mission_pressed()
	{
			 main_menu_panel.SetActive (true);
		if(adv_panel!=null){adv_panel.SetActive(true);}
			 level_selection_panel.SetActive (false);
			 mission_selection_panel.SetActive (false);
		Camera.main.SendMessage ("Click");
	}
	public void level_btn_pressed(int level_no_pressed)
	{
		level_no = level_no_pressed;
		// 30 levels per mission. Example: mission 2 with level button 5 gives 5 + 2 * 30 = 65.
		level_no = level_no + mission_no * 30;
		GameManager.level_no = level_no;
			 level_selection_panel.SetActive (false);
			 Weapon_Selection.SetActive (true);
			 mission_selection_panel.SetActive (false);
		Camera.main.SendMessage ("Click");
	}
	public void back_of_level_selection_pressed()
	{
		level_selection_panel.SetActive (false);
		mission_selection_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void music_clicked(GameObject button_clicked)
	{
		// Flips the mute state. "Music" is stored as "yes" when muted. The button gets
		// "sprite_swap" in both branches.
		if (isMusicMute == false) {
			Camera.main.SendMessage("Click");
			
			isMusicMute = true;

			PlayerPrefs.SetString("Music","yes");
			GameManager1.isMusicMute=true;
			
		}
		else {
			Camera.main.SendMessage("Click");
			isMusicMute=false;
			
			PlayerPrefs.SetString("Music","no");
			GameManager1.isMusicMute=false;
			
		}
		button_clicked.SendMessage ("sprite_swap");
	}
	public void sound_clicked(GameObject sound_btnClicked)
	{
		// Same toggle as music_clicked, but for "Audio" and GameManager1.isSoundMute; the button
		// gets "sprite_swap2".
		if (isSoundMute == false) {
			Camera.main.SendMessage("Click");
			isSoundMute = true;

			
			
			PlayerPrefs.SetString("Audio","yes");
			GameManager1.isSoundMute=true;
			
		}
		else {
			Camera.main.SendMessage("Click");
			isSoundMute=false;

			
			PlayerPrefs.SetString("Audio","no");
			GameManager1.isSoundMute=false;
			
		}
		sound_btnClicked.SendMessage ("sprite_swap2");
	}
	public void back_of_setting_pressed()
	{
		store_button.SetActive (true);
		setting_menu_panel.SetActive (false);
		main_menu_panel.SetActive (true);
		Camera.main.SendMessage ("Click");
	}
	public void show_ads()
	{
		if(ads_obj!=null)
		{} 
	}


	public void open_more_games1()
	{
		Application.OpenURL (links.more_games_link1);
	}
	public void language_selection_panel(int lang_id)
	{
		// The choice is saved and also pushed into the static language_changer.language_number so
		// it applies right away.
		PlayerPrefs.SetInt ("language_selected", lang_id);
		language_changer.language_number= lang_id;
		
		languages_panel.SetActive (false);
		main_menu_panel.SetActive (true);
		if(adv_panel!=null){adv_panel.SetActive(true);}
		store_button.SetActive (true);
	}
	public void language_change()
	{
		languages_panel.SetActive (true);
		store_button.SetActive (false);
		main_menu_panel.SetActive (false);
		if(adv_panel!=null){adv_panel.SetActive(false);}
	}

	public void share_game()
	{
		Share share_script = FindObjectOfType(typeof(Share)) as Share;
		share_script.share_game();
	}
	public void close_main_menu_pressed()
	{
		Application.Quit ();
	}
	public void privacy_btn()
	{
		Application.OpenURL (links.privacy_link);
	}
	void set_player_prefs()
	{
		if (!PlayerPrefs.HasKey ("total_coins"))
			PlayerPrefs.SetInt ("total_coins",10);
		if(!PlayerPrefs.HasKey ("air_strike_count"))
			PlayerPrefs.SetInt ("air_strike_count",2);
		if(!PlayerPrefs.HasKey ("medic_pack_count"))
			PlayerPrefs.SetInt ("medic_pack_count",2);
		if(!PlayerPrefs.HasKey ("armour_selected"))
			PlayerPrefs.SetInt ("armour_selected",-1);
		if(!PlayerPrefs.HasKey ("armour_equipped"))
			PlayerPrefs.SetInt ("armour_equipped",0);
		if(!PlayerPrefs.HasKey ("rate_us_pressed"))
			PlayerPrefs.SetInt ("rate_us_pressed",0);
		if(!PlayerPrefs.HasKey ("tut"))
			PlayerPrefs.SetInt ("tut",0);
	
	}

	//for android ads
	public void open_nec_panel()
	{
		nec_panel.SetActive (true);
	}
	public void open_store_panel()
	{
		store_panel.SetActive (true);
	}
	public void remove_ads()
	{
		Debug.Log ("ads_removed");
		// Looks for ads_obj again in case it was not present when Start ran. The message is sent
		// only if the object is found.
		if(ads_obj==null)
			ads_obj = GameObject.FindGameObjectWithTag ("ads_obj");
		if(ads_obj!=null)
			ads_obj.SendMessage ("buy_remove_ads");
	}
	public void fb()
	{
		Application.OpenURL (links.fb_link);
	}
}
