/*
 * When the job page is enabled, it fills the list of available jobs with salaries in thousands, or
 * leaves the list empty for prisoners. The apply and view buttons work from age 16 outside prison,
 * and the page shows the player's current salary.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class JobPageHandler : MonoBehaviour
{
    public JobsHandler jobs;
    public ListView jobList;
    public You player;

    public Button applyJobs;
    public Button viewCompanyB;
    public Button viewJobReq;

    public Text currentSalary;

    private void OnEnable()
    {
        if (!player.prisoner)
        {
            LoadJobs();
        }
        else
        {
            jobList.Clear();
        }
        ButtonChecks();
        UpdateJobPageSalary();
    }

    private void ButtonChecks()
    {
        if (player.age >= 16 && !player.prisoner)
        {
            applyJobs.interactable = true;
            viewCompanyB.interactable = true;
            viewJobReq.interactable = true;
        }
        else
        {
            applyJobs.interactable = false;
            viewCompanyB.interactable = false;
            viewJobReq.interactable = false;
        }
    }

    private void LoadJobs()
    {
        jobList.Clear();
        for (var i = 0; i < jobs.jobs.Count; i++)
        {
            // A job paying 45000 is listed as its title followed by "(45k)".
            var salaryInThousands = jobs.jobs[i].annualSalary / 1000;
            jobList.Add(jobs.jobs[i].jobTitle + " (" + salaryInThousands.ToString() + "k)");
        }
    }

    public void UpdateJobPageSalary()
    {
        // Uses the same divide-by-1000 form as the job list, so a salary of 45000 reads 45k.
        var salary = player.currentJob.annualSalary / 1000;
        currentSalary.text = "Your current salary is " + salary.ToString() + "k";
    }
}
