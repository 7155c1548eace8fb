/*
 * Each time the house page is enabled, it lets only players aged 18 or over and not in prison
 * press buy, and shows the bank balance in thousands, millions or billions.
 */
using UnityEngine;
using UnityEngine.UI;

public class HousePageHandler : MonoBehaviour
{
    public HouseHandler houses;
    public You player;
    public Button buyHouse;
    public Text playerBankAcc;

    private void OnEnable()
    {
        ButtonChecks();
        SetBankAccText();
    }

    private void ButtonChecks()
    {
        if (player.age >= 18 && !player.prisoner)
        {
            buyHouse.interactable = true;
        }
        else
        {
            buyHouse.interactable = false;
        }
    }

    public void SetBankAccText()
    {
        // Each trailing comma in the format divides by 1,000 before rounding, so 2,300,000,000
        // shows as 2B, 4,700,000 as 5M and 12,345 as 12K.
        if (player.bankBalance >= 1000000000L)
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,,B");
        }
        else if (player.bankBalance >= 1000000L && player.bankBalance < 1000000000L)
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,,M");
        }
        else
        {
            playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString("#,##0,K");
        }
    }
}
