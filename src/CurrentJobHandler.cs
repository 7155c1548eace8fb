/*
 * Fills the current-job page from the You singleton each time it is enabled. A prisoner or
 * unemployed player gets a message in place of the job details; otherwise the details are filled
 * in and the buttons set. A retirement check then runs last and overrides the text and panel.
 * ButtonCheck decides which buttons are interactable from the raise flag on the JobsHandler
 * singleton and from the player's age, employment status and job rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentJobHandler : MonoBehaviour
{
    public Text companyName;
    public Text jobTitle;
    public Text annualSalary;
    public Text timeInRole;
    public Text industry;
    public Text requirements;

    public GameObject noJobPanel;
    public Text noJobText;

    public Button askForRaiseButton;
    public Button quitJobButton;
    public Button ViewCompanyButton;
    public Button CEODashboardButton;
    public Button retirementButton;

    void OnEnable()
    {
        // Prison is checked before unemployment, so a player who is both sees the prison message.
        if (You.instance.prisoner == true)
        {
            HidePanel();
            noJobText.text = "You are in prison!";
        }
        else if (You.instance.unemployed == true)
        {
            HidePanel();
            noJobText.text = "You have no job!";
        }
        else
        {
            ShowPanel();
            CurrentJobDetails();
            ButtonCheck();
        }

        // Runs after the branch above, so being retired overrides the message and hides the
        // details even when the employed branch already filled them.
        if (You.instance.retired == true)
        {
            noJobText.text = "You have retired";
            HidePanel();
            // ButtonCheck reads currentJob.internalRank, so currentJob must be non-null here.
            ButtonCheck();
        }
    }

    private void CurrentJobDetails()
    {
        companyName.text = "<b>Company Name</b> \n" + You.instance.currentJob.company.name;
        jobTitle.text = "<b>Job Title</b> \n" + You.instance.currentJob.jobTitle;
        annualSalary.text = "<b>Salary</b> \n" + You.instance.currentJob.annualSalary.ToString("N0");
        timeInRole.text = "<b>Time In Role</b> \n" + You.instance.currentJob.timeInRole.ToString("N0") + " years";
        // The role's enum name has underscores shown as spaces.
        industry.text = "<b>Job Role</b> \n" + You.instance.currentJob.role.ToString().Replace("_", " ");
        requirements.text = "<b>Role Requirements</b> \n" + You.instance.currentJob.requirements.ToString();
    }

    public void ButtonCheck()
    {
        // This only ever enables the raise button. When a raise was already asked, the button
        // keeps its previous state unless a branch below disables it.
        if (!JobsHandler.instance.askedForRaiseThisYear)
        {
            askForRaiseButton.interactable = true;
        }

        // Enabled unconditionally here; the unemployed and retired branches below turn these back
        // off.
        quitJobButton.interactable = true;

        ViewCompanyButton.interactable = true;

        // Only one branch runs. For example, a retired player who is also flagged unemployed takes
        // the unemployed branch, and the retirement button is left untouched.
        if (You.instance.age >= 65 && You.instance.unemployed == false && You.instance.retired == false)
        {
            retirementButton.interactable = true;
        }
        else if (You.instance.unemployed)
        {
            askForRaiseButton.interactable = false;
            quitJobButton.interactable = false;
            ViewCompanyButton.interactable = false;
        }
        else if (You.instance.retired)
        {
            askForRaiseButton.interactable = false;
            quitJobButton.interactable = false;
            ViewCompanyButton.interactable = false;
            retirementButton.interactable = false;
        }

        // Rank 7 is the only rank that unlocks the CEO dashboard.
        if (You.instance.currentJob.internalRank == 7)
        {
            CEODashboardButton.interactable = true;
        }
        else
        {
            CEODashboardButton.interactable = false;
        }
    }

    public void HidePanel()
    {
        noJobText.gameObject.SetActive(true);
        companyName.gameObject.SetActive(false);
        jobTitle.gameObject.SetActive(false);
        annualSalary.gameObject.SetActive(false);
        timeInRole.gameObject.SetActive(false);
        industry.gameObject.SetActive(false);
        requirements.gameObject.SetActive(false);
        // ButtonCheck can re-enable this afterwards, as the retired path calls it after HidePanel.
        CEODashboardButton.interactable = false;
    }

    public void ShowPanel()
    {
        noJobText.gameObject.SetActive(false);
        companyName.gameObject.SetActive(true);
        jobTitle.gameObject.SetActive(true);
        annualSalary.gameObject.SetActive(true);
        timeInRole.gameObject.SetActive(true);
        industry.gameObject.SetActive(true);
        requirements.gameObject.SetActive(true);
    }
}
