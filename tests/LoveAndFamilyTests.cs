/*
 * Covers partners, marriage, children, inheritance and social media for a 25-year-old with
 * 100,000; the constructor opens the partner page and answers the orientation question.
 * FindPartner repeats dates until one succeeds, and other loops likewise retry random outcomes
 * such as proposals or trying for a baby. The base class seeds the random generator from the class
 * name, so these loops take the same path on every run.
 */
using System.Linq;
using Xunit;

public class LoveAndFamilyTests : Life
{
    public LoveAndFamilyTests()
    {
        Player.age = 25;
        Player.bankBalance = 100000;
        Run("open PartnerPageHandler", "RomanceHandler.getPartner", "press Heterosexual");
    }

    void FindPartner()
    {
        while (Player.partner == null) Run("RomanceHandler.getPartner", "press Go For A Date", "press Okay");
    }

    [Fact]
    public void APartnerMovesInIsProposedToIsMarriedWithAPaidWeddingAndDivorced()
    {
        FindPartner();
        Run("RomanceHandler.InvitePartner");
        Assert.True(Player.livingWithPartner);
        // FindPartner runs before each proposal in case a refusal left the player single.
        while (Player.relationshipStatus != BasePerson.RelationshipStatus.Engaged)
        {
            FindPartner();
            Run("RomanceHandler.propose");
        }

        Run("RomanceHandler.PlanWedding", "WeddingPlanner.cakeToggle.isOn = true", "WeddingPlanner.flowersToggle.isOn = true", "WeddingPlanner.hotelRatingSpin.Value = 2");
        long balance = Player.bankBalance;
        Run("press Get Married!");
        Assert.Equal(BasePerson.RelationshipStatus.Married, Player.relationshipStatus);
        var wedding = Assert.Single(Player.weddings);
        Assert.True(wedding.cake && wedding.flowers && !wedding.catering);
        // Cake and flowers with no catering cost 3,300 here, and the balance falls by that plus a
        // further 2,500.
        Assert.Equal(2000 + 500 + 800, wedding.weddingCost);
        Assert.Equal(balance - wedding.weddingCost - 1250 * 2, Player.bankBalance);
        Assert.Same(Player.partner, wedding.marriedTo);

        Run("RomanceHandler.LeavePartnerButton", "press Yes [Divorce Partner]");
        Assert.Equal(BasePerson.RelationshipStatus.Divorced, Player.relationshipStatus);
        Assert.Null(Player.partner);
    }

    [Fact]
    public void APrisonerLeftByTheirPartnerCanLookForLoveOnlyOnceReleased()
    {
        FindPartner();
        // The arrest may already have made the partner leave; if not, partnerLeaves forces it, so
        // the prisoner is single either way.
        PrisonHandler.instance.Arrested(Player, "assault");
        if (Player.partner != null) Run("RomanceHandler.partnerLeaves");
        var page = (PartnerPageHandler)Program.Live("PartnerPageHandler");
        Assert.False(page.findLove.interactable);

        // Serving the last crime's remaining years frees the player, and the same page must allow
        // finding love once it is reopened.
        Age(Player.crimes.Last().yearsRemaining);
        Assert.False(Player.prisoner);
        Run("close PartnerPageHandler", "open PartnerPageHandler");
        Assert.True(page.findLove.interactable);
    }

    [Fact]
    public void ACoupleHasABabyNamedInTheDialogAndAdoptsOne()
    {
        FindPartner();
        Player.relationshipStability = 100;
        while (!Run("PregnancyHandler.TryForBaby").Contains("[Pregnant!]")) { }
        Run("press Keep");
        Age(1);
        Run("press Select Name");
        // After a year the naming dialog appears, and pressing Select Name with no name typed
        // keeps it open.
        Assert.Contains("(the dialog stays open)", Run("press Select Name"));
        Run("BabyNamerDialog.inputBaby.text = Robin", "press Select Name");
        var baby = Assert.Single(Player.children);
        // The typed name becomes the surname in reversed-name countries and the first name
        // elsewhere.
        Assert.Equal("Robin", baby.CountryLivingIn.reversedName ? baby.surname : baby.firstName);
        Assert.Equal(0, baby.age);

        Player.happiness = 100;
        Player.houses.Add(new HouseHandler.House { numberOfBedrooms = 3 });
        Run("close PartnerPageHandler", "open PartnerPageHandler", "PregnancyHandler.Adopt", "press Adopt");
        Assert.Equal(2, Player.children.Count);
        Assert.True(Player.children[1].adopted);
    }

    [Fact]
    public void ASingleFathersFlingCanGiveHerBabyUpForAdoption()
    {
        Player.gender = "Male";
        var fling = new UnityEngine.GameObject().AddComponent<Person>();
        fling.firstName = "Mia";
        string answer;
        do
        {
            // The fling is made pregnant again on each pass, and the loop stops once she does not
            // insist on keeping the baby.
            fling.pregnant = true;
            PregnancyHandler.instance.GetCheatingPregnant(fling);
            answer = Run("press Adopt [Pregnant!]");
        } while (answer.Contains("Your partner wants to keep the baby."));
        Assert.False(fling.pregnant);
        Assert.Contains(fling, Player.flings);
    }

    [Fact]
    public void TheChildrenPageViewsPressuresKicksOutAndAbandonsAChild()
    {
        var child = new UnityEngine.GameObject().AddComponent<Person>();
        Age(1);
        child.CountryLivingIn = Player.CountryLivingIn;
        child.firstName = "Sam";
        child.age = 17;
        child.unemployed = true;
        Player.children.Add(child);
        Run("JobsHandler.ConstructJobNames", "open ChildrenPageManager", "ChildrenPageManager.childrenList.Select 0");

        Assert.Contains("Living with parents: True", Run("ChildrenPageManager.ViewChild"));
        while (child.unemployed) Run("ChildrenPageManager.PressureChildJob");
        // The log is joined into one string because the job sentence is matched as a fragment
        // anywhere in a line.
        Assert.Contains("Sam got a new job as a " + child.currentJob.jobTitle, string.Join("|", EventHandler.instance.eventLog));
        Run("ChildrenPageManager.KickOutChild");
        Assert.True(child.movedOutOfParents);
        Run("ChildrenPageManager.AbandonChildDialog", "press Yes [Will You?]");
        Assert.Empty(Player.children);
        // Abandoning must empty both the player's children and the list shown on the page.
        Assert.Empty(((ChildrenPageManager)Program.Live("ChildrenPageManager")).childrenList.DataSource);
    }

    [Fact]
    public void AParentsDeathPaysTheInheritanceWhateverTheNotificationSetting()
    {
        Run("SettingsHandler.familyNofitications.isOn = false");
        long balance = Player.bankBalance;
        Player.mother.health = 0;
        Age(1);
        Assert.False(Player.mother.alive);
        var left = EventHandler.instance.eventLog.Single(line => line.StartsWith("I was left "));
        Assert.Equal(balance + long.Parse(left.Split(' ')[3].Replace(",", "")), Player.bankBalance);
    }

    [Fact]
    public void JoiningSocialMediaGrowsFollowersToFameAndOnlineDatingKeepsItsAges()
    {
        Run("open MiscActionsTab", "SocialMediaHandler.OpenSocialDashboard", "SocialMediaDashboard.SocialMediaJoin");
        Assert.True(Player.onSocialMedia);
        Assert.Contains("I joined social media.", EventHandler.instance.eventLog);
        Player.socialMediaFollowers = 1000000;
        Age(1);
        Assert.True(Player.famous);
        Assert.Contains("I've become famous for having over a million followers on social media.", EventHandler.instance.eventLog);

        var profile = Run("SocialMediaHandler.OpenOnlineDating", "OnlineDatingDialog.minAgeSlider.value = 30", "OnlineDatingDialog.maxAgeSlider.value = 40", "press Search");
        // The age is read from "Age: N." in the profile and must be 30 to 39 for a 30 to 40
        // search.
        Assert.InRange(int.Parse(System.Text.RegularExpressions.Regex.Match(profile, "Age: (\\d+)\\.").Groups[1].Value), 30, 39);
        Assert.Matches("I'm now in a relationship with|\\[</3\\] You were rejected by", Run("press Go For A Date"));
        Run("SocialMediaHandler.OpenOnlineDating");
        var dating = (OnlineDatingDialog)Program.Live("OnlineDatingDialog");
        // Reopening online dating must keep the chosen ages.
        Assert.Equal((30, 40), (dating.minAge, dating.maxAge));
    }
}
