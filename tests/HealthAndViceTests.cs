/*
 * Checks illnesses, cosmetic surgery, suicide and vices through typed commands, each on a fresh
 * 30-year-old life with 10,000 in the bank. Most assertions measure the balance against that
 * opening 10,000 and look for exact sentences in the event log, so a change to wording or price
 * fails here.
 */
using Xunit;

public class HealthAndViceTests : Life
{
    public HealthAndViceTests()
    {
        Player.age = 30;
        Player.bankBalance = 10000;
    }

    [Fact]
    public void AnIllnessRunsItsCourseOrIsCuredAtTheClinicForItsPrice()
    {
        var std = IllnessHandler.instance.STDs.Find(illness => illness.curable);
        Player.illnesses.Add(std);
        Run("IllnessHandler.VisitClinic", "press STD Check");
        Assert.Empty(Player.illnesses);
        Assert.Equal(10000 - std.priceToCure, Player.bankBalance);
        Assert.Contains("I had to pay " + std.priceToCure.ToString("N0") + " to cure my " + std.name + ".", EventHandler.instance.eventLog);

        IllnessHandler.instance.GiveVirus(Player);
        var virus = Player.illnesses[0];
        // Ageing by the gap to endAge brings the player to the year the virus should end, e.g.
        // endAge 33 at age 30 runs AgeHandler.Age three times.
        Age(virus.endAge - Player.age);
        Assert.DoesNotContain(virus, Player.illnesses);
        Assert.Contains("I no longer have " + virus.name + ".", EventHandler.instance.eventLog);
    }

    [Fact]
    public void ACosmeticProcedureIsPaidForAndRaisesAppearance()
    {
        Player.appearance = 50;
        Run("open StatsPageHandler", "CosmeticHandler.OpenCosmeticDashboard");
        while (!Run("CosmeticSurgeryDashboard.CosmeticProcedure Face Lift").Contains("The procedure went well.")) Player.appearance = 50;
        // Each failed try resets appearance to 50, so 57 to 64 means a gain of 7 to 14, and the
        // balance must show a single 2,150 charge.
        Assert.InRange(Player.appearance, 57, 64);
        Assert.Equal(10000 - 2150, Player.bankBalance);
    }

    [Fact]
    public void ASuicideAttemptEndsTheLifeOrIsSurvived()
    {
        Run("open MiscActionsTab", "SuicideHandler.SuicideConfirmation", "press Yes [Suicide]");
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I attempted to commit suicide via "));
        // Whichever way the attempt goes, a cause of death is set exactly when the player is no
        // longer alive.
        Assert.Equal(!Player.alive, Player.causeOfDeath != "");
    }

    [Fact]
    public void ADrinkASmokeAndADrugEachLogTheirEffect()
    {
        Run("VicesHandler.DrinkOp", "press Yes [Drink Up]", "VicesHandler.SmokeOp", "press Smoke", "VicesHandler.DrugOp", "press Yes [Drugs]");
        Assert.Equal((1, 1, 1), (Player.timesDrunk, Player.timesSmoked, Player.timesDrugged));
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I started drinking "));
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I started smoking "));
        Assert.Contains("I took " + Player.drugsTaken[0].name + ".", EventHandler.instance.eventLog);
        // The three vices together cost 13 plus the drug's street price.
        Assert.Equal(10000 - 3 - 10 - Player.drugsTaken[0].streetPrice, Player.bankBalance);
        Assert.Equal(Player.age, Player.drugsTaken[0].ageTaken);
    }

    [Fact]
    public void ACigarFromANameListSavedWithWindowsLineEndsIsOfferedWithAFlavour()
    {
        // The name list ends in a carriage return and line feed, yet the offer must still match
        // lower-case letters followed by "cigar.".
        VicesHandler.instance.smokingNames = new UnityEngine.TextAsset("cigar\r\n");
        var offer = Run("VicesHandler.SmokeOp");
        Assert.Matches("You have been offered to smoke an? [a-z]+ cigar\\.", offer);
    }
}
