/*
 * Runs the driving test. DrivingTest opens a confirmation dialog, and its "Yes" action goes
 * through Examination to ExaminationButton, which charges the fee and rolls pass or fail. A pass
 * sets the player's license, adds happiness, adds a line to the qualification list and disables
 * the test button. A fail lowers happiness and can start an argument with the player's partner.
 * Start must run first, because it looks up the player and event components the test uses.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class DrivingHandler : MonoBehaviour
{
    [Serializable]
    public struct Car
    {
        public int value;
    }

    public Text qualList;
    You player;
    EventHandler events;

    public DamageHandler damage;
    /// <summary>
    /// The fee is taken on every attempt, passed or failed.
    /// </summary>
    public int testCost = 60;

    public Dialog dialogBox;
    public Button drivingTest;

    /// <summary>
    /// Counts paid attempts and sets which pass threshold applies, so it should only go up when a
    /// fee is paid.
    /// </summary>
    public int testsTaken;

    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<You>();
        events = GameObject.Find("EventSystem").GetComponent<EventHandler>();
    }
    public void DrivingTest()
    {
        Dialog dialog = dialogBox.Template();

        dialog.Show("Vroooooom", "You are now old enough to take your driving test.\n\nWill you do it?", new DialogActions { { "Yes", Examination }, { "No", Dialog.Close } }, "Yes", null, null, true, null, new Color(0, 0, 0, 0.8f));
    }

    /// <summary>
    /// Wraps ExaminationButton so it can serve as a dialog action, which needs a bool result.
    /// </summary>
    public bool Examination()
    {
        ExaminationButton();
        return true;
    }

    public void ExaminationButton()
    {
        // When this check fails, CantAfford is shown for testCost, and that also happens when the
        // player already holds a license.
        if (player.bankBalance >= testCost && player.drivingLicense == false)
        {
            testsTaken++;
            player.bankBalance -= testCost;

            // Integer Random.Range excludes the maximum, so chance is 0..98. A first attempt
            // passes on 47..98 (52 in 99); later attempts pass only on 60..98 (39 in 99).
            int chance = UnityEngine.Random.Range(0, 99);

            // testsTaken has already been incremented, so it is 1 on the very first attempt.
            if (chance >= 47 && testsTaken == 1)
            {
                events.GeneralAlert("Road Worthy", "You passed your driving test after " + testsTaken + " attempt(s).");
                player.drivingLicense = true;
                player.happiness += 5;
                EventHandler.instance.GenericEvent("\nI passed my driving test after " + testsTaken + " attempt(s).", false);

                qualList.text += "\n\nFull driving license.";

                drivingTest.interactable = false;
            }
            else if (chance >= 60 && testsTaken > 1)
            {
                events.GeneralAlert("Road Worthy", "You passed your driving test after " + testsTaken + " attempt(s).");
                player.drivingLicense = true;
                player.happiness += 2;
                EventHandler.instance.GenericEvent("\nI passed my driving test after " + testsTaken + " attempt(s).", false);

                qualList.text += "\n\nFull driving license.";

                drivingTest.interactable = false;
            }
            else
            {
                //failed test attempt and lost 5 happiness
                player.happiness -= 5;

                events.GeneralAlert("Road Unworthy", "You failed your driving test.");

                EventHandler.instance.GenericEvent("\nI failed my driving test.", false);

                // A failed test can start an argument only with a partner aged 20 or under. A
                // Crazy partner argues on 0-50 (51 in 100), others on 0-5 (6 in 100).
                if(player.partner != null)
                {
                    if(player.partner.age <= 20)
                    {
                        if(player.partnerPersonality == BasePerson.PartnerPersonalityType.Crazy)
                        {
                            int argueChance = UnityEngine.Random.Range(0, 100);
                            if(argueChance <= 50)
                            {
                                RomanceHandler.instance.argument("I failed my driving test");
                            }
                        }
                        else
                        {
                            int argueChance = UnityEngine.Random.Range(0, 100);
                            if (argueChance <= 5)
                            {
                                RomanceHandler.instance.argument("I failed my driving test");
                            }
                        }
                    }
                }
            }
            
        }
        else
        {
            MoneyHandler.instance.CantAfford(testCost);
        }
    }

}
