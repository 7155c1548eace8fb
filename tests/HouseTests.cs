/*
 * Buys, sells and pays for houses through the house page that the constructor opens for a
 * 25-year-old. Buy selects a listed row, buys it and returns that listed house. The tests set the
 * bank balance directly to steer each purchase into paying outright, a mortgage with a deposit, or
 * refusal, then age a year to check the yearly charges.
 */
using Xunit;

public class HouseTests : Life
{
    public HouseTests()
    {
        Player.age = 25;
        Run("HouseHandler.HousesAvailable", "open HousePageHandler");
    }

    HouseHandler.House Buy(int row)
    {
        var house = HouseHandler.instance.houses[row];
        Run("HouseHandler.houseList.Select " + row, "HouseHandler.BuyHouse");
        return house;
    }

    [Fact]
    public void BuyingPaysOutrightOrPutsDownADepositOrIsRefused()
    {
        Player.bankBalance = 10000000;
        var outright = Buy(0);
        Assert.Equal(10000000 - outright.value, Player.bankBalance);
        Assert.Null(outright.mortgage);
        Assert.Contains(outright, Player.houses);
        Assert.Contains(Player, outright.occupants);
        Assert.Equal(new[] { outright.name }, HouseHandler.instance.houseCheck.ownedHouseList.DataSource);

        GiveJob("Senior Software Developer", 50000);
        // With a job, a balance of one tenth of the price buys on a mortgage: for a 200,000 house
        // the 20,000 deposit empties the account and 180,000 is owed.
        Player.bankBalance = HouseHandler.instance.houses[0].value / 10;
        var mortgaged = Buy(0);
        Assert.Equal(0, Player.bankBalance);
        Assert.Equal(mortgaged.value - mortgaged.value / 10, mortgaged.mortgage.amountOwed);

        Player.bankBalance = 100;
        var output = Run("HouseHandler.houseList.Select 0", "HouseHandler.BuyHouse");
        Assert.Contains("[Not Enough Money]", output);
        // The refused purchase leaves the player with the two houses bought earlier.
        Assert.Equal(2, Player.houses.Count);
    }

    [Fact]
    public void SellingPaysTheValueLessTheMortgageAndMovingHomeSellsEveryHouse()
    {
        GiveJob("Senior Software Developer", 50000);
        Player.bankBalance = HouseHandler.instance.houses[0].value / 10;
        var house = Buy(0);
        Run("CurrentHouseChecker.ownedHouseList.Select 0", "HouseHandler.SellHouse");
        // Selling pays the value less the amount owed, which here equals the deposit, one tenth of
        // the value.
        Assert.Equal(house.value / 10, Player.bankBalance);
        Assert.Empty(Player.houses);
        Assert.Empty(house.occupants);

        Player.bankBalance = 10000000;
        Buy(0);
        Buy(0);
        Buy(0);
        Run("RomanceHandler.MoveBackToParents", "press Move Back");
        Assert.Empty(Player.houses);
        Assert.False(Player.movedOutOfParents);
    }

    [Fact]
    public void EachYearTheBillsTaxAndMortgageInstalmentArePaid()
    {
        GiveJob("Trainee Manager", 0);
        Player.bankBalance = HouseHandler.instance.houses[0].value / 10;
        var house = Buy(0);
        int owed = house.mortgage.amountOwed;
        Player.bankBalance = 1000000;

        Age(1);

        int yearly = house.bills + house.annualTax + house.mortgage.yearlyPayment;
        Assert.Equal(owed - house.mortgage.yearlyPayment, house.mortgage.amountOwed);
        // Monthly outgoings are the yearly total divided by 12 in whole numbers, so 12,013 a year
        // shows as 1,001.
        Assert.Equal(yearly / 12, Player.monthlyOutgoings);
        Assert.Contains("I paid " + yearly.ToString("N0") + " in bills, tax and mortgage for my home(s).", EventHandler.instance.eventLog);
    }
}
