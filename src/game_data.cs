using UnityEngine;

/// <summary>
/// The chosen gun and its stats, carried from weapon selection into the mission. The gun number is
/// saved, and reads 1 when none is saved.
/// </summary>
public class game_data {
	public static readonly game_data Instance = new game_data ();
	public int ist_clip_size;
	public int ist_damage;
	public int zoom;

	public int get_ist_weapon_no()
	{
		return PlayerPrefs.GetInt ("ist_weapon_no", 1);
	}
	public void set_ist_weapon_no(int weapon_no)
	{
		PlayerPrefs.SetInt ("ist_weapon_no", weapon_no);
	}
}
