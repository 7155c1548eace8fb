/*
 * Each time the panel is enabled, it rebuilds the owned-car list from the player's car names. It
 * then shows either that list with the sell button enabled, or the no-car text with the sell
 * button disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class CurrentCarChecker : MonoBehaviour {
	public Text noCarText;
	public ListView ownedCarList;
	public Button sellCar;
	public You player;

	private void OnEnable() {
		LoadCars ();
		PanelCheck ();
	}

	public void PanelCheck(){
		if (player.cars.Count > 0) {
			HidePanel ();
			sellCar.interactable = true;
		} else {
			ShowPanel ();
		}
	}

	private void ShowPanel(){
		noCarText.gameObject.SetActive (true);
		ownedCarList.gameObject.SetActive (false);
		sellCar.interactable = false;
	}

	private void HidePanel(){
		noCarText.gameObject.SetActive (false);
		ownedCarList.gameObject.SetActive (true);
	}

	private void LoadCars(){
		// Cleared first so that re-enabling doesn't duplicate rows; row i then names
		// player.cars[i].
		ownedCarList.Clear ();

		for (int i = 0; i < player.cars.Count; i++) {
			ownedCarList.Add (player.cars [i].name);
		}
	}
}
