/*
 * Lists the player's past jobs as title and company, and shows one job's details in an alert. The
 * list is rebuilt on every enable and by UpdateJobHistory, both from a reversed array of the
 * stored history. ViewJobHistoryDetails reverses it the same way, so a list index points at the
 * same job.
 */
using System;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class JobHistoryPage : MonoBehaviour
{
    public ListView jobHistory;
    public Button viewJobHistory;

    /// <summary>
    /// Awake runs before OnEnable, so the list's Start has run before the first rows are added.
    /// </summary>
    private void Awake()
    {
        jobHistory.Start();
    }


    private void OnEnable()
    {
        if (You.instance.jobHistory.Count > 0)
        {
            viewJobHistory.interactable = true;
        }
        else
        {
            viewJobHistory.interactable = false;
        }

        // Clearing first keeps rows from piling up when the page is shown again.
        if (jobHistory.DataSource.Count > 0)
        {
            jobHistory.DataSource.Clear();
        }

        var jobs = You.instance.jobHistory.ToArray();
        Array.Reverse(jobs);

        for (var i = 0; i < jobs.Length; i++)
        {
            jobHistory.DataSource.Add("<b>" + jobs[i].jobTitle + "</b>\n<i>" + jobs[i].company.name + "</i>");
        }
    }

    public void UpdateJobHistory()
    {
        if (jobHistory.DataSource.Count > 0)
        {
            jobHistory.DataSource.Clear();
        }

        var jobs = You.instance.jobHistory.ToArray();
        Array.Reverse(jobs);

        for (var i = 0; i < jobs.Length; i++)
        {
            jobHistory.DataSource.Add("<b>" + jobs[i].jobTitle + "</b>\n<i>" + jobs[i].company.name + "</i>");
        }
    }

    public void ViewJobHistoryDetails()
    {
        if (jobHistory.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a job...");
        }
        else if (jobHistory.SelectedIndex != -1)
        {
            // With stored jobs A, B, C the list reads C, B, A, so index 0 selects C.
            var jobs = You.instance.jobHistory.ToArray();
            Array.Reverse(jobs);
            var job = jobs[jobHistory.SelectedIndex];

            // Underscores in the role's name become spaces.
            EventHandler.instance.GeneralAlert(job.jobTitle, "<b>Company: </b>" + job.company.name +
                                                                "\n\n<b>Salary: </b>" + job.annualSalary.ToString("N0") +
                                                                "\n\n<b>Time In Role: </b>" + job.timeInRole.ToString("N0") +
                                                                " years\n<b>Role Type: </b>" + job.role.ToString().Replace("_", " "));
        }
    }
}
