/*
 * Drives character design, renaming, settings, the info pages, death and painting through typed
 * commands, each test on its own fresh life. Some tests restart with Program.Start, or save and
 * load, partway through and then check that settings, colours or paintings came through unchanged.
 * Countries are addressed by their position in name order, which is how the tests expect the
 * designer to list them.
 */
using System.Linq;
using Xunit;

public class LifeAndSettingsTests : Life
{
    [Fact]
    public void ADesignedCharacterStartsANewLifeWithTheTypedNameCountryAndBalance()
    {
        Run("open CustomCharacterDashboard");
        // Before anything is chosen the designer shows the nationality of the first country by
        // name.
        Assert.Equal(CountryHandler.instance.country.OrderBy(c => c.countryName).First().nationality, Print("CustomCharacterDashboard.nationality.text"));
        Run("CustomCharacterDashboard.firstname.text = Anna", "CustomCharacterDashboard.surname.text = Berg",
            "CustomCharacterDashboard.gender.value = 1", "CustomCharacterDashboard.countryOfBirth.value = 3",
            "CustomCharacterDashboard.OpenCCExtas", "CustomCharacterDashboard.startingBankBalance.text = 50000", "CustomCharacterDashboard.CreateCustomCharacter");
        // Dropdown value 3 is the fourth country name in alphabetical order.
        var country = CountryHandler.instance.country.Select(c => c.countryName).OrderBy(n => n).ElementAt(3);
        Assert.Equal(("Anna Berg", "Female", country, 50000L), (Player.fullName, Player.gender, Player.CountryLivingIn.countryName, Player.bankBalance));
        Assert.Equal(0, Player.age);
        Assert.Same(Player.femaleIcon, Player.personalIcon.sprite);
        Assert.Contains("Your name is Anna Berg.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void RenamingChangesTheGivenNameWhereverTheCountryPutsIt()
    {
        // Pressing Rename before a name is typed keeps the dialog open.
        Assert.Contains("(the dialog stays open)", Run("You.ChangeName", "press Rename"));
        Run("NameChanger.inputName.text = Robin", "press Rename");
        Assert.Contains("I am now named Robin.", EventHandler.instance.eventLog);
        // Which part changes depends on the birth country: with reversedName the typed name
        // follows the first name, otherwise it replaces the first name before the surname.
        Assert.Equal(Player.countryOfBirth.reversedName ? Player.firstName + " Robin" : "Robin " + Player.surname, Player.fullName);

        // A reversed-name birth country is then forced, so the Kim Jiho order is checked whatever
        // country the life began in.
        Player.countryOfBirth = CountryHandler.instance.country.Find(c => c.reversedName);
        Player.firstName = "Kim";
        Run("You.ChangeName", "NameChanger.inputName.text = Jiho", "press Rename");
        Assert.Equal("Kim Jiho", Player.fullName);
    }

    [Fact]
    public void SettingsAndAChosenColourSchemeLastIntoTheNextRun()
    {
        Run("SettingsHandler.autoSave.isOn = true", "SettingsHandler.warNofitications.isOn = false", "SettingsHandler.eventsLogSpeed.value = 400");
        Run("ColourSchemeManager.schemeList.Select 1", "ColourSchemeManager.ApplyColourScheme");
        var scheme = ColourSchemeManager.FindObjectsOfType(typeof(ColourSchemeManager)).Cast<ColourSchemeManager>().Single().colourSchemes[1];

        Program.Start();
        Run("press Okay");

        var settings = SettingsHandler.instance;
        // Family notifications were never touched and are expected to stay on after the restart.
        Assert.Equal((true, false, true, 400f), (settings.autoSave.isOn, settings.warNofitications.isOn, settings.familyNofitications.isOn, settings.eventsLogSpeed.value));
        Assert.Equal("Events Log Speed: 400", settings.eventsLogHeader.text);
        Assert.Equal(ColourSchemeManager.colorToHex(scheme._text), EventHandler.instance.eventsTextColour);
    }

    [Fact]
    public void TheStatsVersionChangelogAndAdPagesShowWhatTheyShould()
    {
        Player.age = 20;
        Run("open StatsPageHandler", "open AppVersion", "open Changelog", "open AdButtonHandler");
        var stats = (StatsPageHandler)Program.Live("StatsPageHandler");
        Assert.Equal((Player.happiness, Player.intelligence, Player.social), (stats.happinessProgress.Value, stats.intelligenceProgress.Value, stats.socialProgress.Value));
        Assert.Equal("Version 1.0.0", Print("AppVersion.appVersionText.text"));
        Assert.StartsWith("v1.0.0", Print("Changelog.changelogLocation.text"));
        Assert.Equal("False", Print("AdButtonHandler.watchAd.interactable"));
    }

    [Fact]
    public void ALifeThatEndsShowsItsObituaryAndANewLifeStarts()
    {
        var name = Player.fullName;
        Player.age = 40;
        Player.health = 0;
        Age(1);
        // Health 0 at 40 followed by one year gives a death at 41; carriage returns are stripped
        // so the text compares the same with either line ending.
        Assert.StartsWith("<size=50><b>R.I.P.</b></size>\n\n" + name + " died at the age of 41", Print("BiographyGenerator.biographyText.text").Replace("\r", ""));
        // Ageing again with the obituary closed must leave the biography view up, and the actions
        // tab must refuse to open while dead.
        Run("close BiographyGenerator", "AgeHandler.Age");
        Assert.True(AgeHandler.instance.BiographyView.activeSelf);
        Assert.Contains("(refused", Run("open MiscActionsTab"));

        Run("BiographyGenerator.CloseObituary", "open CustomCharacterDashboard", "CustomCharacterDashboard.RandomiseCharacter", "CustomCharacterDashboard.CreateCustomCharacter");
        Assert.True(Player.alive);
        Assert.Equal(0, Player.age);
        Assert.Contains("1 Years Old", Run("press Okay", "AgeHandler.Age"));
    }

    [Fact]
    public void APaintingIsStartedFinishedViewedAndSoldAndOfficesBuyCopies()
    {
        Player.age = 20;
        Run("open CareerPage", "CareerPage.careerList.Select 0", "CareerHandler.OpenDashboard", "ArtistHandler.CreateAPaintingButton",
            "PaintingCreator.paintingNameInput.text = Still Life", "PaintingCreator.yearsSpinner.Value = 2", "press Create Painting");
        var painting = Assert.Single(Player.paintings);
        // A two-year painting begun at 20 is due to finish at 22.
        Assert.Equal(("Still Life", 22), (painting.paintingName, painting.paintingFinishDate));
        // A second painting is refused while one is in progress.
        Assert.Contains("(refused", Run("ArtistHandler.CreateAPaintingButton"));

        Age(2);
        Assert.True(painting.finished);
        Assert.Contains("I finished painting \"Still Life\".", EventHandler.instance.eventLog);
        Run("open CareerPage", "CareerPage.careerList.Select 0", "CareerHandler.OpenDashboard", "ArtistHandler.paintingsList.Select 0");
        Assert.Contains("[Still Life] ", Run("ArtistHandler.ViewPaintingDetails"));
        Run("ArtistHandler.CompanyArtForOffice", "press Sell Copies");
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I sold ") && line.Contains(" copies of my painting \"Still Life\""));

        // A finished painting is put first, so that after the list reloads, row 1 picks Still
        // Life, and selling it must leave only the other one.
        Player.paintings.Insert(0, new ArtistHandler.Painting { paintingName = "Still Life at Dawn", finished = true, value = 1 });
        Run("ArtistHandler.LoadPaintings", "ArtistHandler.paintingsList.Select 1");
        long balance = Player.bankBalance;
        Run("ArtistHandler.SellPainting");
        Assert.Equal("Still Life at Dawn", Assert.Single(Player.paintings).paintingName);
        Assert.Equal(balance + painting.value, Player.bankBalance);
        Assert.DoesNotContain("(refused", Run("ArtistHandler.CreateAPaintingButton"));
    }

    [Fact]
    public void APerfectPaintingIsWorthDoubleAndOneInProgressAtALoadIsListedOnceWhenFinished()
    {
        Player.age = 20;
        Player.artistic = 100;
        Run("open CareerPage", "CareerPage.careerList.Select 0", "CareerHandler.OpenDashboard", "ArtistHandler.CreateAPaintingButton",
            "PaintingCreator.paintingNameInput.text = Sunset", "PaintingCreator.yearsSpinner.Value = 1", "press Create Painting");
        var painting = Assert.Single(Player.paintings);
        Assert.Equal(ArtistHandler.Painting.paintingQuality.Perfect, painting.quality);
        // A perfect one-year painting at artistic 100 is expected to be worth 2 * (3 + 1) * 100 =
        // 800, twice the plain figure.
        Assert.Equal(2 * (3 + 1) * 100, painting.value);

        Run("SaveHandler.SaveViaButton", "press Okay", "SaveHandler.Load");
        Age(1);
        // After a save and load mid-painting, finishing it must list it once, not beside a second
        // loaded copy.
        Assert.Equal(new[] { "Sunset" }, ArtistHandler.instance.paintingsList.DataSource);
    }
}
