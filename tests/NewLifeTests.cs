/*
 * Checks a fresh life right after the start: name, birth country, parents linked to each other and
 * to the player, and the opening log lines, with "0 Years Old" first.
 */
using System.Linq;
using Xunit;

public class NewLifeTests : Life
{
    [Fact]
    public void ANewLifeHasANameACountryParentsAndBirthLines()
    {
        Assert.False(string.IsNullOrEmpty(Player.fullName));
        Assert.False(string.IsNullOrEmpty(Player.countryOfBirth.countryName));
        Assert.Contains(Player, Player.father.children);
        Assert.Same(Player.father, Player.mother.partner);
        var log = EventHandler.instance.eventLog;
        Assert.Equal("0 Years Old", log[0]);
        Assert.Contains("Your name is " + Player.fullName + ".", log);
        Assert.Contains(log, line => line.StartsWith("You were born a " + Player.gender.ToLower() + ", in " + Player.countryOfBirth.countryName));
    }
}
