/*
 * Runs a weapon selection panel that shows one gun at a time from the guns array. The player can
 * cycle through guns 1 to 5 and buy the shown gun with coins kept in PlayerPrefs. The chosen gun's
 * stats are pushed into game_data before moving to the store or loading a level. On enable it
 * shows the coin total, activates the stored first weapon and then copies that weapon's values, so
 * current_weapon is set before set_game_data_values reads it. Index 0 of guns is never shown or
 * hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class weapon_selection : MonoBehaviour
{
    int current_weapon = 0, total_weapons = 5;
    public GameObject loading_panel;
    public GameObject[] guns;
    public Text total_coins_text;
    public static bool is_weapon_selection  =false;
    public GameObject not_enough_coinobj,level_sel_panel,store_panel,mission_panel;
    void Awake()
    {

       
    }

    void OnEnable()
    {
        
        show_total_coins();
        activate_weapon();

        set_game_data_values();
    }

    public void activate_weapon()
    { 
        int ist_weapon_no = game_data.Instance.get_ist_weapon_no();
        // The loop starts at 1, so guns[0] keeps whatever state it had; every other gun but the
        // stored one is hidden.
        for (int i = 1; i < guns.Length; i++)
        {
            if (i == ist_weapon_no)
            {
                if (ist_weapon_no < guns.Length)
                {
                    guns[ist_weapon_no].SetActive(true);
                }
                else
                {
                    ist_weapon_no = 1;
                    guns[ist_weapon_no].SetActive(true);
                    Debug.Log("guns number is wrongly selected");
                }
            }
            else
            {
                guns[i].SetActive(false);
            }
        }
        current_weapon = ist_weapon_no;
    }
    public void disable_all()
    {
        for (int i = 1; i < guns.Length; i++)
        {
            if (guns[i] != null)
            {
                guns[i].SetActive(false);
            }
        }
    }
    public void next_weapon_btn_click()
    {
        guns[current_weapon].SetActive(false);
        current_weapon++;
        // Wraps forward past total_weapons, e.g. 5 becomes 6 and then 1, so guns needs entries up
        // to index 5.
        if (current_weapon > total_weapons)
        {
            current_weapon = 1;

        }
        guns[current_weapon].SetActive(true);
        Camera.main.SendMessage("Click");
        
    }
    public void prev_weapon_btn_click()
    {

        guns[current_weapon].SetActive(false);
        current_weapon--;
        // Wraps backward, e.g. 1 becomes 0 and then 5.
        if (current_weapon <= 0)
        {
            current_weapon = total_weapons;
        }
        guns[current_weapon].SetActive(true);
        Camera.main.SendMessage("Click");
        
    }

    public void show_total_coins()
    {
        int coins = PlayerPrefs.GetInt("total_coins", 0);
        total_coins_text.text = coins.ToString();
    }
    public void buy_weapon(Text coins_req)
    {
        int total_coins = PlayerPrefs.GetInt("total_coins", 0);
        // The price is read from the label's text; int.Parse throws if it is not a whole number.
        int coins_remover = int.Parse(coins_req.text);
        if (total_coins >= coins_remover)
        {
            // Unlocks the shown gun and makes it the stored first weapon before coins are deducted
            // and the count is redrawn.
            PlayerPrefs.SetInt("weapons_unlocked_" + current_weapon.ToString(), 1);
            game_data.Instance.set_ist_weapon_no(current_weapon);
            disable_all();
            activate_weapon();
            total_coins = total_coins - coins_remover;
            PlayerPrefs.SetInt("total_coins", total_coins);
            show_total_coins();

        }
        else
        {
            if (not_enough_coinobj != null)
                not_enough_coinobj.SetActive(true);
        }
        Camera.main.SendMessage("Click");

    }
    public void set_game_data_values()
    {
        game_data.Instance.set_ist_weapon_no(current_weapon);
        // Stats are looked up per gun, e.g. weapon_3_damage; a missing key yields 0.
        game_data.Instance.ist_clip_size = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString()+ "_clipsize");
        game_data.Instance.ist_damage = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_damage");
         game_data.Instance.zoom = PlayerPrefs.GetInt("weapon_" + current_weapon.ToString() + "_zoom");
    }
    public void next_pressed()
    {
        set_game_data_values();
        gameObject.SetActive(false);
        store_panel.SetActive(true);
        Camera.main.SendMessage("Click");

    }
    public void back_pressed()
    {
        gameObject.SetActive(false);
        level_sel_panel.SetActive(true);
        mission_panel.SetActive(true);
        Camera.main.SendMessage("Click");

    }
    public void rate_us_pressed()
    {
        Application.OpenURL(links.rate_us_link);

        Camera.main.SendMessage("Click");
    }

    public void play_btn_pressed()
    {
        // Stats are stored in game_data before the loading panel starts, and this panel is hidden
        // last.
        set_game_data_values();
        loading_panel.SetActive(true);
        loading_panel.SendMessage("start_loading", "1");
        gameObject.SetActive(false);
    }
}
