/*
 * Keeps the settings screen's slider and toggles in step with PlayerPrefs. Awake copies each
 * stored value into its control, or stores a default when the key is missing. The public Toggle
 * and Change methods write a control's state back when they are called. Other code, such as the
 * autosave check in SaveHandler, reads these controls through the static instance, so Awake must
 * run before that instance is used.
 */
using GooglePlayGames;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class SettingsHandler : MonoBehaviour {
    public Text eventsLogHeader;
    public Slider eventsLogSpeed;
    public Toggle autoSave;
    public Toggle disasterNofitications;
    public Toggle familyNofitications;
    public Toggle warNofitications;
    public Toggle GDPRConsent;
    public static SettingsHandler instance;
    private void Awake()
    {
        // Each Awake overwrites instance, so a second SettingsHandler would replace the first.
        instance = this;
         //Loading userpref data
        if (PlayerPrefs.HasKey("EventsLogSpeed"))
        {
            eventsLogSpeed.value = PlayerPrefs.GetFloat("EventsLogSpeed");
        }
        else{
            // With no stored speed the slider starts at 255; ChangeSpeedInHeader below then shows
            // that value and stores it, so the key exists from then on.
            eventsLogSpeed.value = 255;
        }
        ChangeSpeedInHeader();

        // When a key is missing only the default is stored; the toggle keeps whatever state the
        // scene gave it. A stored value other than 0 or 1 also leaves the toggle unchanged.
        if(!PlayerPrefs.HasKey("Autosave")){
            PlayerPrefs.SetInt("Autosave", 0);
            //In order to make sure the userpref was integrated properly before moving on
        }
        else if(PlayerPrefs.GetInt("Autosave") == 1){
            autoSave.isOn = true;
        }
        else if(PlayerPrefs.GetInt("Autosave") == 0){
            autoSave.isOn = false;
        }

        if(!PlayerPrefs.HasKey("GDPRConsent")){
            PlayerPrefs.SetInt("GDPRConsent", 0);
            // Tapjoy is told "0" only when no consent has been stored yet; on later launches Awake
            // sets the toggle but does not call Tapjoy.
            Tapjoy.SetUserConsent("0");
            //In order to make sure the userpref was integrated properly before moving on
        }
        else if(PlayerPrefs.GetInt("GDPRConsent") == 1){
            GDPRConsent.isOn = true;
        }
        else if(PlayerPrefs.GetInt("GDPRConsent") == 0){
            GDPRConsent.isOn = false;
        }

        if(!PlayerPrefs.HasKey("DisasterNotifications")){
            // Notification keys default to 1 (on), unlike autosave and consent, which default to
            // 0.
            PlayerPrefs.SetInt("DisasterNotifications", 1);
            //System would like if notifications are on by default.
        }
        else if(PlayerPrefs.GetInt("DisasterNotifications") == 1){
            disasterNofitications.isOn = true;
        }
        else if(PlayerPrefs.GetInt("DisasterNotifications") == 0){
            disasterNofitications.isOn = false;
        }

        if(!PlayerPrefs.HasKey("FamilyNotifications")){
            PlayerPrefs.SetInt("FamilyNotifications", 1);
            //System would like if notifications are on by default.
        }
        else if(PlayerPrefs.GetInt("FamilyNotifications") == 1){
            familyNofitications.isOn = true;
        }
        else if(PlayerPrefs.GetInt("FamilyNotifications") == 0){
            familyNofitications.isOn = false;
        }

        if(!PlayerPrefs.HasKey("WarNotifications")){
            PlayerPrefs.SetInt("WarNotifications", 1);
            //System would like if notifications are on by default.
        }
        else if(PlayerPrefs.GetInt("WarNotifications") == 1){
            warNofitications.isOn = true;
        }
        else if(PlayerPrefs.GetInt("WarNotifications") == 0){
            warNofitications.isOn = false;
        }
    }
    public void ChangeSpeedInHeader(){
        // The header shows the raw slider value, for example "Events Log Speed: 255", and the
        // value is stored on every call.
        eventsLogHeader.text = "Events Log Speed: " + eventsLogSpeed.value;
        PlayerPrefs.SetFloat("EventsLogSpeed", eventsLogSpeed.value);
    }
    public void SignOutGPGS(){
        PlayGamesPlatform.Instance.SignOut();
        // The alert is shown after SignOut returns, whatever the sign-out result.
        EventHandler.instance.GeneralAlert("Signed Out", "You have signed out of Google Play Game Services.");
    }
    /// <summary>
    /// Each toggle stores 1 for on and 0 for off, the same encoding Awake reads back.
    /// </summary>
    public void ToggleAutosave(){
        if (autoSave.isOn){
            PlayerPrefs.SetInt("Autosave", 1);
        }
        else if(!autoSave.isOn){
            PlayerPrefs.SetInt("Autosave", 0);
        }
    }
    public void ToggleWarNotifications(){
        if (warNofitications.isOn){
            PlayerPrefs.SetInt("WarNotifications", 1);
        }
        else if(!warNofitications.isOn){
            PlayerPrefs.SetInt("WarNotifications", 0);
        }
    }
    public void ToggleDisasterNotifications(){
        if (disasterNofitications.isOn){
            PlayerPrefs.SetInt("DisasterNotifications", 1);
        }
        else if(!disasterNofitications.isOn){
            PlayerPrefs.SetInt("DisasterNotifications", 0);
        }
    }
    public void ToggleFamilyNotifications(){
        if (familyNofitications.isOn){
            PlayerPrefs.SetInt("FamilyNotifications", 1);
        }
        else if(!familyNofitications.isOn){
            PlayerPrefs.SetInt("FamilyNotifications", 0);
        }
    }
    public void ToggleGDPRConsent(){
        if (GDPRConsent.isOn){
        PlayerPrefs.SetInt("GDPRConsent", 1);
        // Consent goes to Tapjoy as the string "1" or "0", matching the stored integer.
        Tapjoy.SetUserConsent("1");
        }
        else if(!GDPRConsent.isOn){
            PlayerPrefs.SetInt("GDPRConsent", 0);
            Tapjoy.SetUserConsent("0");
        }
    }
}
