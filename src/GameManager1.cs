using UnityEngine;

/// <summary>
/// Flags that outlive a scene: the menu reads and sets them, the mission sets make_weapon_selection.
/// </summary>
public class GameManager1 : MonoBehaviour {
	public static bool make_weapon_selection = false;
	public static bool isMusicMute = false;
	public static bool isSoundMute = false;
}
