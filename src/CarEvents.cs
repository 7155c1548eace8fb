/*
 * Runs random driving events for the player's car and applies their outcomes. Awake loads a list
 * of throwable items from an XML asset. GoForADriveCheck checks for a licence, an owned car and a
 * selected car, then GoForADrive rolls one outcome. Each outcome writes lines to the event log
 * through EventHandler and changes You.instance happiness or health. Some outcomes open a
 * UIWidgets dialog whose buttons call back into handlers here or into SocialHandler. Street
 * encounters create a new Person on a new GameObject to act as the other party.
 */
using UIWidgets;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class CarEvents : MonoBehaviour {
	public SocialHandler socialH;
	public MenuHandler mph;
	public Dialog carTrafficDialog;
	public Dialog carAdmireLaughDialog;

	public TextAsset throwableItemXML;

	/// <summary>
	/// One entry parsed from the XML; minInjuries and maxInjuries bound the damage roll when a
	/// heavy item hits.
	/// </summary>
	[System.Serializable]
	public struct throwableItem{
		public string itemName;
		public bool heavy;
		public int minInjuries,  maxInjuries;
	}

	/// <summary>
	/// Filled once in Awake; SomeoneThrowSomethingAtCar indexes it, so it must hold at least one
	/// item by then.
	/// </summary>
	public List<throwableItem> throwables = new List<throwableItem>();

	private void Awake(){
		importThrowableItemXML ();
	}

	/// <summary>
	/// Children are read by position, not by element name, so each throwableItem must list name,
	/// heavy, min and max injuries in that order. Convert.ToBoolean accepts only "True" or "False"
	/// in any case, and int.Parse accepts only integers. Any other value throws and stops the
	/// import partway, and items read before it stay in the list.
	/// </summary>
	private void importThrowableItemXML(){
		XmlDocument xmldoc = new XmlDocument ();
		xmldoc.Load (new System.IO.StringReader (throwableItemXML.text));

		string myXPath = "//throwableItems/throwableItem";
		XmlNodeList xmlNodeList = xmldoc.SelectNodes (myXPath);

		foreach (XmlNode jg in xmlNodeList) {
			XmlNode name = jg.FirstChild;
			XmlNode heavy = name.NextSibling;
			XmlNode minInjuries = heavy.NextSibling;
			XmlNode maxInjuries = minInjuries.NextSibling;

			throwableItem thro_;
			thro_ = new throwableItem ();
			thro_.itemName = name.InnerText;
			thro_.heavy = System.Convert.ToBoolean (heavy.InnerText);
			thro_.minInjuries = int.Parse (minInjuries.InnerText);
			thro_.maxInjuries = int.Parse (maxInjuries.InnerText);
			throwables.Add (thro_);
		}
	}

	/// <summary>
	/// The checks run in the order licence, ownership, selection, so only the first unmet condition
	/// is reported.
	/// </summary>
	public void GoForADriveCheck(){
		if (You.instance.drivingLicense) {
			if (You.instance.cars.Count > 0) {
				// The selected row index is used directly on You.instance.cars, so the list rows
				// must be in the same order as that list.
				if (CarHandler.instance.ownedCarList.SelectedIndex == -1) {
					EventHandler.instance.GeneralAlert ("Try Again", "You haven't selected a vehicle...");
				} else {
					GoForADrive (You.instance.cars [CarHandler.instance.ownedCarList.SelectedIndex]);
				}
			} else {
				EventHandler.instance.GeneralAlert ("Not Yet", "You do not own a vehicle.");
			}
		} else {
			EventHandler.instance.GeneralAlert ("Not Yet", "You have not passed your driving test.");
		}
	}

	public void GoForADrive(CarHandler.Car vehicle){
		// Integer Random.Range excludes its upper bound, so rN is 0 to 3, each with a one-in-four
		// chance; happiness has already risen by 1 whatever the outcome.
		int rN = Random.Range (0, 4);
		EventHandler.instance.GenericEvent ("\nI went for a drive in my " + vehicle.vehicleType.ToLower () + ".", false);
		You.instance.happiness += 1;

		if (rN == 0) {
			CarTrafficEvent ();
		} else if (rN == 1) {
			SomeoneThrowSomethingAtCar (vehicle);
		} else if (rN == 2 && vehicle.vehicleType.Equals ("Sports Car")) {
			SomeoneAdmireSlagOffCar (vehicle);
		} else {
			EventHandler.instance.GeneralAlert ("Drive", "You went for a drive in your " + vehicle.vehicleType.ToLower () + ".");	
		}
	}

	public void CarTrafficEvent () {
		// timeStuck is 5 to 54 minutes and mphCar is 5 to 19; both are used only in the dialog
		// text.
		int timeStuck = Random.Range (5, 55);
		int mphCar = Random.Range (5, 20);

		EventHandler.instance.GenericEvent ("\nI got stuck behind a car.", false);
		mph.OpenEventsPage ();

		// "Stay Behind" is the default button, and each option maps to one of the private handlers
		// below, all of which return true.
		carTrafficDialog.Template ().Show ("Road Rage",
			"You've been trying to overtake a car that's been going " + mphCar.ToString ("N0") + " miles per hour for the last " + timeStuck.ToString ("N0") + " minutes, what will you do?"
			, new DialogActions
			{{"Stay Behind", stayBehindCar},
				{"Beep Them", honkCar},
				{"Overtake Them", overtakeCar}},
			"Stay Behind",
			null, null, true, null, new Color (0f, 0f, 0f, 0.8f), null
		);
	}

	private bool stayBehindCar () {
		EventHandler.instance.GenericEvent ("\nI stayed behind them.", false);
		You.instance.happiness += 5;
		return true;
	}

	private bool honkCar () {
		EventHandler.instance.GenericEvent ("\nI honked them.", false);

		// One roll in three angers the other driver (0 out of 0 to 2).
		if (Random.Range (0, 3) == 0) {
			EventHandler.instance.GenericEvent ("\nThe driver infront got angry.", false);

			Person _car;
			// The other driver is a new Person aged 16 to 49, generated and then passed to
			// SocialHandler.BeAssaulted.
			GameObject playerGameObject = new GameObject ();
			playerGameObject.AddComponent<Person> ();
			_car = playerGameObject.GetComponent<Person> ();

			_car.age = Random.Range (16, 50);
			_car.CompleteGeneration ();

			socialH.BeAssaulted (_car);
		} else {
			EventHandler.instance.GenericEvent ("\nThe driver infront let me past.", false);
			You.instance.happiness += 5;
		}
		return true;
	}

	private bool overtakeCar () {
		EventHandler.instance.GenericEvent ("\nI tried to overtake the car infront.", false);

		// Even chance: success gives +5 happiness, and failure runs carAccident.
		if (Random.Range (0, 2) == 0) {
			EventHandler.instance.GenericEvent ("\nI overtook the car successfully.", false);
			You.instance.happiness += 5;
		} else {
			carAccident ();
		}
		return true;
	}

	/// <summary>
	/// Two independent rolls: chance decides whether any accident happens, and percentage decides
	/// its severity and is also the damage amount.
	/// </summary>
	public void carAccident () {
		int chance = Random.Range (0, 125);
		int percentage = Random.Range (0, 5);

		// chance is 0 to 124, so 100 of the 125 values (80%) lead to an accident; the rest end
		// with no message at all.
		if (chance >= 25) {
			// percentage 0 (one in five) is the minor crash: health falls by rH, 0 to 4, and no
			// injury is recorded.
			if (percentage == 0) {
				EventHandler.instance.GenericEvent ("\nI was involved in a car accident, but have no serious injuries.", false);
				EventHandler.instance.GeneralAlert ("Oh No!", "You were involved in a car accident, but had no serious injuries.");
			
				int rH = Random.Range (0, 5);
				You.instance.health -= rH;
			} else if (percentage > 0) {
				EventHandler.instance.GenericEvent ("\nI was involved in a car accident.\n", false);
				EventHandler.instance.GeneralAlert ("Oh No!", "You were involved in a car accident.");

				// The injury record is added between two getDamage calls with the same amount. The
				// first call passes "BeAssaulted" and the second passes null.
				DamageHandler.instance.getDamage (You.instance, percentage, "BeAssaulted", "car accident", false);

				IllnessHandler.Injuries inj;
				inj = new IllnessHandler.Injuries ();
				inj.ageInjured = You.instance.age;
				inj.injuryType = IllnessHandler.Injuries.InjuryType.Car_Accident;
				inj.name = "car accident";
				You.instance.injuries.Add (inj);

				DamageHandler.instance.getDamage (You.instance, percentage, null, "car accident", false);
			}
		}
	}

	public void SomeoneThrowSomethingAtCar(CarHandler.Car vehicle){
		mph.OpenEventsPage ();

		// With an empty list, Random.Range(0, 0) returns 0 and the indexing throws.
		throwableItem temp = throwables [Random.Range (0, throwables.Count)];
		EventHandler.instance.GenericEvent ("\nSomeone threw a " + temp.itemName + " at my " + vehicle.vehicleType.ToLower() + ".", false);

		// Only heavy items can hit, and then only on an even chance; light items always bounce
		// off.
		if (temp.heavy && Random.Range (0, 2) == 0) {
			// The upper bound is exclusive: min 2 and max 5 give 2, 3 or 4, and equal bounds give
			// that value.
			int causingInjuries = Random.Range (temp.minInjuries, temp.maxInjuries);
			EventHandler.instance.GenericEvent ("\nThe " + temp.itemName + " smashed through the window and hit me.\n", false);
			DamageHandler.instance.getDamage (You.instance, causingInjuries, "BeAssaulted", temp.itemName + " hitting them", false);
		} else {
			EventHandler.instance.GenericEvent ("\nThe " + temp.itemName + " bounced off of my " + vehicle.vehicleType.ToLower() + ".", false);
		}
	}

	private void SomeoneAdmireSlagOffCar(CarHandler.Car vehicle){
		string[] codes = new string[4] { "admiring", "laughing at", "taking a picture of", "spitting at" };

		// The passer-by, aged 18 to 59, is generated first so that the Argue and Assault lambdas
		// can capture it.
		GameObject personObj = new GameObject ();
		personObj.AddComponent<Person> ();
		Person _streetPerson = personObj.GetComponent<Person> ();
		_streetPerson.age = Random.Range (18, 60);
		_streetPerson.CompleteGeneration ();

		string code = codes[Random.Range (0, codes.Length)];
		EventHandler.instance.GenericEvent ("\nI saw someone " + code + " my sports car.", false);

		// The dialog defaults to "Ignore", which closes it through Dialog.Close with no social
		// action.
		carAdmireLaughDialog.Template ().Show ("Your Biggest Fan",
			"You see someone " + code + " your sports car, what will you do?"
			, new DialogActions
			{{"Argue", () => socialH.ArgueWithThem (_streetPerson)},
				{"Assault", () => socialH.AssaultThem(_streetPerson, false)},
				{ "Ignore", Dialog.Close }},
			"Ignore",
			null, null, true, null, new Color (0f, 0f, 0f, 0.8f), null
		);
	}
}
