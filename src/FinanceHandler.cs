/*
 * Fills the finance page each time it is enabled, first asking the world handler to refresh the
 * player's net worth. A partner who lives with the player, or a marriage, switches the salary and
 * balance labels to combined totals. The country average comes from the country the player lives
 * in. The world average is an integer mean over all countries.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinanceHandler : MonoBehaviour
{
    public You player;
    public WorldHandler world;

    public Text yourSal;
    public Text bankBalance;
    public Text monthlyOutgoings;
    public Text taxRate;
    public Text netWorth;

    public Text annualSalaryLabel;
    public Text bankBalanceLabel;

    public Text countryAvg;
    public Text worldAvg;

    void OnEnable()
    {
        world.updateNetWorth(player);

        if (player.partner != null)
        {
            if (player.livingWithPartner == true || player.relationshipStatus == BasePerson.RelationshipStatus.Married)
            {
                annualSalaryLabel.text = "Combined Annual Salary";
                // The partner's currentJob must be non-null on this path.
                int combinedSal = player.currentJob.annualSalary + player.partner.currentJob.annualSalary;
                yourSal.text = combinedSal.ToString("N0");
                
                bankBalanceLabel.text = "Combined Bank Balance";
                bankBalance.text = (player.bankBalance + player.partner.bankBalance).ToString("N0");
            }
            else
            {
                annualSalaryLabel.text = "Annual Salary";
                yourSal.text = player.currentJob.annualSalary.ToString("N0");

                bankBalanceLabel.text = "Bank Balance";
                bankBalance.text = player.bankBalance.ToString("N0");
            }
        }
        else
        {
            annualSalaryLabel.text = "Annual Salary";
            yourSal.text = player.currentJob.annualSalary.ToString("N0");

            bankBalanceLabel.text = "Bank Balance";
            bankBalance.text = player.bankBalance.ToString("N0");
        }

        // The colour follows the player's own balance, even when a combined figure is shown. For
        // example, −100 with a partner's 500 shows 400 in red.
        if (player.bankBalance >= 0)
        {
            bankBalance.color = new Color32(75, 188, 127, 255);
        }
        else if (player.bankBalance < 0)
        {
            bankBalance.color = new Color32(195, 60, 37, 255);
        }

        monthlyOutgoings.text = player.monthlyOutgoings.ToString("N0");
        taxRate.text = player.taxRate.ToString("N0") + "%";

        netWorth.text = player.netWorth.ToString("N0");

        int countryIncome = player.CountryLivingIn.avgCountryIncome;
        countryAvg.text = countryIncome.ToString("N0");
        
        CalcWorldSal();
    }

    private void CalcWorldSal()
    {
        int total = 0;

        for (int x = 0; x < CountryHandler.instance.country.Count; x++)
        {
            total = total + CountryHandler.instance.country[x].avgCountryIncome;
        }
        // Integer division truncates: averages of 100, 200 and 250 give 550 / 3 = 183.
        total = total / CountryHandler.instance.country.Count;
        worldAvg.text = total.ToString("N0");
    }
}
