/*
 * Runs the player's social media follower drift and the online dating flow. FluctuateFollowers
 * changes the follower count by a random amount each time it is called, and grants fame once the
 * count reaches a million. Online dating goes from a search dialog, through
 * OnlineDatingPartnerGenerate, to a profile dialog that shows tempPartner. Picking a date hands
 * tempPartner and promisedAttraction to RomanceHandler, so both fields must be set before that
 * hand-off.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class SocialMediaHandler : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts can reach this handler after it has woken.
    /// </summary>
    public static SocialMediaHandler instance;
    public You player;
    [Header("UI")]
    public GameObject socialMediaDashboard;
    public Dialog onlineDatingD;
    public Dialog onlineDatingProfileFoundD;
    /// <summary>
    /// Guards the fame grant so it runs once for this handler, even if followers drop below a
    /// million and rise again.
    /// </summary>
    bool over1mFollowers = false;
    /// <summary>
    /// The profile currently on offer, shared between partner generation, the profile dialog and
    /// the hand-off to RomanceHandler.
    /// </summary>
    Person tempPartner;
    int promisedAttraction;

    private void Awake() {
        instance = this;
    }

    public void OpenSocialDashboard() {
        socialMediaDashboard.SetActive(true);
    }

    public void CloseSocialDashboard() {
        socialMediaDashboard.SetActive(false);
    }

    public void FluctuateFollowers() {
        // Followers change only for adult players on social media; otherwise the count is left as
        // it is.
        if (player.onSocialMedia && player.age >= 18) {
            if(player.socialMediaFollowers >= 1000000) {
                // At a million or more, a coin flip chooses between a 2% loss and a 0.5% gain, so
                // large accounts drift down. At 2,000,000 that is minus 40,000 or plus 10,000.
                if (Random.Range(0, 2) == 1) {
                    player.socialMediaFollowers -= (int)(player.socialMediaFollowers * 0.02);
                }
                else {
                    player.socialMediaFollowers += (int)(player.socialMediaFollowers * 0.005);
                }
                if (!over1mFollowers) {
                    player.famous = true;
                    player.famousReasons.Add("Having over a million followers on social media");
                    over1mFollowers = true;
                    EventHandler.instance.GenericEvent("\nI've become famous for having over a million followers on social media.", eventLog: false);
                }
            }
            else {
                // Below a million, Range(0, 3) gives 0, 1 or 2, so two times in three the count
                // loses 5% (1,000 becomes 950). Otherwise it gains 0 to 24, since the int Range
                // excludes its maximum.
                if (Random.Range(0, 3) != 0) {
                    player.socialMediaFollowers -= (int)(player.socialMediaFollowers * 0.05);
                }
                else {
                    player.socialMediaFollowers += UnityEngine.Random.Range(0, 25);
                }
            }
            // Clamps the count so it never goes below zero.
            if (player.socialMediaFollowers < 0) {
                player.socialMediaFollowers = 0;
            }
        }
    }

    public void OpenOnlineDating() {
        // When firstLove is set, the dating dialog is not shown and RomanceHandler.getSexuality
        // runs instead.
        if (You.instance.firstLove) {
            RomanceHandler.instance.getSexuality();
        }
        else {
            // The ages are read from the dialog's OnlineDatingDialog when Search is pressed, not
            // when the dialog opens.
            Dialog onlineDating = onlineDatingD.Template();
            onlineDating.Show(
                "Online Dating",
                actions: new DialogActions(){
                    {"Search", () => ValidateOnlineDatingSearch(onlineDating.GetComponent<OnlineDatingDialog>(), onlineDating.GetComponent<OnlineDatingDialog>().minAge, onlineDating.GetComponent<OnlineDatingDialog>().maxAge)},
                    {"Cancel", Dialog.Close}
                },
                acceptText: "Search",
                background: new Color(0, 0, 0, 0.8f)
            );
        }
    }

    bool ValidateOnlineDatingSearch(OnlineDatingDialog onlineDating, int minAge, int maxAge) {
        // If validation fails, the method returns false before any partner is generated or shown.
        if (!onlineDating.Validate()) return false;
        // Generation must come first, because OnlineDatingSearch reads tempPartner to build the
        // profile text.
        OnlineDatingPartnerGenerate(minAge, maxAge);
        OnlineDatingSearch();
        return true;
    }

    void OnlineDatingSearch() {
        // The "Appearance" shown is this separate roll from 0 to 99, not tempPartner.appearance.
        promisedAttraction = Random.Range(0, 100);
        Dialog onlineDatingProfileFoundDialog = onlineDatingProfileFoundD.Template();
        onlineDatingProfileFoundDialog.Show(
            "Online Love <3",
            "You have found a " + tempPartner.gender.ToLower() + " called " + tempPartner.fullName + ".\n\n" + "Age: " + tempPartner.age + ".\n"
            + "Nationality: " + tempPartner.nationality + ".\n\nAppearance: " + promisedAttraction + ".",
            actions:new DialogActions(){
                {"Go For A Date", YesToRelationship},
                {"Leave It", () => { Destroy(tempPartner.gameObject); return true; }}
            },
            acceptText: "Go For A Date",
            background: new Color(0,0,0,0.8f)
            );
    }

    /// <summary>
    /// Builds a throwaway Person on a new GameObject, which is destroyed if the player leaves it
    /// or is rejected; tempPartner is overwritten.
    /// </summary>
    void OnlineDatingPartnerGenerate(int minAge, int maxAge) {
        // Person is added as a component and read back, so tempPartner is the live component on
        // the new object.
        GameObject newGameObject = new GameObject();
        newGameObject.AddComponent<Person>();
        tempPartner = newGameObject.GetComponent<Person>();
        // Range(0, 100) < 90 keeps 90 of 100 rolls in the player's country of residence. Otherwise
        // any country in the list can be picked, the player's included.
        if (UnityEngine.Random.Range(0, 100) < 90) {
            tempPartner.countryOfBirth = player.CountryLivingIn;
        }
        else {
            int randomCountry = UnityEngine.Random.Range(0, CountryHandler.instance.country.Count);
            tempPartner.countryOfBirth = CountryHandler.instance.country[randomCountry];
        }
        tempPartner.nationality = tempPartner.countryOfBirth.nationality;
        if (player.sexuality == BasePerson._sexuality.heterosexual) {
            if (player.gender == "Male") {
                tempPartner.gender = "Female";
            }
            else if (player.gender == "Female") {
                tempPartner.gender = "Male";
            }
        }
        else
        if (player.sexuality == BasePerson._sexuality.bisexual) {
            int randomGender = UnityEngine.Random.Range(0, 2);
            switch (randomGender) {
                case 0:
                    tempPartner.gender = "Male";
                    break;
                case 1:
                    tempPartner.gender = "Female";
                    break;
            }

        }
        else if (player.sexuality == BasePerson._sexuality.homosexual) {
            if (player.gender == "Male") {
                tempPartner.gender = "Male";
            }
            else if (player.gender == "Female") {
                tempPartner.gender = "Female";
            }
        }
        // About 5% get double names; a reversed-name country picks its names again, swapped.
        if (Random.value > 0.95F && tempPartner.countryOfBirth.doubleBarrel) {
            tempPartner.firstName = tempPartner.GetName(tempPartner.gender) + " " + tempPartner.GetName(tempPartner.gender);
        }
        else {
            tempPartner.firstName = tempPartner.GetName(tempPartner.gender);
        }
        if (Random.value > 0.95F && tempPartner.countryOfBirth.doubleBarrel) {
            tempPartner.surname = tempPartner.GetSurname() + "-" + tempPartner.GetSurname();
        }
        else {
            tempPartner.surname = tempPartner.GetSurname();
        }
        if (tempPartner.countryOfBirth.reversedName == false) {
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }
        else {
            // Both names are drawn again here, so reversed-name countries never keep the doubled
            // names above.
            tempPartner.firstName = tempPartner.GetSurname();
            tempPartner.surname = tempPartner.GetName(tempPartner.gender);
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }
        newGameObject.name = tempPartner.fullName;
        // The int Range excludes maxAge, so a search for 20 to 30 gives ages 20 to 29.
        tempPartner.age = UnityEngine.Random.Range(minAge, maxAge);
        tempPartner.happiness = Random.Range(15, 100);
        tempPartner.CountryLivingIn = player.CountryLivingIn;
        // Health falls with age: a 25-year-old starts at 75.
        tempPartner.health = 100 - tempPartner.age;
        tempPartner.unemployed = true;
        tempPartner.appearance = Random.Range(0, 100);
        // This roll sets the player's partnerPersonality, not a field on tempPartner. Range <= 90
        // matches 91 of 100 values, giving Normal.
        if (Random.Range(0, 100) <= 90) {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        }
        else {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Crazy;
        }
    }

    bool YesToRelationship() {
        // Both values are copied onto RomanceHandler before its YesToRelationship runs, since that
        // call works from them.
        RomanceHandler.instance.tempPartner = tempPartner;
        RomanceHandler.instance.promisedAttraction = promisedAttraction;
        RomanceHandler.instance.YesToRelationship();
        return true;
    }
}
