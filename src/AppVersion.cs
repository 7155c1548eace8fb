/*
 * Shows the running build's version in a UI text each time the object is enabled. GetLatestVersion
 * is a coroutine that downloads the text at fileVersionURL and stores it in newVersion. When that
 * text differs from Application.version, it turns the label red and appends a new-version notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AppVersion : MonoBehaviour {

	public Text appVersionText;
	public string fileVersionURL;
	public string newVersion;
	
	private void OnEnable () 
	{	
		LatestVersion();		
	}
	private void LatestVersion() 
	{
		string currentVersion = Application.version;

        appVersionText.text = "Version " + currentVersion;
	}
   
    private IEnumerator GetLatestVersion() 
    {
        WWW www = new WWW(fileVersionURL);
        yield return www;
        newVersion = www.text;
        string currentVersion = Application.version;

        appVersionText.text = "Version " + currentVersion;
       
        if (currentVersion != newVersion) 
        {
            appVersionText.color = Color.red;
            appVersionText.text += " | New version available! (" + newVersion + ")";
        }
    }
}
