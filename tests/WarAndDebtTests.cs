/*
 * Tests built on the shared Life fixture check two things: interest added each year to a negative
 * bank balance, and a war breaking out and what it does to the holiday and emigration dialogs. The
 * war test rolls the war chance until one war exists. It then moves the player to a country not in
 * that war and opens each dialog in turn. Warnings picks the peaceful destination and then the
 * warring one in each dialog's dropdown and reads whether the dialog's war warning is shown.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class WarAndDebtTests : Life
{
    [Fact]
    public void DebtGrowsByATenthEachYearAndIsToldInTheLog()
    {
        Player.age = 30;
        // A tenth of a 5,000 debt is 500, so one year takes the balance to -5500, and the log
        // reports the debt as a positive 5,500.
        Player.bankBalance = -5000;
        Age(1);
        Assert.Equal(-5500, Player.bankBalance);
        Assert.Contains("I am 5,500 in debt, after 500 of interest.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void AWarIsListedAndTheHolidayAndEmigrationDialogsWarnAboutIt()
    {
        // The war chance is run at most 500 times and stops as soon as any war is listed;
        // Assert.Single then requires exactly one.
        for (int i = 0; i < 500 && WarHandler.instance.wars.Count == 0; i++) Run("WarHandler.warChance");
        var war = Assert.Single(WarHandler.instance.wars);
        Assert.Equal(War.Status.Ongoing, war.status);
        Assert.Contains("War has broken out between " + war.belligerents[0].countryName + " and " + war.belligerents[1].countryName + ".", EventHandler.instance.eventLog);
        var atWar = war.belligerents[1].countryName;
        // The peaceful destination must let citizens leave and must not be either belligerent, so
        // only the warring country should raise the warning, giving the expected {false, true} in
        // argument order.
        var atPeace = CountryHandler.instance.country.First(c => c.allowCitizenLeave && !war.belligerents.Exists(b => b.countryName == c.countryName));
        Player.CountryLivingIn = atPeace;

        Player.age = 20;
        Run("HolidayHandler.HolidayCheck", "HolidayHandler.BookHolidayDialog");
        var booker = (HolidayBooker)Program.Live("HolidayBooker");
        Assert.Equal(new[] { false, true }, Warnings("HolidayBooker.holidaySelector", booker.holidaySelector, booker.warWarning, atPeace.countryName, atWar));

        Run("open MiscActionsTab", "EmigrationHandler.LoadEmigrationDialog");
        var emigration = (EmigrationDialog)Program.Live("EmigrationDialog");
        Assert.Equal(new[] { false, true }, Warnings("EmigrationDialog.emigrateSelector", emigration.emigrateSelector, emigration.warWarning, atPeace.countryName, atWar));
    }

    // Whether the warning shows for each destination chosen in the dialog's dropdown.
    bool[] Warnings(string path, Dropdown selector, Text warning, params string[] destinations)
    {
        return destinations.Select(destination =>
        {
            // Each destination is added as a new option and selected by its index, Count - 1, so
            // existing options don't matter; the warning's active state is read right after the
            // value changes.
            selector.options.Add(new Dropdown.OptionData { text = destination });
            Run(path + ".value = " + (selector.options.Count - 1));
            return warning.gameObject.activeSelf;
        }).ToArray();
    }
}
