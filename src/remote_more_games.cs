/*
 * Downloads a more-games link from a URL chosen per platform when the scene starts. If the trimmed
 * response is an absolute http, https, itms-apps or amzn URL, it is stored in
 * links.more_games_link1.
 */
using UnityEngine;
using System;
using System.Collections;

public class remote_more_games : MonoBehaviour {

string serverUrl = "http://www.peldano.example/moreapps.html";
void Start () 
{

if(Application.platform == RuntimePlatform.Android)
{

serverUrl = "http://peldano.example/dffg.html";

} else if(Application.platform == RuntimePlatform.IPhonePlayer) {



serverUrl = "http://www.peldano.example/itunes_link_1.html";



}

MoreApps();

}


void Update () 
{


} 



void MoreApps()
{

WWW serverRequest = new WWW(serverUrl);


		StartCoroutine(WaitForRequest(serverRequest));


}

IEnumerator WaitForRequest(WWW www)
{

// Yielding the WWW pauses the coroutine until the download finishes.
yield return www;


if(www.error == null)
{
string link = www.text == null ? string.Empty : www.text.Trim();
if(is_store_link(link))
{
links.more_games_link1 = link;
}
}

}

private static bool is_store_link(string link)
{
Uri uri;
// Text that is not an absolute URI, such as a relative path, fails here; a "market" scheme would
// fail the check below.
if(!Uri.TryCreate(link, UriKind.Absolute, out uri))
return false;
string scheme = uri.Scheme.ToLowerInvariant();
return scheme == "https" || scheme == "http" || scheme == "itms-apps" || scheme == "amzn";
}




void OnDestroy()
{
StopCoroutine( "WaitForRequest" );
}
}
