/*
 * On each enable, sets which miscellaneous action buttons the player may press from their age,
 * prison status, licence and lottery state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiscActionsTab : MonoBehaviour
{
    public Button lotteryButton;
    public Button drivingTest;
    public Button clubbingButton;
    public Button walkDownStreetButton;
    public Button suicideButton;
    public Button sexualityButton;
    public Button emigrateButton;
    public Button socialMediaButton;

    private void OnEnable()
    {
        ButtonCheck();
    }

    private void ButtonCheck()
    {
        // Social media, suicide and sexuality buttons are only turned on here, from age 12.
        if (You.instance.age >= 12)
        {
            socialMediaButton.interactable = true;
            suicideButton.interactable = true;
            sexualityButton.interactable = true;
        }

        if (You.instance.age >= 12 && !You.instance.prisoner)
        {
            walkDownStreetButton.interactable = true;
        }

        // The driving test is offered from the country's driving age to players without a licence
        // who are not paralysed, and is disabled otherwise.
        if (You.instance.age >= You.instance.CountryLivingIn.drivingAge && !You.instance.drivingLicense && !You.instance.paralysed)
        {
            drivingTest.interactable = true;
        }
        else
        {
            drivingTest.interactable = false;
        }

        if (You.instance.age >= 18)
        {
            // An adult who has already drawn this year keeps the lottery button's current state,
            // which BuyLotteryTicket left disabled.
            if (!LotteryHandler.instance.playedThisYear)
            {
                lotteryButton.interactable = true;
            }
            clubbingButton.interactable = true;
            emigrateButton.interactable = true;
        }
        else
        {
            lotteryButton.interactable = false;
        }
    }
}
