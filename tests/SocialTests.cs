/*
 * Tests social actions for a 20-year-old: leisure, clubbing, walks, drives and night-out chances.
 * PressUntilShown reaches random events by running a command until a dialog with the given title
 * appears, and fails the test if none appears.
 */
using UIWidgets;
using Xunit;

public class SocialTests : Life
{
    public SocialTests()
    {
        Player.age = 20;
    }

    string PressUntilShown(string command, string title)
    {
        // The 200-try cap turns an event that never comes into a failure instead of an endless
        // loop.
        for (int i = 0; i < 200; i++)
        {
            var output = Run(command);
            if (output.Contains("[" + title + "]")) return output;
        }
        throw new Xunit.Sdk.XunitException(title + " never shown");
    }

    [Fact]
    public void ALeisureActivityRaisesItsStatOnlyWhileItIsOn()
    {
        Run("open LeisureDashboard", "LeisureDashboard.gym");
        Assert.Contains("I started going to the gym.", EventHandler.instance.eventLog);
        Player.fitness = 50;
        Age(1);
        // A year at the gym from 50 raises fitness by 1 to 3; with the gym switched off, a second
        // year must leave it in the same range.
        Assert.InRange(Player.fitness, 51, 53);

        Run("LeisureDashboard.gym");
        Age(1);
        Assert.InRange(Player.fitness, 51, 53);
    }

    [Fact]
    public void ClubbingAndWalkingDownTheStreetEachGiveAnEvent()
    {
        Run("open MiscActionsTab", "SocialHandler.Clubbing", "SocialHandler.WalkDownStreet");
        Assert.Contains("I went clubbing.", EventHandler.instance.eventLog);
        Assert.Contains("I went for a walk down the street.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void ArguingWithAndAssaultingAStrangerFromADriveGiveTheirOutcome()
    {
        Age(1);
        Player.drivingLicense = true;
        // A licence and an owned car are given so the car page can select it and offer drives.
        Player.cars.Add(new CarHandler.Car { name = "5.0L engine, 2 door petrol sports car", vehicleType = "Sports Car", value = 50000 });
        Run("open CarPageHandler", "CurrentCarChecker.ownedCarList.Select 0");

        PressUntilShown("CarEvents.GoForADriveCheck", "Your Biggest Fan");
        var argued = Run("press Argue");
        Assert.Matches("I argued with .+\\.\\n  .+ (walked off|called the police)\\.", argued);

        PressUntilShown("CarEvents.GoForADriveCheck", "Your Biggest Fan");
        Run("press Assault");
        Assert.Equal(1, Player.amountOfFights);
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I assaulted "));
    }

    [Fact]
    public void AYearCanOfferAOneNightStandAndTakingItLogsIt()
    {
        PressUntilShown("SocialHandler.SocialChance", "A Night Out");
        var someone = RomanceHandler.instance.cheatingPartner;
        Run("press Spend The Night");
        Assert.Contains("I had a one night stand with " + someone.firstName + ".", EventHandler.instance.eventLog);
        // Taking the one night stand must close the A Night Out dialog.
        Assert.DoesNotContain(Dialog.Open, d => d.Title == "A Night Out");
    }
}
