/*
 * Walks a life through school, college and university by ageing year by year and answering each
 * stage's dialog, with intelligence 70 fixing the grade at B. It also checks that an arrest at
 * eighteen ends a university place and that quitting school cannot be repeated.
 */
using Xunit;

public class SchoolTests : Life
{
    [Fact]
    public void SchoolGivesGradesThenCollegeThenADegreeAndTheGraduateCanGoBack()
    {
        Player.intelligence = 70;
        Age(16);
        // Sixteen years at intelligence 70 give seven qualifications at grade B.
        Assert.Contains("I graduated from Secondary School with 7 qualification(s) at grade B.", EventHandler.instance.eventLog);
        Assert.Contains("7 Secondary Diploma qualification(s) at B grade.", Print("EducationPage.qualifications.text"));
        Run("press Yes [Going Away To College]");
        Age(2);
        Assert.Equal("B", Player.ALevelGrade);
        Run("press Yes [Party Time]");
        Age(1);
        // Row 0 of the degree list is chosen, and the degree it names is read back from the
        // player.
        Run("DegreeSelectorHelper.degreeList.value = 0", "press Select [Degree Selector]");
        var degree = Player.degree;
        Assert.Contains("I am studying " + degree + ".", EventHandler.instance.eventLog);
        Age(2);
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I graduated from University with a ") && line.EndsWith(" in " + degree + "."));
        Assert.Contains("Graduate", Player._CVRank);
        Run("open EducationPage");
        Assert.Equal("You have a great amount of qualifications.", Print("EducationPage.qualRank.text"));

        Run("EducationHandler.GoBackToUniversity", "press Select [Degree Selector]");
        Assert.True(Player.inEducation);
        // Going back to university sets the leaving age three years on.
        Assert.Equal(Player.age + 3, Player.uniLeavingAge);
    }

    [Fact]
    public void AUniversityStudentArrestedAtEighteenIsKickedOffTheCourse()
    {
        Player.intelligence = 70;
        Age(16);
        Run("press Yes [Going Away To College]");
        Age(2);
        Run("press Yes [Party Time]");
        Assert.True(Player.university);

        PrisonHandler.instance.Arrested(Player, "assault");
        Assert.False(Player.university);
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I was kicked off of my "));
        // The university message must appear instead of the college one.
        Assert.DoesNotContain("I was kicked out of college.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void QuittingSchoolLeavesEducation()
    {
        Age(12);
        Run("open EducationPage", "EducationHandler.QuitSchool");
        Assert.Contains("I decided to quit school.", EventHandler.instance.eventLog);
        Assert.False(Player.inEducation);
        Assert.True(Player.dropout);
        // A dropout cannot quit again.
        Assert.Contains("(refused", Run("EducationHandler.QuitSchool"));
    }
}
