/*
 * Drives a holiday booking form. On enable it fills the destination dropdown with up to ten random
 * distinct countries. It hides the partner and children toggles when there is no partner or no
 * children, and it rebuilds the travel-class list. Every frame, Update copies the controls into
 * the public fields, recomputes the cost label and refreshes the war warning. getCountry handles a
 * destination change by rebuilding the travel classes, since Cruise is offered only for
 * destinations that are not landlocked. CruiseCheck swaps the cruise duration controls with the
 * hotel rating controls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class HolidayBooker : MonoBehaviour
{
    public You player;
    public string holidayDestination;
    public string flightClass;
    public bool partnerGoing;
    public bool childrenGoing;
    public int hotelRating;
    /// <summary>
    /// Recomputed every frame by GetCost from the current control values.
    /// </summary>
    public int cost;
    /// <summary>
    /// The player's age in the year of travel, which is current age plus the spinner value.
    /// </summary>
    public int yearFor;

    public Dropdown holidaySelector;
    public Dropdown classOfTravelSelector;

    public Spinner hotelRatingSpin;
    public Toggle InvitePartnerToggle;
    public Toggle InviteChildrenToggle;

    public Spinner YearToGoSpin;

    // Cruise
    public Spinner daysForCruiseSpin;
    public Text holidayCost;
    public Text durationText;
    public Text hotelRatingText;
    public Text warWarning;

    public GameObject durationSpinner;
    public GameObject hotelRatingSpinner;

    public List<string> randomDestinations;
    public HashSet<string> unique_items;

    void OnEnable()
    {
        holidaySelector.options.Clear();
        randomDestinations.Clear();

        #region destinationsetup

        // Ten draws with replacement; repeats collapse in the HashSet below.
        for (int i = 0; i < 10; i++)
        {
            int random = Random.Range(0, CountryHandler.instance.country.Count);
            randomDestinations.Add(CountryHandler.instance.country[random].countryName);
        }

        unique_items = new HashSet<string>(randomDestinations);
        foreach (string item in unique_items)
        {
            holidaySelector.options.Add(new Dropdown.OptionData() { text = item });
        }

        #endregion

        if (player.partner == null)
        {
            // Switching the toggle off before hiding it keeps Update from reading a hidden toggle
            // as on and charging for a partner who isn't there.
            InvitePartnerToggle.isOn = false;
            InvitePartnerToggle.gameObject.SetActive(false);
        }
        else if (player.partner != null)
        {
            InvitePartnerToggle.gameObject.SetActive(true);

        }

        if (player.children.Count == 0)
        {
            // Same reasoning as the partner toggle, for children.
            InviteChildrenToggle.isOn = false;
            InviteChildrenToggle.gameObject.SetActive(false);
        }
        else if (player.children.Count > 0)
        {
            InviteChildrenToggle.gameObject.SetActive(true);
        }

        holidaySelector.RefreshShownValue();
        // Reading the caption after the refresh gives RefreshTravelOptions the destination
        // actually shown.
        holidayDestination = holidaySelector.captionText.text;

        RefreshTravelOptions();
    }

    public void CruiseCheck()
    {
        if (classOfTravelSelector.captionText.text == "Cruise")
        {
            durationText.gameObject.SetActive(true);
            durationSpinner.gameObject.SetActive(true);
            hotelRatingText.gameObject.SetActive(false);
            hotelRatingSpinner.gameObject.SetActive(false);
        }
        else
        {
            durationText.gameObject.SetActive(false);
            durationSpinner.gameObject.SetActive(false);
            hotelRatingText.gameObject.SetActive(true);
            hotelRatingSpinner.gameObject.SetActive(true);
        }
    }

    private void RefreshTravelOptions()
    {
        // Clearing first stops a change of destination from piling up duplicate options.
        classOfTravelSelector.options.Clear();

        classOfTravelSelector.options.Add(new Dropdown.OptionData() { text = "Economy" });
        classOfTravelSelector.options.Add(new Dropdown.OptionData() { text = "Premium Economy" });
        classOfTravelSelector.options.Add(new Dropdown.OptionData() { text = "Business" });
        classOfTravelSelector.options.Add(new Dropdown.OptionData() { text = "First Class" });

        // Matches the destination by country name. If no country matches, only the four flight
        // classes are offered.
        for (int x = 0; x < CountryHandler.instance.country.Count; x++)
        {
            if (holidayDestination.Equals(CountryHandler.instance.country[x].countryName))
            {
                if (CountryHandler.instance.country[x].landLocked == false)
                {
                    classOfTravelSelector.options.Add(new Dropdown.OptionData() { text = "Cruise" });
                }
            }
        }

        classOfTravelSelector.RefreshShownValue();
    }

    void Update()
    {
        flightClass = classOfTravelSelector.captionText.text;
        hotelRating = hotelRatingSpin.Value;
        // For example, age 30 with the spinner at 2 gives 32.
        yearFor = player.age + YearToGoSpin.Value;
        holidayDestination = holidaySelector.captionText.text;

        if (InvitePartnerToggle.isOn)
        {
            partnerGoing = true;
        }
        else
        {
            partnerGoing = false;
        }

        if (InviteChildrenToggle.isOn)
        {
            childrenGoing = true;
        }
        else
        {
            childrenGoing = false;
        }

        GetCost();
        holidayCost.text = "Holiday Cost: " + cost.ToString("N0");

        warCheck();
    }

    private void GetCost()
    {
        int totalCost = 0;
        int travelCost = 0;

        if (classOfTravelSelector.captionText.text == "Economy")
        {
            travelCost = 250;
        }
        else if (classOfTravelSelector.captionText.text == "Premium Economy")
        {
            travelCost = 350;
        }
        else if (classOfTravelSelector.captionText.text == "Business")
        {
            travelCost = 600;
        }
        else if (classOfTravelSelector.captionText.text == "First Class")
        {
            travelCost = 1000;
        }
        else if (classOfTravelSelector.captionText.text == "Cruise")
        {
            // Each cruise day costs 188, so 7 days costs 1,316.
            travelCost = daysForCruiseSpin.Value * 188;
        }
        
        totalCost = totalCost + travelCost;

        if (partnerGoing == true)
        {
            // A partner pays the same travel cost as the player.
            totalCost = totalCost + travelCost;
        }

        if (childrenGoing == true)
        {
            // Each child adds one travel cost. For example, Business (600) with a partner and 2
            // children gives 600 + 600 + 1,200 = 2,400.
            totalCost = totalCost + (travelCost * player.children.Count);
        }

        // Just Hotel Cost; a cruise has no hotel, and its rating spinner is hidden

        int hotelRatingCost = classOfTravelSelector.captionText.text == "Cruise" ? 0 : hotelRatingSpin.Value * 87;
        // The hotel is charged once, whatever the number of travellers; for example, rating 4 adds
        // 348.
        totalCost = totalCost + hotelRatingCost;

        // Complete
        cost = totalCost;
    }

    public void getCountry()
    {
        holidayDestination = holidaySelector.captionText.text;
        // The rebuild is needed because whether Cruise is offered depends on the new destination.
        RefreshTravelOptions();

        warCheck();
    }

    public bool Validate()
    {
        var nonEmpty = holidaySelector.captionText.text.Trim().Length > 0;

        if (!nonEmpty)
        {
            holidaySelector.Select();
        }

        return nonEmpty;
    }

    /// <summary>
    /// Works like the emigration check: it stops at the first ongoing war that lists the
    /// destination, with the warning shown. With no wars, the warning is left untouched.
    /// </summary>
    void warCheck()
    {
        for (int x = 0; x < WarHandler.instance.wars.Count; x++)
        {
            for (int i = 0; i < WarHandler.instance.wars[x].belligerents.Count; i++)
            {
                if (WarHandler.instance.wars[x].status == War.Status.Ongoing)
                {
                    if (holidayDestination.Equals(WarHandler.instance.wars[x].belligerents[i].countryName))
                    {
                        warWarning.gameObject.SetActive(true);
                        return;
                    }
                    else
                    {
                        warWarning.gameObject.SetActive(false);
                        continue;
                    }
                }
                else
                {
                    warWarning.gameObject.SetActive(false);
                }
            }
        }
    }
}
