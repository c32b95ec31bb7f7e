/*
 * Shows one PlayerPrefs-backed number in a Text, chosen by type. OnEnable calls show, so the
 * number refreshes each time the object is enabled. Coins, air strikes and medic packs are read
 * straight from their keys. Stars are totalled by cal_stars from three stored strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class show_values : MonoBehaviour {
	int coins_count;
	int medic;
	int airstrike;
	public Text text;
	int total_stars;
	public enum value_type{coins,stars,medic,airstrike}
	public value_type type;

	void Awake () 
	{
		coins_count = PlayerPrefs.GetInt ("total_coins");
		airstrike = PlayerPrefs.GetInt ("air_strike_count");
		medic=PlayerPrefs.GetInt ("medic_pack_count");

	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable()
	{
		show ();
	}
	/// <summary>
	/// Reads PlayerPrefs again on every call, so the values cached in Awake are replaced.
	/// </summary>
	public void show()
	{
		if (type == value_type.coins) {
			coins_count = PlayerPrefs.GetInt ("total_coins");
			text.text = coins_count.ToString ();
		} else if (type == value_type.airstrike) {
			airstrike = PlayerPrefs.GetInt ("air_strike_count");
			text.text = airstrike.ToString ();
		} else if (type == value_type.medic) {
			medic = PlayerPrefs.GetInt ("medic_pack_count");
			text.text = medic.ToString ();
		} 
		else if(type==value_type.stars)
		{
			cal_stars ();
			text.text=total_stars.ToString();
		}
		else
			Debug.Log ("select your type");
	}

	/// <summary>
	/// Each "stars_valueN" string holds one digit per level. Characters 1 to 30 are summed for each
	/// of the three missions, and character 0 is never read. Every string therefore needs at least
	/// 31 characters; a shorter one, including the empty default for a missing key, throws
	/// IndexOutOfRangeException. Example: if a string's digits are all 0 except a 3 and a 2, that
	/// string adds 5.
	/// </summary>
	public void cal_stars()
	{
		int levels_per_mission = 30;
		int value = 0;
		string stars_value;
		stars_value = PlayerPrefs.GetString ("stars_value1");
		
		for (int j = 1; j <= levels_per_mission; j++) {
			
			char star_digit = stars_value [j];
			// A character that is not a digit gives -1 here and lowers the total.
			int stars = (int)(System.Char.GetNumericValue (star_digit));
			value = value + stars;
			
			
			
		}
		stars_value = PlayerPrefs.GetString ("stars_value2");
		
		for (int j = 1; j <= levels_per_mission; j++) {
			
			char star_digit = stars_value [j];
			int stars = (int)(System.Char.GetNumericValue (star_digit));
			value = value + stars;
			
			
			
		}
		
		stars_value = PlayerPrefs.GetString ("stars_value3");
		
		for (int j = 1; j <= levels_per_mission; j++) {
			
			char star_digit = stars_value [j];
			int stars = (int)(System.Char.GetNumericValue (star_digit));
			value = value + stars;
			
			
			
		}
		total_stars= value;

	}
}
