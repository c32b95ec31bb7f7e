/*
 * Shows banner and interstitial ads through the Google Mobile Ads library. It does nothing when
 * ads are removed, either through the static flag on ads_calling or the "ads_removed" PlayerPrefs
 * key set to 1. Start creates and loads the banner, shows it after a short delay, and loads a
 * first interstitial. Each scene load requests a new interstitial and shows the banner again on
 * scene 0. When no interstitial is ready, ShowInterstitial passes the turn to another ad source
 * through a "rotate_ads" message. The event handlers only log.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class admob_ads_implementation : MonoBehaviour {

private BannerView bannerView;
private InterstitialAd interstitial;

public string banner_string;
public string inst_string1;
public string inst_string2;
/// <summary>
/// Static, so the count carries across instances and scene loads; its parity picks which
/// interstitial unit ID the next request uses.
/// </summary>
public static int ad_changer = 0;


void Start()
{
if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)

return;
// RequestBanner runs at 0.2 s and show_banner at 0.5 s, so the banner view exists before Show is
// called on it.
Invoke("RequestBanner",0.2f);
Invoke("show_banner",0.5f);
RequestInterstitial();

}

/// <summary>
/// Unity calls this after a scene loads, so a new interstitial is requested on every load, while
/// the banner is shown again only when the loaded scene's build index is 0.
/// </summary>
void OnLevelWasLoaded(int level)
{
if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return;

RequestInterstitial();

if(level == 0)

{

Invoke("show_banner",0.3f);

}

else
{

}



}


/// <summary>
/// Shows the interstitial if it has loaded. Otherwise it sends "rotate_ads" with 1 to this
/// GameObject's scripts and starts a new load, so a later call can succeed.
/// </summary>
void ShowInterstitial()
{

if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return;
if (interstitial.IsLoaded())

{

interstitial.Show();

}

else
{

gameObject.SendMessage("rotate_ads",1);


RequestInterstitial();

}

}



public void show_banner()
{

if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return;
 bannerView.Show();



}



public void hide_banner()
{

bannerView.Hide();



}

private void RequestBanner()
{

string adUnitId = banner_string;


// SmartBanner takes its width from the screen; the banner is anchored to the bottom edge.
bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

bannerView.OnAdLoaded += HandleAdLoaded;
bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
bannerView.OnAdOpening += HandleAdOpened;
bannerView.OnAdClosed += HandleAdClosed;
bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

bannerView.LoadAd(createAdRequest());


}


private void RequestInterstitial()
{

if(ads_calling.ads_removed || PlayerPrefs.GetInt("ads_removed") == 1)
return;
 // Worked example: the first request makes ad_changer 1, which is odd, so it uses inst_string2;
 // the second makes it 2, which is even, so it uses inst_string1. The units alternate from then
 // on.
 ad_changer++;

string adUnitId = inst_string1;

if(ad_changer % 2 == 0)
{

adUnitId = inst_string1;



}

else
{

adUnitId = inst_string2;



}


// Only one interstitial is held at a time, so the old one is destroyed first; the handlers are
// attached again to each new instance.
if(interstitial != null)
interstitial.Destroy();
interstitial = new InterstitialAd(adUnitId);

interstitial.OnAdLoaded += HandleInterstitialLoaded;
interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
interstitial.OnAdOpening += HandleInterstitialOpened;
interstitial.OnAdClosed += HandleInterstitialClosed;
interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

interstitial.LoadAd(createAdRequest());

}


private AdRequest createAdRequest()
{

// Banner and interstitial requests alike are built here with the same test devices, keyword,
// targeting values and extra.
return new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("0123456789ABCDEF0123456789ABCDEF").
        AddKeyword("game").
						SetGender(Gender.Male).
						SetBirthday(new DateTime(1985,1,1)).
						TagForChildDirectedTreatment(false).AddExtra("color_bg", "9B30FF").Build();


}




/// <summary>
/// These banner handlers and the interstitial handlers below only print what event they received.
/// </summary>
public void HandleAdLoaded(object sender, EventArgs args)
{
    print("HandleAdLoaded event received.");
}

public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
{
    print("HandleFailedToReceiveAd event received with message: " + args.Message);
}

public void HandleAdOpened(object sender, EventArgs args)
{
    print("HandleAdOpened event received");
}

void HandleAdClosing(object sender, EventArgs args)
{
    print("HandleAdClosing event received");
}

public void HandleAdClosed(object sender, EventArgs args)
{
    print("HandleAdClosed event received");
}

public void HandleAdLeftApplication(object sender, EventArgs args)
{
    print("HandleAdLeftApplication event received");
}



public void HandleInterstitialLoaded(object sender, EventArgs args)
{
    print("HandleInterstitialLoaded event received.");
}

public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
{
    print("HandleInterstitialFailedToLoad event received with message: "
                        + args.Message);
}

public void HandleInterstitialOpened(object sender, EventArgs args)
{
    print("HandleInterstitialOpened event received");
}

void HandleInterstitialClosing(object sender, EventArgs args)
{
    print("HandleInterstitialClosing event received");
}

public void HandleInterstitialClosed(object sender, EventArgs args)
{
    print("HandleInterstitialClosed event received");
}

public void HandleInterstitialLeftApplication(object sender, EventArgs args)
{
    print("HandleInterstitialLeftApplication event received");
}



}
