/*
 * Tests of the yearly simulation and of loaded data: the family ageing and the taxed salary, the
 * death of a parent and of the player with the obituary, the net worth sum, number parsing under a
 * comma-decimal culture, and school flags on new 16-year-old relatives. Each test sets player
 * state directly, drives the game through Age, Run or Print from the Life base, and then checks
 * fields or event log lines.
 */
using System.Linq;
using System.Globalization;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Life
{
    [Fact]
    public void AYearAgesTheFamilyAndPaysTheSalaryLessTax()
    {
        int fatherAge = Player.father.age, motherAge = Player.mother.age;
        GiveJob("Senior Software Developer", 60000);
        Player.bankBalance = 100;

        Age(1);

        Assert.Equal(fatherAge + 1, Player.father.age);
        Assert.Equal(motherAge + 1, Player.mother.age);
        // At a 60000 salary the rate is 40 percent, so 60000 - 24000 = 36000 is added to the
        // starting 100.
        Assert.Equal(40, Player.taxRate);
        Assert.Equal(100 + 36000, Player.bankBalance);
        Assert.Equal(1, Player.currentJob.timeInRole);
    }

    [Fact]
    public void ALifeThatRunsOutEndsInDeathAndTheObituary()
    {
        Player.father.health = 0;
        Age(1);
        Assert.False(Player.father.alive);
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("My Father died at the age of " + Player.father.age));

        var children = new[] { new UnityEngine.GameObject().AddComponent<Person>(), new UnityEngine.GameObject().AddComponent<Person>() };
        Run("dialogs");
        // The first of the two children is marked dead, leaving one living child, which matches
        // the singular " child" line the obituary is expected to contain.
        children[0].alive = false;
        Player.children.AddRange(children);
        // One year of ageing takes the player from 85 to 86, the death age the obituary must
        // report.
        Player.age = 85;
        Player.health = 0;
        Age(1);

        Assert.False(Player.alive);
        Assert.Contains("I died.", EventHandler.instance.eventLog);
        var ageHandler = AgeHandler.instance;
        Assert.True(ageHandler.BiographyView.activeSelf);
        Assert.Equal("Open Obituary", ageHandler.ageButton.GetComponentInChildren<Text>().text);
        var obituary = Print("BiographyGenerator.biographyText.text");
        Assert.Contains(Player.fullName + " died at the age of 86", obituary);
        Assert.Contains(" child\n", obituary);
    }

    [Fact]
    public void NetWorthCountsTheBankBalanceHousesAndCars()
    {
        Player.bankBalance = 1000;
        Player.cars.Add(new CarHandler.Car { name = "Hatchback", value = 5000 });
        Player.houses.Add(new HouseHandler.House { value = 90000 });

        Run("open FinanceHandler");

        // 1000 in the bank plus a 5000 car plus a 90000 house gives 96000, shown with a comma as
        // the group separator.
        Assert.Equal(96000, Player.netWorth);
        Assert.Equal("96,000", Print("FinanceHandler.netWorth.text"));
    }

    [Fact]
    public void CountriesAndDrugsLoadTheirIncomeAndDecimalsWhateverTheLocale()
    {
        // The culture swaps the separators, using a comma for decimals and a dot for grouping; the
        // finally block restores the invariant culture even if loading throws, so later tests are
        // unaffected.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try { Run("CountryHandler.Awake", "VicesHandler.GenerateDrugs"); }
        finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        var kingdom = CountryHandler.instance.country.FindLast(c => c.countryName == "United Kingdom");
        Assert.Equal((31000, 4.7f), (kingdom.avgCountryIncome, kingdom.maximumRichterScale));
        Assert.Equal(1.5f, VicesHandler.instance.drugs.FindLast(d => d.name == "ecstasy").fatality);
    }

    [Fact]
    public void ASixteenYearOldRelativeHasSchoolGradesButNoCollegeOrDegree()
    {
        var relatives = Enumerable.Range(0, 3).Select(i => new UnityEngine.GameObject().AddComponent<Person>()).ToList();
        relatives.ForEach(relative => relative.age = 16);
        Run("dialogs");
        // A null degree is folded to an empty string, so either a null or an empty degree passes.
        Assert.All(relatives, relative => Assert.Equal((true, false, false, ""), (relative.secondarySchool, relative.college, relative.university, relative.degree ?? "")));
    }
}
