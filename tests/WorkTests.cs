/*
 * Tests for employment: getting and being refused a job, the yearly salary after tax, raises,
 * promotion, quitting, retiring, the job history page and loading company names. The constructor
 * gives every test a 20-year-old player, builds the job names and opens the job page. Row turns a
 * predicate into the index of the first matching job, which the job list's Select command takes.
 */
using System.Linq;
using Xunit;

public class WorkTests : Life
{
    public WorkTests()
    {
        Player.age = 20;
        Run("JobsHandler.ConstructJobNames", "open JobPageHandler");
    }

    int Row(System.Func<JobsHandler.Job, bool> which)
    {
        // FindIndex gives -1 when no job matches, and that value goes straight into the Select
        // command.
        return JobsHandler.instance.jobs.FindIndex(job => which(job));
    }

    [Fact]
    public void AJobTheCVQualifiesForIsGivenAndPaidAndAnotherIsRefused()
    {
        // Applying for a job with no requirements is retried up to 20 times while the player stays
        // unemployed; the assertion after the loop needs at least one success.
        for (int tries = 0; Player.unemployed && tries < 20; tries++)
            Run("JobPageHandler.jobList.Select " + Row(j => j.requirements == JobsHandler.Job.jobRequirements.None), "JobsHandler.ApplyForJob");
        Assert.False(Player.unemployed);
        Assert.Contains("I started my new job as a " + Player.currentJob.jobTitle + " at " + Player.currentJob.company.name + ".", EventHandler.instance.eventLog);

        // Picks a job whose requirement name does not appear in the player's CV rank string, so
        // the application is expected to be refused.
        var refused = Run("JobPageHandler.jobList.Select " + Row(j => !Player._CVRank.Contains(j.requirements.ToString())), "JobsHandler.ApplyForJob");
        Assert.Contains("[Bad News] You didn't get an interview.", refused);

        long balance = Player.bankBalance;
        int salary = Player.currentJob.annualSalary;
        Age(1);
        // Integer arithmetic: a 30000 salary at a 40 percent tax rate nets 30000 - 12000 = 18000,
        // and the balance may rise by up to 150000 more than that.
        long net = salary - salary * Player.taxRate / 100;
        Assert.InRange(Player.bankBalance - balance, net, net + 150000);
    }

    [Fact]
    public void ARaiseAPromotionQuittingAndRetiringDoWhatTheirDialogsSay()
    {
        GiveJob("Junior Software Team Manager", 30000);
        // Starting at rank 2 means an accepted promotion must leave the job at rank 3.
        Player.currentJob.internalRank = 2;
        Run("open CurrentJobHandler");
        var raise = Run("JobsHandler.AskForRaise");
        Assert.Matches("Your raise request was (approved|dismissed) by your manager", raise);
        // The salary rises above 30000 exactly when the reply says approved; a second request
        // straight after must be refused.
        Assert.Equal(raise.Contains("approved"), Player.currentJob.annualSalary > 30000);
        Assert.Contains("(refused", Run("JobsHandler.AskForRaise"));

        var offer = Run("JobsHandler.jobPromotionPlayer");
        Run("press Accept");
        Assert.Equal(3, Player.currentJob.internalRank);
        Assert.Contains("Your new job role will be <b>" + Player.currentJob.jobTitle + "</b>.", offer);
        Assert.Contains("I have been promoted to " + Player.currentJob.jobTitle, string.Join("|", EventHandler.instance.eventLog));

        Run("JobsHandler.QuitJobButton", "press Yes [Quit Job]");
        Assert.True(Player.unemployed);

        GiveJob("Senior Worker", 20000);
        Player.age = 66;
        Run("close CurrentJobHandler", "open CurrentJobHandler", "JobsHandler.retireButtonFunction");
        Assert.True(Player.retired);
        Assert.Contains("I decided to retire.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void TheJobHistoryListsPastJobsNewestFirst()
    {
        GiveJob("Junior Worker", 15000);
        GiveJob("Senior Worker", 20000);
        Run("open JobHistoryPage", "JobHistoryPage.jobHistory.Select 0");
        // Two jobs were given, so the history holds two entries, with the later Senior Worker job
        // at index 0.
        Assert.Equal(2, JobsHandler.instance.jobHistory.DataSource.Count);
        Assert.StartsWith("<b>Senior Worker</b>", JobsHandler.instance.jobHistory.DataSource[0]);
        Assert.Contains("[Senior Worker] <b>Company: </b>", Run("JobHistoryPage.ViewJobHistoryDetails"));
    }

    [Fact]
    public void CompanyNamesComeFromEveryLineOfANameListSavedWithWindowsLineEnds()
    {
        // The asset uses Windows line ends and a trailing newline; every company name must begin
        // with Acme or Globex, a space and a capital letter, so a leftover carriage return or an
        // empty line fails the match.
        JobsHandler.instance.companyNamesOne = new UnityEngine.TextAsset("Acme\r\nGlobex\r\n");
        Run("JobsHandler.LoadCompanyNamesOne", "JobsHandler.ConstructCompanyNames");
        Assert.All(JobsHandler.instance.companies, company => Assert.Matches("^(Acme|Globex) [A-Z]", company.name));
    }
}
