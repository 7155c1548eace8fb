/*
 * Lists the player's children in a list view and runs actions on the selected one: view details,
 * kick out, push into a job, or abandon. The list is rebuilt from player.children whenever the
 * page is enabled and after an abandonment. This keeps list position x matching children[x].
 * SelectChild copies the list's selected index into a field that every action uses to pick the
 * child. Each action first tests the list's own SelectedIndex for -1, meaning nothing is selected.
 * Results go to the player through EventHandler's alert popup and event-log calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class ChildrenPageManager : MonoBehaviour
{

    public You player;
    public ListView childrenList;
    public JobsHandler jobH;
    /// <summary>
    /// Index into player.children, written only by SelectChild. Actions check the list's
    /// SelectedIndex but read the child through this field, so SelectChild has to run on each
    /// selection for the two to agree.
    /// </summary>
    int selectedChildInt;

    public Dialog childDialog;
    public Dialog abandonConfirmation;

    void OnEnable()
    {
        // Rebuilding on every enable means the list shows changes made to player.children since
        // the page was last open.
        LoadChildren();
    }

    void LoadChildren()
    {
        // Clearing first stops repeated enables from appending duplicate entries.
        childrenList.Clear();

        for (int x = 0; x < player.children.Count; x++)
        {
            // Each entry reads like "Ann Lee (Age 7)". Entries are added in list order, so view
            // position x is children[x].
            childrenList.Add(player.children[x].firstName + " " + player.children[x].surname + " (Age " + player.children[x].age.ToString("N0") + ")");
        }
    }

    public void SelectChild()
    {
        // SelectedIndex is -1 when nothing is selected, and that value is stored as is.
        selectedChildInt = childrenList.SelectedIndex;
    }

    public void ViewChild()
    {
        if (childrenList.SelectedIndex != -1)
        {
            // The child comes from the stored index, not from SelectedIndex directly.
            Person tempPerson = player.children[selectedChildInt];

            string title = tempPerson.fullName + " (Age " + tempPerson.age.ToString("N0") + ")";
            // Builds rich text with <b> section headers. "Living with parents" shows the negation
            // of movedOutOfParents, and the "Painting" line shows the artistic stat. currentJob,
            // countryOfBirth and CountryLivingIn are dereferenced here, so they must be set for
            // every child.
            string message = "<b>Personal</b>\n" +
                             "Sex: " + tempPerson.gender + "\n" +
                             "Adopted: " + tempPerson.adopted + "\n" +
                             "Living with parents: " + !tempPerson.movedOutOfParents + "\n" +
                             "\n" +
                             "Alive: " + tempPerson.alive + "\n" +
                             "\n" +
                             "<b>Geographical</b>\n" +
                             "Country of Birth: " + tempPerson.countryOfBirth.countryName + "\n" +
                             "Country Living In: " + tempPerson.CountryLivingIn.countryName + "\n" +
                             "\n" +
                             "<b>Education</b>\n" +
                             "School: " + tempPerson.secondarySchool + "\n" +
                             "Higher Education: " + tempPerson.college + "\n" +
                             "University: " + tempPerson.university + "\n" +
                             "\n" +
                             "<b>Work</b>\n" +
                             "Job Title: " + tempPerson.currentJob.jobTitle + " | Salary: " + tempPerson.currentJob.annualSalary.ToString("N0") + "\n" +
                             "\n" +
                             "<b>Stats</b>\n" +
                             "Appearance: " + tempPerson.appearance.ToString("N0") + "\n" +
                             "Fitness: " + tempPerson.fitness.ToString("N0") + "\n" +
                             "Intelligence: " + tempPerson.intelligence.ToString("N0") + "\n" +
                             "Musical: " + tempPerson.musical.ToString("N0") + "\n" +
                             "Painting: " + tempPerson.artistic.ToString("N0") + "\n" +
                             "Social: " + tempPerson.social.ToString("N0") + "\n";

            // Shows a copy of the dialog template with a single Close action and a black backdrop
            // colour at 0.8 alpha.
            childDialog.Template().Show(
                title,
                message,
                new DialogActions() { { "Close", Dialog.Close } },
                "Close",
                null,
                null,
                true,
                null,
                new Color(0, 0, 0, 0.8f)
            );
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }

    }

    public void KickOutChild()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person tempChild = player.children[selectedChildInt];

            // The checks run in order and stop at the first failure. For example, a 10-year-old
            // who has already moved out gets the age message, not the "does not live with you"
            // one.
            if (tempChild.age < 12)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " is too young to kick out.");
            }
            else if (tempChild.movedOutOfParents == true)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " does not live with you.");
            }
            else if (tempChild.movedOutOfParents == false && tempChild.CountryLivingIn.countryName != player.CountryLivingIn.countryName)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " lives in a different country, you can't kick them out.");
            }
            else
            {
                // This flag is the only state change. The child stays in player.children and so
                // stays in the list.
                tempChild.movedOutOfParents = true;
                EventHandler.instance.GeneralAlert("Harsh", "You kicked " + tempChild.firstName + " out of the house.");
                EventHandler.instance.GenericEvent("\n" + "I kicked " + tempChild.firstName + " out of the house.", false);
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }

    }

    public void PressureChildJob()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person tempChild = player.children[selectedChildInt];

            // Age 16 is checked before employment status, so a 15-year-old always gets the age
            // message.
            if (tempChild.age < 16)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " is too young to get a job.");
            }
            else if (tempChild.unemployed == false)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " has a job.");
            }
            else if (tempChild.movedOutOfParents == true)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " does not live with you, and will not listen to you.");
            }
            else if (tempChild.movedOutOfParents == false && tempChild.CountryLivingIn.countryName != player.CountryLivingIn.countryName)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " lives in a different country, and will not listen to you.");
            }
            else if (Random.Range(0, 2) == 0)
            {
                EventHandler.instance.GeneralAlert("Still Unemployed", tempChild.firstName + " does not want to get a job.");
            }
            else
            {
                // Picks any index from 0 to jobs.Count - 1; the company is drawn the same way from
                // companies.
                int randomJob = Random.Range(0, jobH.jobs.Count);
                tempChild.currentJob = jobH.jobs[randomJob];
                tempChild.currentJob.company = jobH.companies[Random.Range(0, jobH.companies.Count)];
                // Clearing the unemployed flag makes a second press hit the "has a job" branch.
                tempChild.unemployed = false;
                EventHandler.instance.GeneralAlert("Employed", tempChild.firstName + " got a new job as a " + tempChild.currentJob.jobTitle + " at " + tempChild.currentJob.company.name + ".");
                EventHandler.instance.GenericEvent("\n" + tempChild.firstName + " got a new job as a " + tempChild.currentJob.jobTitle + " at " + tempChild.currentJob.company.name + ".", false);
            }

        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }

    public void AbandonChildDialog()
    {
        if (childrenList.SelectedIndex != -1)
        {
            Person tempChild = player.children[selectedChildInt];

            // Only age is checked here; a child who has moved out or lives abroad can still be
            // abandoned.
            if (tempChild.age < 12)
            {
                EventHandler.instance.GeneralAlert("Try Again", tempChild.firstName + " is too young to abandon.");
            }
            else
            {
                // The Yes action captures the Person object rather than an index, so the child
                // removed is the one named in the prompt.
                abandonConfirmation.Template().Show(
                    "Will You?",
                    "Are you sure you want to abandon " + tempChild.firstName + "?",
                    new DialogActions() { { "Yes", () => AbandonChild(tempChild) },
                                          { "No", Dialog.Close } },
                    "Close",
                    null,
                    null,
                    true,
                    null,
                    new Color(0, 0, 0, 0.8f)
                );
            }
        }
        else
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a child...");
        }
    }

    /// <summary>
    /// Removes the child by reference, then rebuilds the list so view positions line up with
    /// player.children again. Returns true as the dialog action's result, the same bool type that
    /// Dialog.Close supplies for the No action.
    /// </summary>
    bool AbandonChild(Person tempChild)
    {
        player.children.Remove(tempChild);

        LoadChildren();

        EventHandler.instance.GeneralAlert("Harsh", "You abandoned " + tempChild.firstName + ".");
        EventHandler.instance.GenericEvent("\n" + "I abandoned " + tempChild.firstName + ".", false);

        return true;
    }
}
