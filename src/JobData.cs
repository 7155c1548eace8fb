/*
 * Serializable job record: title, employing company, salary, requirements, role, time in role and
 * internal rank.
 */
using UnityEngine;

[System.Serializable]
public class JobData
{
    //Job
    public string jobTitle;
    public CompanyData company;
    public int annualSalary;
    public JobsHandler.Job.jobRequirements requirements;
    public JobsHandler.Job.Role role;
    public int timeInRole;
    public int internalRank;
}
