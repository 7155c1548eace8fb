/*
 * On each enable, the watch-ad button is made clickable only when adWatched is false and the
 * "rewardedVideo" placement reports it is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdButtonHandler : MonoBehaviour {

    public Button watchAd;
    public bool adWatched;

    public void OnEnable () {
        if (adWatched == false) 
        {
            if (Advertisement.IsReady("rewardedVideo")) {
                watchAd.interactable = true;
            }
            else 
            {
                watchAd.interactable = false;
            }
        } 
        else 
        {
            watchAd.interactable = false;
        }	
	}
}
