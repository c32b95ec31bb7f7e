/*
 * Shows Unity Ads in two ways. show_untiy_ad plays the default placement, or sends "rotate_ads"
 * with 0 when nothing is ready. show_ad plays the rewarded placement, and coins are granted
 * through InGameGUI only when the video finishes. is_ad_available reports whether the rewarded
 * placement is ready and returns false when ads are removed.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class unity_ads_calling : MonoBehaviour {


InGameGUI ingameGUI_script;

string zoneId = "rewardedVideo";




/// <summary>
/// Used only in the log message; the coins actually added come from reward_video_add_coins.
/// </summary>
int rewardQty = 250;


void Start () {


}


public void show_untiy_ad()
{


if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return;
if(Advertisement.IsReady())
{
Advertisement.Show();


// After the ad starts, the object tagged double_coins is asked to check ad availability again.
if(GameObject.FindGameObjectWithTag("double_coins") != null)

{

GameObject.FindGameObjectWithTag("double_coins").SendMessage("check_again_for_ad");

}



}

else
{

gameObject.SendMessage("rotate_ads",0);


}

}



void HandleShowResult(ShowResult result)
{


switch(result)
{

case ShowResult.Finished:

UnityEngine.Debug.Log("Video completed. User rewarded " + rewardQty + " credits.");


ingameGUI_script = GameObject.FindObjectOfType(typeof (InGameGUI)) as InGameGUI;

if(ingameGUI_script != null)
{

ingameGUI_script.reward_video_add_coins();

}


break;

case ShowResult.Skipped:
break;

case ShowResult.Failed:

break;


}


}


public void show_ad()
{

// This is the only path that attaches HandleShowResult, so only rewarded-placement plays can grant
// coins.
var options = new ShowOptions { resultCallback = HandleShowResult };

Advertisement.Show(zoneId, options);


}


public bool is_ad_available()
{

if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return false;
if(Advertisement.IsReady(zoneId))
{


return true;

}


return false;
}


}
