/*
 * Runs a one-ticket lottery draw and keeps win counts. Awake registers the shared instance and
 * zeroes the counters, and BuyLotteryTicket charges 1, draws and disables the button. TheDraw sets
 * playedThisYear, which MiscActionsTab checks before turning the button back on.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LotteryHandler : MonoBehaviour
{
    public static LotteryHandler instance;
    private int lotteryWinningChance;
    private int participants;
    private int prizeMoney;

    public int timesWon;
    public int totalWinnings;

    public bool playedThisYear;
    public Button lotteryButton;

    private void Awake()
    {
        instance = this;
        timesWon = 0;
        totalWinnings = 0;
    }

    public void BuyLotteryTicket()
    {
        // A balance below 1 goes to MoneyHandler.CantAfford with the ticket price instead.
        if (You.instance.bankBalance >= 1)
        {
            You.instance.bankBalance--;
            TheDraw();
            lotteryButton.interactable = false;
        }
        else
        {
            MoneyHandler.instance.CantAfford(1);
        }
    }

    private void TheDraw()
    {
        // Range with ints excludes the maximum, so this gives 0 to 149, and the test below wins on
        // 0 or 1, a chance of 1 in 75.
        lotteryWinningChance = UnityEngine.Random.Range(0, 150);
        // The prize equals a random participant count from 250,000 up to one less than the
        // country's population.
        participants = UnityEngine.Random.Range(250000, You.instance.CountryLivingIn.population);
        prizeMoney = participants;
        playedThisYear = true;
        if (lotteryWinningChance < 2)
        {
            EventHandler.instance.GeneralAlert("Jackpot!", "You won " + prizeMoney.ToString("N0")+ " in the lottery!");
            EventHandler.instance.GenericEvent("\nI won " + prizeMoney.ToString("N0")+ " in the lottery!", false);
            You.instance.bankBalance += prizeMoney;
            You.instance.happiness = 100;
            // Reports the prize as a score and, unless CustomCharacterHandler disables
            // achievements, full progress on an achievement.
            Social.ReportScore(prizeMoney, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => { });
            if (!CustomCharacterHandler.instance.disableAchievements)
            {
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100, (bool success) => { });
            }
            timesWon++;
            totalWinnings += prizeMoney;
            if (You.instance.onSocialMedia)
            {
                You.instance.socialMediaFollowers += UnityEngine.Random.Range(100, 2500);
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Bad Luck", "You did not win the prize of " + prizeMoney.ToString("N0") + " in the lottery!");
        }
    }
}
