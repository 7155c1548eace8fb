/*
 * Tests the music career of a 16-year-old with musical 80, whose constructor forms an act from the
 * career dashboard. Act is the first of the player's bands, and Release fills in and submits the
 * record dialog. The tests cover record types by track count, the yearly sales pass that
 * BandHandler.MusicCareerLoopThrough runs, disbanding and reviving, and the dashboard's selected
 * act after a load.
 */
using Xunit;

public class MusicTests : Life
{
    public MusicTests()
    {
        Player.age = 16;
        Player.musical = 80;
        Run("open CareerPage", "CareerPage.careerList.Select 2", "CareerHandler.OpenDashboard", "BandHandler.FormBand");
    }

    BandHandler.Artist Act { get { return Player.bands[0]; } }

    void Release(string name, int tracks)
    {
        Run("BandHandler.CreateRecord", "RecordCreator.recordNameInput.text = " + name, "RecordCreator.amountOfTracksSpinner.Value = " + tracks, "press Release");
    }

    [Fact]
    public void AnActReleasesARecordTypedByItsTrackCount()
    {
        Assert.Equal(Player.fullName, Act.artistName);
        Assert.Equal(800, Act.amountOfFans);

        // Releasing with nothing filled in keeps the dialog open, and Cancel closes it before the
        // real releases.
        var refused = Run("BandHandler.CreateRecord", "press Release");
        Assert.Contains("(the dialog stays open)", refused);
        Run("press Cancel");

        Release("Summer Song", 1);
        Release("Four Songs", 4);
        Release("The Long One", 12);
        // One track makes a single, four an EP and twelve an album.
        Assert.Equal(new[] { "single", "EP", "album" }, Act.records.ConvertAll(r => r.recordType));
        Assert.Equal("Summer Song", Act.records[0].recordName);
        Assert.True(((MusicDashboardController)Program.Live("MusicDashboardController")).GoOnTour.interactable);
    }

    [Fact]
    public void EachYearRecordsSellToFansAndCrossingAThresholdCertifiesThem()
    {
        Release("Summer Song", 1);
        // One short of 250,000, so any sale this year takes it past that figure, and Gold is
        // expected exactly when something sold.
        Act.records[0].numberOfRecordsSold = 249999;
        Act.amountOfFans = 1000;
        long balance = Player.bankBalance;

        Run("BandHandler.MusicCareerLoopThrough");

        int sold = Act.records[0].numberOfRecordsSold - 249999;
        Assert.InRange(sold, 0, 501);
        // Every four records sold add one fan and each record adds one to the balance, e.g. 400
        // sold gives 1,100 fans and 400 more in the bank.
        Assert.Equal(1000 + sold / 4, Act.amountOfFans);
        Assert.Equal(balance + sold, Player.bankBalance);
        Assert.Equal(sold > 0 ? "Gold" : null, Act.records[0].certification);
        Assert.Contains(Player.fullName + " sold " + sold.ToString("N0") + " records this year and has " + Act.amountOfFans.ToString("N0") + " fans.", EventHandler.instance.eventLog);
    }

    [Fact]
    public void ADisbandedActCannotRecordOrTourAndLosesFansUntilRevived()
    {
        Release("Summer Song", 1);
        Run("BandHandler.Disband");
        Assert.False(Act.active);
        Assert.Contains("(refused", Run("BandHandler.GoOnTour"));
        Assert.Contains("(refused", Run("BandHandler.CreateRecord"));
        Run("BandHandler.MusicCareerLoopThrough");
        // A year disbanded takes the 800 starting fans down to 720, a tenth lost.
        Assert.Equal(720, Act.amountOfFans);

        Run("BandHandler.Revive", "BandHandler.GoOnTour");
        Assert.True(Act.active);
        Assert.Contains(EventHandler.instance.eventLog, line => line.StartsWith("I went on tour with " + Act.artistName));
    }

    [Fact]
    public void TheDashboardShowsTheFirstActAfterALoadLeavesFewerActsThanTheOneChosen()
    {
        // A second act is selected after the save, and the load goes back to one act, so the
        // dashboard must fall back to the first act instead of index 1.
        Run("SaveHandler.SaveViaButton", "press Okay", "BandHandler.FormBand", "MusicDashboardController.yourSelectedArtist.value = 1",
            "close MusicDashboardController", "SaveHandler.Load", "open CareerPage", "CareerPage.careerList.Select 2", "CareerHandler.OpenDashboard");
        Assert.Equal(Act.artistName, Print("MusicDashboardController.yourSelectedArtist.captionText.text"));
    }
}
