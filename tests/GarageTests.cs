/*
 * Garage tests drive the garage page through its buttons and check what it shows for each car
 * slot: owned and unowned cars, locked parking lots, upgrade bars, purchases, rentals and the
 * video car panel. Tests that need saved values write them with Seed before Start, so the game
 * reads them on launch. They then tap paths under the UI root and read back text, activity and
 * button states. Saved data and the log start empty in every test, so coin and diamond totals come
 * from the game's defaults unless seeded.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    /// <summary>
    /// Stats holds the per-stat rows and Panel the car info and lock overlays; all paths are
    /// relative to the "UI" object that Find searches.
    /// </summary>
    const string Stats = "GaragePage/InfoPanel/StatsPanel/";
    const string Panel = "GaragePage/InfoPanel/";
    const string Video = "GaragePage/CarForVideoPanel";

    /// <summary>
    /// Builds the path to one part of one bar element, e.g. Element(1, 3, "full") gives
    /// "GaragePage/InfoPanel/StatsPanel/CarInfoItem1/Bar/barElement3/full".
    /// </summary>
    static string Element(int item, int element, string part)
    {
        return Stats + "CarInfoItem" + item + "/Bar/barElement" + element + "/" + part;
    }

    [Fact]
    public void ArrowsMoveBetweenCarsAndThePanelShowsEach()
    {
        Start();
        Tap("StartPage/GarageButton");

        // The garage opens on the owned Sedan: its upgrades are priced and pressable, and no buy
        // label shows.
        Assert.Equal("Sedan", Text(Stats + "tfCarName"));
        Assert.Equal("Acceleration", Text(Stats + "CarInfoItem1/tfDescription"));
        Assert.Equal("250", Text(Stats + "CarInfoItem1/GreenButtonSquare/tfPrice"));
        Assert.Equal(UIButton.StateType.Normal, State(Stats + "CarInfoItem1/GreenButtonSquare"));
        Assert.False(Active(Panel + "tfBuyCar"));

        Tap("GaragePage/Arrows/ArrowRight");
        Assert.Equal("Pickup", Text(Stats + "tfCarName"));
        Assert.Equal("Buy this car", Text(Panel + "tfBuyCar"));
        Assert.True(Active(Panel + "tfBuyCar"));
        // On the unowned Pickup the upgrade button stays visible but deactivated.
        Assert.Equal(UIButton.StateType.Deactivated, State(Stats + "CarInfoItem1/GreenButtonSquare"));

        Tap("GaragePage/Arrows/ArrowRight");
        // At the default level the third slot is a lot locked behind XP: its overlay shows 5 and a
        // 30 diamond price, and both the stats and the arrows are hidden, so no further car can be
        // reached from here.
        Assert.True(Active(Panel + "ParkingLotLockedXP"));
        Assert.Equal("5", Text(Panel + "ParkingLotLockedXP/tfXP"));
        Assert.Equal("30", Text(Panel + "ParkingLotLockedXP/BuyParkingLotButton/tfTextfield"));
        Assert.True(Active(Panel + "ParkingLotLockedXP/BuyParkingLotButton/diamond"));
        Assert.False(Active(Panel + "StatsPanel"));
        Assert.False(Active("GaragePage/Arrows"));

        Tap("GaragePage/BackButton");
        Assert.Equal("StartPage", Manager<UIManager>.Get().ActivePage.name);
    }

    [Fact]
    public void LockedLotShowsOneOverlayByItsTier()
    {
        // With level 5 the same slot shows the coin overlay instead of the XP one, so only one
        // overlay is active for a locked lot.
        Seed("level", 5);
        Seed("Sport.locked", 1);
        Start();
        Tap("StartPage/GarageButton");
        Tap("GaragePage/Arrows/ArrowRight");
        Tap("GaragePage/Arrows/ArrowRight");

        Assert.False(Active(Panel + "ParkingLotLockedXP"));
        Assert.True(Active(Panel + "ParkingLotLocked"));
        Assert.Equal("10,000", Text(Panel + "ParkingLotLocked/BuyParkingLotButton/tfTextfield"));
        Assert.True(Active(Panel + "ParkingLotLocked/BuyParkingLotButton/coin"));
        Assert.False(Active(Panel + "ParkingLotLocked/BuyParkingLotButton/diamond"));

        // The lot is unlocked directly, and the garage is left and reopened before the next
        // checks.
        PlayerPersistentData.Instance.UnlockParkingLot(1);
        Tap("GaragePage/BackButton");
        Tap("StartPage/GarageButton");
        for (int i = 0; i < 3; i++)
            Tap("GaragePage/Arrows/ArrowRight");
        Assert.Equal("Sport", Text(Stats + "tfCarName"));
        Assert.True(Active(Panel + "StatsPanel"));
        // Past the unlocked lot, the Sport car, seeded as locked, shows its stats together with
        // the unlock hint.
        Assert.Equal("Buy for 60 diamonds or reach level 8 to buy it with coins", Text(Panel + "tfUnlockCar"));
        Assert.True(Active(Panel + "tfUnlockCar"));

        Tap("GaragePage/Arrows/ArrowRight");
        // The fifth slot is a coming-soon entry that shows neither lock overlay.
        Assert.True(Active(Panel + "ComingSoon"));
        Assert.False(Active(Panel + "ParkingLotLocked"));
        Assert.False(Active(Panel + "ParkingLotLockedXP"));
    }

    [Fact]
    public void BarIsFullBelowTheMinimumFilledToTheValueAndHiddenPastTheMaximum()
    {
        Seed("Sedan.acceleration", 4);
        Start();
        Tap("StartPage/GarageButton");

        // Sedan acceleration: minimum 2, maximum 6, value 4, ten elements.
        for (int e = 1; e <= 10; e++)
        {
            // Value 4: elements 1 to 4 show full, 5 and 6 show empty, and 7 to 10 show neither.
            Assert.Equal(e <= 4, Active(Element(1, e, "full")));
            Assert.Equal(e > 4 && e <= 6, Active(Element(1, e, "empty")));
        }
    }

    [Fact]
    public void UpgradePaysFillsOneElementAndIsSaved()
    {
        Start();
        Tap("StartPage/GarageButton");
        // One tap on the Sedan acceleration upgrade, with nothing seeded.
        Tap(Stats + "CarInfoItem1/GreenButtonSquare");

        // Paying the shown 250 leaves 4750, the stat goes from 2 to 3 so element 3 fills, and the
        // next price becomes 400.
        Assert.Equal(4750, PlayerPersistentData.Instance.Coins);
        Assert.True(Active(Element(1, 3, "full")));
        Assert.Equal("400", Text(Stats + "CarInfoItem1/GreenButtonSquare/tfPrice"));
        Assert.Equal("4,750", Text("CurrencyBar/tfCoins"));

        // Both the stat and the balance must already be written to PlayerPrefs.json in the
        // temporary data path that GameTest sets.
        string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
        Assert.Contains("\"Sedan.acceleration\": 3", saved);
        Assert.Contains("\"coins\": 4750", saved);
    }

    [Fact]
    public void UpgradeWithTooFewCoinsOpensTheMoneyShopAndPaysNothing()
    {
        Seed("coins", 100);
        Start();
        Tap("StartPage/GarageButton");
        Tap(Stats + "CarInfoItem1/GreenButtonSquare");

        // 100 coins are below the 250 price, so the balance and the bar stay as they were and the
        // coin shop opens instead.
        Assert.Equal(100, PlayerPersistentData.Instance.Coins);
        Assert.True(Active("CurrencyPopup"));
        Assert.Equal("Coins shop", Text("CurrencyPopup/tfTitle"));
        Assert.True(Active(Element(1, 3, "empty")));
    }

    [Fact]
    public void MaxingAllFourStatsReportsTheAchievement()
    {
        // 100000 coins cover every level; each stat is upgraded until its button hides, and the
        // maxed label must then show in its place.
        Seed("coins", 100000);
        Start();
        Tap("StartPage/GarageButton");
        for (int item = 1; item <= 4; item++)
        {
            while (Active(Stats + "CarInfoItem" + item + "/GreenButtonSquare"))
                Tap(Stats + "CarInfoItem" + item + "/GreenButtonSquare");
            Assert.True(Active(Stats + "CarInfoItem" + item + "/tfMaxed"));
        }

        // One achievement event is logged for the whole car, not one per stat.
        Assert.Single(Lines, "AppMetrica ReportEvent: Achievement {type=MAX_OUT_CAR}");
    }

    [Fact]
    public void RentalTimerCountsDownThenTheRentalEnds()
    {
        // Stored as a UTC time string two seconds ahead, so the Pickup starts out rented.
        PlayerPrefs.SetString("Pickup.rentedEndTime", DateTime.UtcNow.AddSeconds(2).ToString("yyyy-MM-dd HH:mm:ss"));
        Start();
        Tap("StartPage/GarageButton");
        Tap("GaragePage/Arrows/ArrowRight");

        // The timer shows the remaining time of at most two seconds, and the buy label is hidden
        // while the car is rented.
        Assert.Matches(@"^00:00:0[0-2]$", Text(Panel + "CarTimer"));
        Assert.False(Active(Panel + "tfBuyCar"));

        // Runs the loop for up to 5 seconds until the timer hides; once the rental has expired,
        // its flag is cleared, the saved end time is emptied and the buy label returns.
        Assert.True(PlayerLoop.RunUntil(() => !Active(Panel + "CarTimer"), 5));
        Assert.False(PlayerPersistentData.Instance.GetPlayerData(OnTheRunGameplay.CarId.Pickup).IsRented);
        Assert.Equal("", PlayerPrefs.GetString("Pickup.rentedEndTime"));
        Assert.True(Active(Panel + "tfBuyCar"));
    }

    [Fact]
    public void CarForVideoPanelShowsOnTheLastCarAndPlaysFromLevelThree()
    {
        // Unlocking the first lot lets four arrow taps reach the last car, which carries the video
        // panel; the first car does not.
        Seed("parkingLot1", 1);
        Start();
        Tap("StartPage/GarageButton");
        Assert.False(Active(Video));
        for (int i = 0; i < 4; i++)
            Tap("GaragePage/Arrows/ArrowRight");

        Assert.True(Active(Video));
        Assert.Equal("120", Text(Video + "/BuyButton/tfText"));
        Assert.True(Active(Video + "/BuyButton/diamond"));
        Assert.False(Active(Video + "/BuyButton/coin"));
        // At the default level the play button is disabled and the star shows 3, the level it
        // needs.
        Assert.Equal(UIButton.StateType.Disable, State(Video + "/PlayButton"));
        Assert.Equal("3", Text(Video + "/Star/tfStar"));

        // Raising the level to 3 and reopening the garage enables play and hides the star.
        PlayerPersistentData.Instance.Level = 3;
        Tap("GaragePage/BackButton");
        Tap("StartPage/GarageButton");
        for (int i = 0; i < 4; i++)
            Tap("GaragePage/Arrows/ArrowRight");
        Assert.Equal(UIButton.StateType.Normal, State(Video + "/PlayButton"));
        Assert.False(Active(Video + "/Star"));
    }
}
