/*
 * Fills static store links that other scripts read. Awake picks the Android or Amazon set
 * according to the plate_form chosen in the Inspector; on iPhone it then replaces them with App
 * Store links built from the ios IDs. Start repeats the store choice on platforms other than
 * iPhone but leaves more_games_link1 alone.
 */
using UnityEngine;

public class links : MonoBehaviour {

/// <summary>
/// Chooses which store's links are used on platforms other than iPhone.
/// </summary>
public enum game_for
{

android,
amazon
}

public static string rate_us_link = string.Empty;
public static string more_games_link = string.Empty;

public game_for plate_form = game_for.android;

private string android_app_link = "https://play.google.com/store/apps/details?id=sniper3d.sniper_shooting.sniper_shooter.free_games";
private string android_more_games ="https://play.google.com/store/apps/details?id=sniper3d.sniper_shooting.sniper_shooter.free_games";

/// <summary>
/// Numeric App Store IDs, added to the end of the itms-apps prefix in Awake.
/// </summary>
public string ios_rate_app = "1115297039";
public string ios_more_app = "1115297039";

private string amazon_app_link ="amzn://apps/android?p=com.wb.goog.gunshipbattle.kmx.gunner";
private string amazon_more_games ="amzn://apps/android?p=com.wb.goog.gunshipbattle.kmx.gunner&showAll=1";

public static string more_games_link1 =  "https://play.google.com/store/apps/details?id=sniper3d.sniper_shooting.sniper_shooter.free_games";

public static string privacy_link = "https://sites.google.com/view/daldevo";

public static string fb_link = "https://web.facebook.com/DaldeVo/";


void Awake()
{

if(plate_form == game_for.android)
{
rate_us_link = android_app_link;
more_games_link = android_more_games;
// Only the Android branch sets more_games_link1; with Amazon it keeps whatever value it already
// had.
more_games_link1 = android_more_games;
}


else

{

rate_us_link = amazon_app_link;
more_games_link = amazon_more_games;
}



// Runs after the store choice, so on iPhone the iOS links replace whichever set was picked.
if(Application.platform == RuntimePlatform.IPhonePlayer)
{

rate_us_link = "itms-apps://itunes.apple.com/app/id"+ios_rate_app;
more_games_link = "itms-apps://itunes.apple.com/app/id"+ios_more_app;
more_games_link1 = "itms-apps://itunes.apple.com/app/id"+ios_more_app;
}

}

void Start()
{

// Returns early on iPhone so the iOS links set in Awake stay in place.
if(Application.platform == RuntimePlatform.IPhonePlayer)
return;

// Sets rate_us_link and more_games_link again but not more_games_link1, so a value assigned to it
// after Awake, such as the one remote_more_games fetches, survives.
if(plate_form == game_for.android)
{
rate_us_link = android_app_link;
more_games_link = android_more_games;
}


else

{

rate_us_link = amazon_app_link;
more_games_link = amazon_more_games;

}



}



}
