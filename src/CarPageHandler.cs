/*
 * Refreshes the car page each time it is enabled. The buy button is enabled only for a player who
 * is not a prisoner and has reached their country's driving age, and the bank balance is shown
 * scaled to K, M or B.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarPageHandler : MonoBehaviour {
	public CarHandler cars;
	public You player;
	public Button buyCar;
	public Text playerBankAcc;

	private void OnEnable(){
		ButtonChecks ();
		SetBankAccText ();
	}

	private void ButtonChecks(){
		if (player.age >= player.CountryLivingIn.drivingAge && !player.prisoner) {
			buyCar.interactable = true;
		} else {
			buyCar.interactable = false;
		}
	}

	public void SetBankAccText(){
		if (player.bankBalance >= 1000000000L) {
			// Each comma before the point divides by a thousand, so 1,234,567,890 shows as "1B".
			playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString ("#,##0,,,B");
		} else if (player.bankBalance >= 1000000L && player.bankBalance < 1000000000L) {
			playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString ("#,##0,,M");
		} else {
			// Any balance under a million lands here: 950,000 shows as "950K", and 400 shows as
			// "0K".
			playerBankAcc.text = "Your bank balance is " + player.bankBalance.ToString ("#,##0,K");
		}
	}
}
