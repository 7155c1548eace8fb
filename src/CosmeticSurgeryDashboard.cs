/*
 * Sells cosmetic procedures identified by display name. On enable, all procedure buttons are made
 * interactable for players aged 18 or over. CosmeticProcedure looks up the price and refuses if
 * the balance is too low. Otherwise it logs the procedure and rolls a 5% failure chance. A failure
 * lowers appearance; a success raises stats and deducts the cost. Famous players then roll a 5%
 * chance of a paparazzi hit to happiness, and the stats page is refreshed last. Procedure strings
 * must exactly match the names in the price and bonus tables; any other name costs 0 and gives no
 * bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class CosmeticSurgeryDashboard : MonoBehaviour
{
    public You player;
    public StatsPageHandler stattyP;

    [Header("Procedures")]
    public Button faceLiftToggle;
    public Button neckLiftToggle;
    public Button browLiftToggle;
    public Button tummyTuckToggle;
    public Button scarTreatmentToggle;
    public Button hairTransplantToggle;

    void OnEnable()
    {
        // Below 18 the buttons are left in whatever state they already have.
        if (player.age >= 18)
        {
            faceLiftToggle.interactable = true;
            neckLiftToggle.interactable = true;
            browLiftToggle.interactable = true;
            tummyTuckToggle.interactable = true;
            scarTreatmentToggle.interactable = true;
            hairTransplantToggle.interactable = true;
        }
    }

    public void CosmeticProcedure(string procedure)
    {
        int cost = GetProcedurePrice(procedure);

        // The comparison is strict, so a balance exactly equal to the cost is enough.
        if (player.bankBalance < cost)
        {
            MoneyHandler.instance.CantAfford(cost);
            return;
        }
        else
        {
            EventHandler.instance.GenericEvent("\n" + "I had a " + procedure.ToLower() + ".", false);
            EventHandler.instance.GeneralAlert("Under The Knife", "You had a " + procedure.ToLower() + ".");

            // Check for bad surgery
            if (Random.Range(0, 100) < 5)
            {
                FailedSurgery();
            }
            else
            {
                EventHandler.instance.GenericEvent("\n" + "The procedure went well.", false);

                GetBonuses(procedure);

                // Only the successful branch deducts the cost.
                player.bankBalance -= cost;
            }

            // Check for paparazzi catchers if famous
            if (Random.Range(0, 100) < 5 && player.famous)
            {
                PaparazziCaught(procedure);
            }

            stattyP.UpdateStats();
        }
    }

    private int GetProcedurePrice(string procedure)
    {
        // Any name not matched below returns 0.
        int price = 0;

        if (procedure == "Face Lift")
        {
            price = 2150;
        }
        else if (procedure == "Neck Lift")
        {
            price = 1365;
        }
        else if (procedure == "Brow Lift")
        {
            price = 1890;
        }
        else if (procedure == "Tummy Tuck")
        {
            price = 2590;
        }
        else if (procedure == "Scar Treatment")
        {
            price = 765;
        }
        else if (procedure == "Hair Transplant")
        {
            price = 2420;
        }

        return price;
    }

    private void GetBonuses(string procedure)
    {
        if (procedure == "Face Lift")
        {
            // The int maximum is exclusive, so this adds 7 to 14. The same rule applies to each
            // range below; for example, fitness here gains 2 or 3.
            player.appearance += Random.Range(7, 15);
        }
        else if (procedure == "Neck Lift")
        {
            player.appearance += Random.Range(3, 7);
        }
        else if (procedure == "Brow Lift")
        {
            player.appearance += Random.Range(3, 6);
        }
        else if (procedure == "Tummy Tuck")
        {
            player.appearance += Random.Range(2, 5);
            player.fitness += Random.Range(2, 4);
        }
        else if (procedure == "Scar Treatment")
        {
            player.appearance += Random.Range(2, 5);
        }
        else if (procedure == "Hair Transplant")
        {
            player.appearance += Random.Range(3, 6);
        }

    }

    private void FailedSurgery()
    {
        EventHandler.instance.GenericEvent("\n" + "The procedure went badly.", false);

        // Appearance drops by 3 to 5.
        player.appearance -= Random.Range(3, 6);
    }

    private void PaparazziCaught(string procedure)
    {
        int random = Random.Range(0, 100);

        // Values 0–75 are 76 of the 100 outcomes, so there is a 76% chance of the −15 path and 24%
        // of the −5 path.
        if (random <= 75)
        {
            EventHandler.instance.GenericEvent("\n" + "I was caught by the Paparazzi having a " + procedure + ".", false);

            player.happiness -= 15;
        }
        else if (random > 75)
        {
            EventHandler.instance.GenericEvent("\n" + "I was caught by the Paparazzi having a " + procedure + ", the photos were not published.", false);

            player.happiness -= 5;
        }
    }
    
    public class procedures
    {
        string name;
        int cost;
        int minAppearanceIncrease;
        int maxAppearanceIncrease;
    }
}
