/*
 * Books holidays into the player's holidays array and plays them out when the player reaches the
 * booked age. The booking dialog passes HolidayBooker values to ValidateHolidayDestination, which
 * checks the form and the player's funds before bookHols and BookHoliday append the holiday, take
 * its cost and log who is going. HolidayCheck runs at the end of each booking. It unlocks the
 * button at 18 and sends each unvisited holiday whose yearToGo equals the player's age to
 * HolidayEvents. HolidayEvents rolls the outcome, changes happiness or kills the travellers, and
 * marks the holiday as been.
 */
using System;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class HolidayHandler : MonoBehaviour {
	public You player;

	public Dialog holidayBookerD;
	public Button holidayBut;

	[Serializable]
	public struct Holiday {
		public CountryHandler.Country destination;
		public string travelClass;
		public int hotelRating;
		public int cost;
		public holidayType type;
		/// <summary>
		/// Player age at which the holiday takes place, compared with player.age in HolidayCheck.
		/// </summary>
		public int yearToGo;
		/// <summary>
		/// Set to false at booking and to true by HolidayEvents, so each holiday plays once.
		/// </summary>
		public bool been;
		public bool partnerGoing;
		public bool childrenGoing;

		public enum holidayType {
			holiday,
			honeymoon,
			cruise

		}
	}

	public void HolidayCheck() { //Have to do this here to ensure its always up to date

		if (player.age >= 18) { //If player's age is 18 or over then holiday button is interactable
			holidayBut.interactable = true;
		}

		for (int j = 0; j < player.holidays.Length; j++) {
			if (player.age == player.holidays[j].yearToGo && !player.holidays[j].been) { //Check player holidays for when holiday will start 
				HolidayEvents(player.holidays[j]);
			}
		}
	}

	//Add a new holiday to the players array of holidays
	public void BookHoliday(string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon) {
		// The old length is the index of the new slot after the array grows by one.
		int arrayTotal = player.holidays.Length;

		Array.Resize<Holiday>(ref player.holidays, arrayTotal + 1);
		CountryHandler.Country country = new CountryHandler.Country();
		// The name lookup has no break, so the last country with that name wins; with no match the
		// destination stays a new Country.
		for (int i = 0; i < CountryHandler.instance.country.Count; i++) {
			if (CountryHandler.instance.country[i].countryName == place) {
				country = CountryHandler.instance.country[i];
			}
		}
		player.holidays[arrayTotal].travelClass = travelClass;
		player.holidays[arrayTotal].destination = country;
		player.holidays[arrayTotal].hotelRating = hotelRating;
		player.holidays[arrayTotal].cost = cost;
		player.holidays[arrayTotal].yearToGo = yearToGo;
		player.holidays[arrayTotal].partnerGoing = partnerGoing;
		player.holidays[arrayTotal].childrenGoing = childrenGoing;

		// Honeymoon takes precedence over a Cruise travel class.
		if (honeymoon) {
			player.holidays[arrayTotal].type = Holiday.holidayType.honeymoon;
		}
		else if (travelClass == "Cruise") {
			player.holidays[arrayTotal].type = Holiday.holidayType.cruise;
		}
		else {
			player.holidays[arrayTotal].type = Holiday.holidayType.holiday;
		}

		// Cost is taken without a balance check; ValidateHolidayDestination makes that check
		// before calling in.
		player.bankBalance -= player.holidays[arrayTotal].cost;

		EventHandler.instance.GenericEvent("\nI booked a " + player.holidays[arrayTotal].type + " to " + player.holidays[arrayTotal].destination.countryName + ".", false);

		if (!honeymoon) { //If not honeymoon then add who is coming along
			if (partnerGoing && childrenGoing) {
				EventHandler.instance.GenericEvent("\nMy family is coming with me.", false);
				player.relationshipStability += 10;
			}
			else if (partnerGoing) {
				EventHandler.instance.GenericEvent("\nMy partner is coming with me.", false);
				player.relationshipStability += 10;
			}
			else if (childrenGoing) {
				// With childrenGoing but no children, neither message is logged.
				if (player.children.Count == 1) {
					EventHandler.instance.GenericEvent("\nMy child is coming with me.", false);
				}
				if (player.children.Count > 1) {
					EventHandler.instance.GenericEvent("\nMy children are coming with me.", false);
				}
			}
		}

		player.holidays[arrayTotal].been = false;

		// Runs the check at once, so a holiday booked for the player's current age happens
		// straight away.
		HolidayCheck();
	}

	public void HolidayEvents(Holiday holiday) {
		// Unity's integer Random.Range excludes the upper bound: chance is 0 to 99 and
		// flightGracePeriod is 1 to 14, used as the happiness loss for delays and cruise mishaps.
		int chance = UnityEngine.Random.Range(0, 100);
		int flightGracePeriod = UnityEngine.Random.Range(1, 15);

		// Any class containing Economy uses these odds: 0 to 75 fantastic (76 in 100), 76 to 90
		// delayed (15), 91 to 99 lost luggage (9).
		if (holiday.travelClass.Contains("Economy")) {
			if (chance <= 75) { //Fairly big chance of having a fantastic holiday
				EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " in " + holiday.destination.countryName + ".", false);

				player.happiness += 25;
			}
			else if (chance > 75 && chance <= 90) { //Less chance of having a meh holiday
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("My flight was delayed for " + flightGracePeriod + " hour(s).", false);
				player.happiness -= flightGracePeriod;
			}
			else if (chance > 90 && chance <= 100) { //Even less chance for something on the holiday to go wrong
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("My luggage was lost.", false);
				player.happiness -= 10;
			}
		}

		else if (holiday.travelClass != "Cruise") {
			if (chance <= 90) { //Much lower chance to have a crap time / more to have a good time than the whole economy having a crap time
				EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " in " + holiday.destination.countryName + ".", false);

				player.happiness += 25;
			}
			else if (chance > 90 && chance <= 95) {
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("My flight was delayed for " + flightGracePeriod + " hour(s).", false);
				player.happiness -= flightGracePeriod;
			}
			else if (chance > 95 && chance <= 100) {
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " in " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("My luggage was lost.", false);
				player.happiness -= 10;
			}
		}

		else if (holiday.travelClass == "Cruise") {
			if (chance <= 90) {
				EventHandler.instance.GenericEvent("\nI had a fantastic " + holiday.type + " to " + holiday.destination.countryName + ".", false);

				player.happiness += 25;
			}
			else if (chance > 90 && chance <= 95) {
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " to " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("The weather was bad.", false);
				player.happiness -= flightGracePeriod;
			}
			else if (chance > 95 && chance <= 98) {
				EventHandler.instance.GenericEvent("\nI had an okay " + holiday.type + " to " + holiday.destination.countryName + ".", false);
				EventHandler.instance.GenericEvent("There were frequent power outages.", false);
				player.happiness -= flightGracePeriod;
			}
			else if (chance > 98 && chance <= 100) { //Holy shit dead
				string[] reason = { "the cruise ship hit an underwater rock", "the cruise ship hit an iceberg", "the cruise ship was lost during a storm", "the cruise ship was overloaded and capsized" };

				string cruiseCause = reason[UnityEngine.Random.Range(0, reason.Length)];

                // Achievement progress is reported only when custom-character settings have not
                // disabled achievements; the callback ignores the result.
                if (!CustomCharacterHandler.instance.disableAchievements)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100d, (success) => {

                    });
                }


                // The partner drowns only if they came and exist; with childrenGoing every child
                // in the list drowns, then the player.
                if (holiday.partnerGoing && player.partner != null) {
					player.partner.death(player.partner, "drowning because " + cruiseCause);
				}
				if (holiday.childrenGoing) {
					for (int i = 0; i < player.children.Count; i++) {
						player.children[i].death(player.children[i], "drowning because " + cruiseCause);
					}
				}

				player.death(player, "drowning because " + cruiseCause);
			}
		}

		// Marks every holiday sharing this country name and year as been, copying the struct out
		// and back, so duplicates of a booking will not play again.
		for (int i = 0; i < player.holidays.Length; i++) {
			if (player.holidays[i].destination.countryName == holiday.destination.countryName && player.holidays[i].yearToGo == holiday.yearToGo) {
				Holiday tempHol = player.holidays[i];

				tempHol.been = true;

				player.holidays[i] = tempHol;
			}
		}
	}

	public void BookHolidayDialog() {
		Dialog holsBook = holidayBookerD.Template(); //Make the dialog box a variable

		// The Book Holiday action reads the booker's form values when pressed, not when the dialog
		// opens.
		holsBook.Show("Getaway", null, new DialogActions {
			{ "Book Holiday", () => ValidateHolidayDestination(holsBook.GetComponent<HolidayBooker>(), holsBook.GetComponent<HolidayBooker>().holidayDestination, holsBook.GetComponent<HolidayBooker>().flightClass, holsBook.GetComponent<HolidayBooker>().hotelRating, holsBook.GetComponent<HolidayBooker>().cost, holsBook.GetComponent<HolidayBooker>().partnerGoing, holsBook.GetComponent<HolidayBooker>().childrenGoing, holsBook.GetComponent<HolidayBooker>().yearFor, false) },
			{ "Cancel", Dialog.Close }
		}, "Book Holiday", color: new Color(0, 0, 0, 0.8f));

	}

	/// <summary>
	/// Returns false only when the form fails Validate; when funds are short it shows CantAfford
	/// and still returns true.
	/// </summary>
	bool ValidateHolidayDestination(HolidayBooker holidayBook, string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon) {
		if (!holidayBook.Validate()) {
			return false;
		}

		if (player.bankBalance >= cost) { //Check if player can afford the holiday
			bookHols(place, travelClass, hotelRating, cost, partnerGoing, childrenGoing, yearToGo, honeymoon);
			return true;
		}
		else {
			MoneyHandler.instance.CantAfford(cost);
			return true;
		}

	}

	public bool bookHols(string place, string travelClass, int hotelRating, int cost, bool partnerGoing, bool childrenGoing, int yearToGo, bool honeymoon) {
		BookHoliday(place, travelClass, hotelRating, cost, partnerGoing, childrenGoing, yearToGo, honeymoon);
		return true;
	}
}
