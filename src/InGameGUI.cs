using UnityEngine;

/// <summary>
/// The mission's screen; a finished reward video adds reward_coins to the saved coins.
/// </summary>
public class InGameGUI : MonoBehaviour {
	public int reward_coins = 100;

	public void reward_video_add_coins()
	{
		PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") + reward_coins);
	}
}
