using UnityEngine;

/// <summary>
/// The language in use; the menu saves the choice and sets it here.
/// </summary>
public class language_changer : MonoBehaviour {
	public static int language_number = 0;
}
