using System;
using UnityEngine;

/// <summary>
/// Shares the game's store page by opening a share address with the link.
/// </summary>
public class Share : MonoBehaviour {
	public string share_address = "https://www.facebook.com/sharer/sharer.php?u=";

	public void share_game()
	{
		Application.OpenURL (share_address + Uri.EscapeDataString (links.rate_us_link));
	}
}
