/*
 * Gives the player a confirmed, randomly chosen suicide outcome for the game's story.
 * SuicideConfirmation opens a Yes/No dialog, and Yes runs suicideYes. suicideYes picks one of
 * seven method strings, logs the attempt and rolls 0 to 99. Rolls above 40 (59 in 100) go to
 * SuicideSuccess, which ends the player's life through player.death with a cause text matched to
 * the method. Lower rolls go to suicideFailure, which only logs events. Both branches match on
 * substrings of the chosen method string, so those strings and the checks must stay in step.
 */
using UnityEngine;
using UIWidgets;

public class SuicideHandler : MonoBehaviour {

    /// <summary>
    /// Looked up in Start from the GameObject named "Player", so any call before Start finds it
    /// null.
    /// </summary>
    You player;
    public Dialog dialogBox;
    /// <summary>
    /// Supplies the body-part lists and damage words used in cause and event texts.
    /// </summary>
    public DamageHandler damageH;

    void Start() {
        player = GameObject.Find("Player").GetComponent<You>();
    }

    public void SuicideConfirmation() {
        Dialog suicide = dialogBox.Template();
        suicide.Show(
            "Suicide",
            "Are you sure you want to commit suicide?",
            actions:new DialogActions(){
                {"Yes", suicideYes},
                {"No", Dialog.Close}},
            acceptText:"Yes",
            background: new Color(0,0,0,0.8f)
            );
    }

    bool suicideYes() {
        string[] suicideMethods = { "a train", "hanging", "overdosing", "toaster in the bath", "cutting", "the stairs", "traffic" };
        // The int Range excludes the array length, so every index from 0 to 6 can be picked.
        string suicideMethod = suicideMethods[UnityEngine.Random.Range(0, suicideMethods.Length)];
        int chance = Random.Range(0, 100);
        EventHandler.instance.GenericEvent("\nI attempted to commit suicide via " + suicideMethod + ".", eventLog: false);
        // 41 to 99 counts as success, which is 59 of the 100 possible rolls.
        if (chance > 40) {
            SuicideSuccess(suicideMethod);
        }
        else {
            suicideFailure(suicideMethod);
        }
        return true;
    }

    void SuicideSuccess(string suicideMethod) {
        // Both pronoun strings stay empty for gender values other than "Male" and "Female".
        string hisHer = string.Empty;
        string heShe = string.Empty;
        if (player.gender == "Male") {
            hisHer = "His";
            heShe = "He";
        }
        else if (player.gender == "Female") {
            hisHer = "Her";
            heShe = "She";
        }
        if (suicideMethod == "a train") {
            // The delay runs from 1 to 9 hours, because the int Range excludes 10.
            int trainDelay = Random.Range(1, 10);
            player.death(player, "jumping in front of a train, which delayed the trains by " + trainDelay + " hour(s),");
        }
        else if (suicideMethod.Contains("hanging")) {
            player.death(player, "hanging themself");
        }
        else if (suicideMethod.Contains("overdosing")) {
            player.death(player, "overdosing");
        }
        else if (suicideMethod.Contains("bath")) {
            player.death(player, "getting into the bath with a toaster");
        }
        else if (suicideMethod.Contains("cutting")) {
            // bodyPart stays empty unless the gender is "Male" or "Female".
            string bodyPart = "";
            if (player.gender == "Male") {
                int randomBodyPart = UnityEngine.Random.Range(0, damageH.maleBodyParts.Length);
                bodyPart = damageH.maleBodyParts[randomBodyPart];
            }
            if (player.gender == "Female") {
                int randomBodyPart = UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length);
                bodyPart = damageH.femaleBodyParts[randomBodyPart];
            }
            player.death(player, "blood loss because " + heShe.ToLower() + " cut off " + hisHer.ToLower() + " " + bodyPart);
        }
        else if (suicideMethod.Contains("stairs")) {
            player.death(player, "throwing themselves down the stairs");
        }
        else if (suicideMethod.Contains("traffic")) {
            player.death(player, "running into traffic");
        }

    }

    void suicideFailure(string suicideMethod) {
        // The events page is opened first, so the failure events logged below are on screen.
        MenuHandler.instance.OpenEventsPage();
        if (suicideMethod.Contains("a train")) {
            EventHandler.instance.GenericEvent("\nI stood on the train tracks.", eventLog: false);
            // Half the time the train stops, and half the time the wind saves the player.
            int randomTrainResult = UnityEngine.Random.Range(0, 2);
            switch (randomTrainResult) {
                case 0:
                    EventHandler.instance.GenericEvent("\nThe train stopped in time.", eventLog: false);
                    break;
                case 1:
                    EventHandler.instance.GenericEvent("\nA gust of wind blew me off the tracks.", eventLog: false);
                    break;
            }
        }
        else if (suicideMethod.Contains("hanging")) {
            string[] hangObjects = { "box", "chair", "stool" };
            string hangObject = hangObjects[UnityEngine.Random.Range(0, hangObjects.Length)];
            EventHandler.instance.GenericEvent("\nThe " + hangObject + " collapsed as I stood on it.", eventLog: false);
        }
        else if (suicideMethod.Contains("overdosing")) {
            EventHandler.instance.GenericEvent("\nI swallowed placebo pills.", eventLog: false);
        }
        else if (suicideMethod.Contains("bath")) {
            EventHandler.instance.GenericEvent("\nI don't own a toaster.", eventLog: false);
        }
        else if (suicideMethod.Contains("cutting")) {
            string[] cuttingObjects = { "blade", "knife" };
            string cuttingObject = cuttingObjects[UnityEngine.Random.Range(0, cuttingObjects.Length)];
            EventHandler.instance.GenericEvent("\nI couldn't find a " + cuttingObject + ".", eventLog: false);
        }
        else if (suicideMethod.Contains("stairs")) {
            EventHandler.instance.GenericEvent("\nI landed safely at the bottom of the stairs.", eventLog: false);
        }
        else if (suicideMethod.Contains("traffic")) {
            // Half the time nothing happens. Otherwise a random vehicle crashes and its driver is
            // hurt.
            int trafficCheck = UnityEngine.Random.Range(0, 2);
            switch (trafficCheck) {
                case 0:
                    EventHandler.instance.GenericEvent("\nThere was no traffic.", eventLog: false);
                    break;
                case 1:
                    string[] vehicleTypes = { "bus", "car", "truck", "van" };
                    string vehicle = vehicleTypes[UnityEngine.Random.Range(0, vehicleTypes.Length)];
                    string bodyPart = string.Empty;
                    // This coin flip is separate from the player's gender, because it picks the
                    // driver's body part.
                    if (UnityEngine.Random.Range(0, 2) == 0) {
                        int randomBodyPart = UnityEngine.Random.Range(0, damageH.maleBodyParts.Length);
                        bodyPart = damageH.maleBodyParts[randomBodyPart];
                    }
                    else {
                        int randomBodyPart = UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length);
                        bodyPart = damageH.femaleBodyParts[randomBodyPart];
                    }
                    EventHandler.instance.GenericEvent("\nI jumped in front of a " + vehicle + ", it swerved out of the way and ended up in a crash.", eventLog: false);
                    // A random damage word from damageH.damageTypes is combined with the body part
                    // to describe the driver's injury.
                    EventHandler.instance.GenericEvent("\nThe driver " + damageH.damageTypes[UnityEngine.Random.Range(0, damageH.damageTypes.Length)] + " their " + bodyPart + ".", eventLog: false);
                    break;
            }
        }
    }
}
