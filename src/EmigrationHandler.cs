/*
 * Moves the player to another country, taking partner and children into account. The migration
 * dialog's chosen destination is looked up by name in CountryHandler. Fugitives may then be
 * arrested at the border, and others go to FullEmigration. FullEmigration moves players who meet
 * any of its wealth, job or university tests. Everyone else is offered illegal immigration, with
 * four equally likely outcomes. A North Korean resident who may not leave is offered defection to
 * South Korea instead. Every successful move ends by rebuilding company and job names and
 * available houses.
 */
using UnityEngine;
using UIWidgets;

public class EmigrationHandler : MonoBehaviour
{
    public You player;
    public Dialog emigrationDialog;
    public Dialog immigrationDialog;
    public Dialog defectDialog;

    public JobsHandler jobH;
    public RomanceHandler romanceH;
    public HouseHandler houses;

    public string immigrationCountry;

    public void LoadEmigrationDialog()
    {
        // Exception for North Korea if they aren't allowed to leave.
        if (player.CountryLivingIn.countryName == "North Korea" && player.CountryLivingIn.allowCitizenLeave == false)
        {
            // The early return below means the normal migration dialog is never shown in this
            // case.
            defectDialog.Template().Show("Defector", "You unable to leave the country. \n\n Will you try to defect to South Korea?",
            new DialogActions().Add("Defect", defection)
            .Add("Cancel", Dialog.Close), "Defect", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
            return;
        }

        Dialog emiD = emigrationDialog.Template();

        emiD.Show("Migrate", null,
        new DialogActions().Add("Emigrate", () => { return ValidateEmigrateDestination(emiD.GetComponent<EmigrationDialog>(), emiD.GetComponent<EmigrationDialog>().emigrateDestination); })
        .Add("Cancel", Dialog.Close),
        "Emigrate", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
    }

    bool ValidateEmigrateDestination(EmigrationDialog emigrateD, string country)
    {
        if (!emigrateD.Validate())
        {
            return false;
        }

        emigrate(country);

        return true;
    }

    public bool emigrate(string place)
    {
        CountryHandler.Country countryImmigratingTo = new CountryHandler.Country();

        // The scan runs through the whole list, so the last country with a matching name is used.
        // With no match, the newly constructed Country goes forward.
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (CountryHandler.instance.country[i].countryName == place)
            {
                countryImmigratingTo = CountryHandler.instance.country[i];
            }
        }

        bool failedImmigration = false;

        // Range(0, 10) gives 0 to 9, and 0 to 3 fail, so a fugitive is caught 4 times in 10.
        if (You.instance.fugitive && Random.Range(0, 10) <= 3)
        {
            failedImmigration = true;
        }

        if (failedImmigration)
        {
            EventHandler.instance.GenericEvent("\nI attempted to emigrate to " + countryImmigratingTo.countryName + ".", false);
            EventHandler.instance.GenericEvent("\nThe border guard recognised me, and called the police.", false);
            EventHandler.instance.GeneralAlert("Fugitive", "The border guard recognised you, and called the police.");
            PrisonHandler.instance.Arrested(You.instance, "fugitive", null);
        }
        else
        {
            FullEmigration(countryImmigratingTo);
        }

        return true;
    }

    public void FullEmigration(CountryHandler.Country country)
    {
        // Any one test is enough. For example, with an average income of 30,000, a net worth of
        // 360,000 qualifies even with no degree and no job.
        if (player.university || player.jobHistory.Count >= 5 || player.currentJob.annualSalary >= country.avgCountryIncome || player.netWorth >= country.avgCountryIncome * 12)
        {
            // Retired players are excluded, so QuitJob runs only for someone currently employed.
            if (player.unemployed == false && player.retired == false)
            {
                jobH.QuitJob();
            }

            EventHandler.instance.GenericEvent("\nI emigrated to " + country.countryName + ".", false);

            player.immigrant = false;
            player.fugitive = false;
            // The old country is saved before CountryLivingIn is overwritten.
            player.previousCountry = player.CountryLivingIn;
            player.CountryLivingIn = country;

            if (player.partner != null)
            {
                // Range(0, 100) gives 0 to 99, so stability 50 lets the partner come for 51 of the
                // 100 values.
                if (Random.Range(0, 100) <= player.relationshipStability)
                {
                    EventHandler.instance.GenericEvent("\nMy partner " + player.partner.firstName + " came with me.", false);
                    player.partner.CountryLivingIn = country;
                    player.partner.SetUnemployed(player.partner);
                }
                else
                {
                    EventHandler.instance.GenericEvent("\nMy partner " + player.partner.firstName + " didn't come with me.", false);
                    romanceH.youLeave();
                }
            }

            if (player.children.Count > 0)
            {
                string childEmigration = "Your children:\n";
                // Children under 18 always come, and adults who have moved out stay. Adults still
                // at home come if they have no job title and stay if they have one.
                foreach (Person child in player.children)
                {
                    if (child.age < 18)
                    {
                        childEmigration += child.firstName + " is coming with you\n";
                        child.CountryLivingIn = country;
                    }
                    else if (child.movedOutOfParents)
                    {
                        childEmigration += child.firstName + " is <b>not</b> coming with you\n";
                    }
                    else if (child.age >= 18 && child.currentJob.jobTitle == null && !child.movedOutOfParents)
                    {
                        childEmigration += child.firstName + " is coming with you\n";
                        child.CountryLivingIn = country;
                    }
                    else if (child.age >= 18 && child.currentJob.jobTitle != null)
                    {
                        childEmigration += child.firstName + " is <b>not</b> coming with you\n";
                    }
                    else
                    {
                        childEmigration += child.firstName + " is coming with you\n";
                        child.CountryLivingIn = country;
                    }
                }
                EventHandler.instance.GeneralAlert("Emigration", childEmigration);
            }

            // CountryLivingIn already holds the new country here, so its social media rule is the
            // one applied.
            if(player.CountryLivingIn.allowSocialMedia == false && player.onSocialMedia == true)
            {
                EventHandler.instance.GenericEvent("\nMy social media account was deactivated.", false);
                player.onSocialMedia = false;
            }

            // These run after the country change, so they are called with CountryLivingIn already
            // set to the destination.
            jobH.ConstructCompanyNames();
            jobH.ConstructJobNames();
            houses.HousesAvailable();
        }
        else
        {
            immigrationDialog.Template().Show("Sneaky", "You can't emigrate to " + country.countryName + ". You have the chance to immigrate illegally. \n\n Will you try?",
            new DialogActions().Add("Yes", () => { return ImmigrateYes(country); })
            .Add("No", () => { return ImmigrateNo(country); }), "No", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
        }
    }

    bool ImmigrateYes(CountryHandler.Country country)
    {
        // Four outcomes, each with a 1 in 4 chance: success, deportation with no change of
        // country, arrest with the target recorded in immigrationCountry, or death.
        int roll = Random.Range(0, 4);

        if (roll == 0)
        {
            EventHandler.instance.GenericEvent("\nI immigrated to " + country.countryName + ".", false);
            Emigrate(country, true);
            MenuHandler.instance.OpenEventsPage();
        }
        else if (roll == 1)
        {
            EventHandler.instance.GenericEvent("\nI was caught trying to immigrate to " + country.countryName + " and I was deported.", false);
            MenuHandler.instance.OpenEventsPage();
        }
        else if (roll == 2)
        {
            immigrationCountry = country.countryName;
            PrisonHandler.instance.Arrested(player, "immigration", string.Empty);
        }
        else if (roll == 3)
        {
            // The country is set first, so the death is recorded in the destination.
            player.CountryLivingIn = country;
            player.death(player, "trying to cross the border");
        }

        return true;
    }

    bool ImmigrateNo(CountryHandler.Country country)
    {
        EventHandler.instance.GenericEvent("\nI didn't immigrate to " + country.countryName + ".", false);
        return true;
    }

    /// <summary>
    /// Shared move for illegal immigration and defection. Unlike FullEmigration, it skips the
    /// retired check, and an illegal move sets immigrant but leaves fugitive as it was. The partner
    /// comes on a flat 50/50 roll instead of the stability roll.
    /// </summary>
    void Emigrate(CountryHandler.Country country, bool immigrated)
    {
        if (!player.unemployed)
        {
            jobH.QuitJob();
        }

        // Only a legal move posts the emigrated message here; the callers post their own messages
        // for illegal moves.
        if (!immigrated)
        {
            EventHandler.instance.GenericEvent("\nI emigrated to " + country.countryName + ".", false);
            player.immigrant = false;
            player.fugitive = false;
        }

        if (immigrated)
        {
            player.immigrant = true;
        }

        player.previousCountry = player.CountryLivingIn;
        player.CountryLivingIn = country;

        if (player.partner != null)
        {
            if (Random.Range(0, 2) == 0)
            {
                EventHandler.instance.GenericEvent("\nMy partner " + player.partner.firstName + " came with me.", false);
                player.partner.CountryLivingIn = country;
                player.partner.SetUnemployed(player.partner);
            }
            else
            {
                EventHandler.instance.GenericEvent("\nMy partner " + player.partner.firstName + " didn't come with me.", false);
                romanceH.youLeave();
            }
        }

        if (player.children.Count > 0)
        {
            string childEmigration = "Your children:\n";
            foreach (Person child in player.children)
            {
                if (child.age < 18)
                {
                    childEmigration += child.firstName + " is coming with you\n";
                    child.CountryLivingIn = country;
                }
                else if (child.movedOutOfParents)
                {
                    childEmigration += child.firstName + " is <b>not</b> coming with you\n";
                }
                else if (child.age >= 18 && child.currentJob.jobTitle == null && !child.movedOutOfParents)
                {
                    childEmigration += child.firstName + " is coming with you\n";
                    child.CountryLivingIn = country;
                }
                else if (child.age >= 18 && child.currentJob.jobTitle != null)
                {
                    childEmigration += child.firstName + " is <b>not</b> coming with you\n";
                }
                else
                {
                    childEmigration += child.firstName + " is coming with you\n";
                    child.CountryLivingIn = country;
                }
            }
            EventHandler.instance.GeneralAlert("Emigration", childEmigration);
        }

        if (player.CountryLivingIn.allowSocialMedia == false && player.onSocialMedia == true)
        {
            EventHandler.instance.GenericEvent("\nMy social media account was deactivated.", false);
            player.onSocialMedia = false;
        }

        jobH.ConstructCompanyNames();
        jobH.ConstructJobNames();
        houses.HousesAvailable();
    }

    bool defection()
    {
        // The roll is 0 to 99. Values 61 to 99 (39 in 100) mean death, 21 to 60 (40 in 100) mean
        // arrest, and 0 to 20 (21 in 100) mean a successful defection.
        int roll = Random.Range(0, 100);
        CountryHandler.Country countryImmigratingTo = new CountryHandler.Country();

        // The country is found by its exact name; if none matches, the new Country built above is
        // used.
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (CountryHandler.instance.country[i].countryName == "South Korea")
            {
                countryImmigratingTo = CountryHandler.instance.country[i];
            }
        }

        if (roll <= 100 && roll > 60)
        {
            player.CountryLivingIn = countryImmigratingTo;
            player.death(player, "trying to defect");
        }
        else if (roll <= 60 && roll > 20)
        {
            immigrationCountry = "South Korea";
            PrisonHandler.instance.Arrested(player, "defecting", string.Empty);
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI defected to " + countryImmigratingTo.countryName + ".", false);
            Emigrate(countryImmigratingTo, true);
            MenuHandler.instance.OpenEventsPage();
        }

        return true;
    }
}
