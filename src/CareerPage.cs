/*
 * Each time the page is enabled, clears the career list selection and disables the dashboard
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class CareerPage : MonoBehaviour {

	public ListView careerList;
	public Button openDashboard;

	private void OnEnable () {
		
		openDashboard.interactable = false;
		careerList.SelectedIndex = -1;
	}
}
