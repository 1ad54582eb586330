/*
 * Start page tests tap the location buttons, the social login button and the money reminder flow,
 * and check which popup sits on top, the player's saved data and what the game wrote to the log.
 * Popups are read through the UI manager's top popup. Timed steps run the player loop until a
 * condition holds or a timeout passes. Session length for the reminder is faked with PlayFor,
 * which moves the session start back.
 */
using UnityEngine;
using Xunit;

public class StartPageTests : SceneTest
{
    static bool Marked(int location)
    {
        // A location counts as marked only when its active mark shows and its inactive mark is
        // hidden.
        return Active("StartPage/location" + location + "/Mark/active") && !Active("StartPage/location" + location + "/Mark/inactive");
    }

    static UIPopup TopPopup
    {
        get { return Manager<UIManager>.Get().TopPopup; }
    }

    [Fact]
    public void LocationButtonMarksItsLocationUnlessComingSoonOrLocked()
    {
        // With the first lot unlocked, location 2 is marked directly and location 1 loses its
        // mark.
        Seed("parkingLot1", 1);
        Start();

        Tap("StartPage/location2");
        Assert.True(Marked(2));
        Assert.False(Active("StartPage/location1/Mark/active"));
        Assert.True(Active("StartPage/location1/Mark/inactive"));

        // Location 3 neither takes the mark nor opens a popup.
        Tap("StartPage/location3");
        Assert.True(Marked(2));
        Assert.Null(TopPopup);
    }

    [Fact]
    public void SecondTierPopupOpensTheTierOnceTheVideoIsWatched()
    {
        Start();
        // Without the seed, location 2 opens the second tier popup instead of marking.
        Tap("StartPage/location2");
        Assert.Equal("SecondTierPopup", TopPopup.name);
        Assert.False(Marked(2));

        Tap("SecondTierPopup/OkButton");
        Assert.Null(TopPopup);
        // Right after OK the lot is still locked; it must unlock within 5 seconds of loop time,
        // once the video has been watched.
        Assert.True(PlayerPersistentData.Instance.IsParkingLotLocked(1));
        Assert.True(PlayerLoop.RunUntil(() => !PlayerPersistentData.Instance.IsParkingLotLocked(1), 5));
    }

    [Fact]
    public void SecondTierPopupCancelOrBackClosesIt()
    {
        Start();
        Tap("StartPage/location2");
        Tap("SecondTierPopup/CancelButton");
        Assert.Null(TopPopup);

        Tap("StartPage/location2");
        Manager<UIManager>.Get().OnBackButton();
        Assert.Null(TopPopup);
        // After 1.5 seconds the lot is still locked and no reward video was logged, so closing the
        // popup either way starts nothing.
        PlayerLoop.Run(1.5f);
        Assert.True(PlayerPersistentData.Instance.IsParkingLotLocked(1));
        Assert.DoesNotContain("VideoAds: playing a reward video", Lines);
    }

    [Fact]
    public void SocialLoginRewardsTheFirstSuccessOnce()
    {
        Start();
        Tap("StartPage/SocialButton");
        Assert.Equal("SocialLoginPopup", TopPopup.name);

        Tap("SocialLoginPopup/LoginFBButton");
        Assert.Null(TopPopup);
        Assert.True(Active("LoadingPopup"));
        Assert.True(PlayerLoop.RunUntil(() => !Active("LoadingPopup"), 2));
        // Unseeded diamonds are 20, as the failing case below shows, so the first success adds 10;
        // the button then reads Friends and no longer opens the popup.
        Assert.Equal(30, PlayerPersistentData.Instance.Diamonds);
        Assert.Equal("30", Text("CurrencyBar/tfDiamonds"));
        Assert.Equal("Friends", Text("StartPage/SocialButton/tfText"));

        Tap("StartPage/SocialButton");
        Assert.Null(TopPopup);

        // The popup is pushed by hand with a callback to log in again: the callback gets true, but
        // the diamonds stay at 30.
        bool? result = null;
        Find("SocialLoginPopup").GetComponent<UISocialRequestLoginPopup>().Init(ok => result = ok);
        Manager<UIManager>.Get().PushPopup(Find("SocialLoginPopup").GetComponent<UIPopup>());
        Tap("SocialLoginPopup/LoginFBButton");
        Assert.True(PlayerLoop.RunUntil(() => result != null, 2));
        Assert.True(result);
        Assert.Equal(30, PlayerPersistentData.Instance.Diamonds);
    }

    [Theory]
    [InlineData(OnTheRunFacebookManager.LoginResult.Fail, false)]
    [InlineData(OnTheRunFacebookManager.LoginResult.Error, true)]
    public void SocialLoginThatFailsOrErrsGivesNoReward(OnTheRunFacebookManager.LoginResult login, bool reported)
    {
        Start();
        // NextLogin makes the next login fail or err. Fail reports false and Error reports true to
        // the callback; either way the loading popup closes, diamonds stay at 20 and "fbp_rs"
        // stays 0.
        Singleton<OnTheRunFacebookManager>.Instance.NextLogin = login;
        bool? result = null;
        Tap("StartPage/SocialButton");
        Find("SocialLoginPopup").GetComponent<UISocialRequestLoginPopup>().Init(ok => result = ok);
        Tap("SocialLoginPopup/LoginFBButton");
        Assert.True(PlayerLoop.RunUntil(() => result != null, 2));

        Assert.Equal(reported, result);
        Assert.False(Active("LoadingPopup"));
        Assert.Equal(20, PlayerPersistentData.Instance.Diamonds);
        Assert.Equal(0, PlayerPrefs.GetInt("fbp_rs"));
    }

    [Fact]
    public void SocialLoginSkipOrBackClosesIt()
    {
        Start();
        Tap("StartPage/SocialButton");
        Tap("SocialLoginPopup/SkipButton");
        Assert.Null(TopPopup);

        Tap("StartPage/SocialButton");
        Manager<UIManager>.Get().OnBackButton();
        Assert.Null(TopPopup);
        // Skipping or backing out leaves the button reading Login.
        Assert.Equal("Login", Text("StartPage/SocialButton/tfText"));
    }

    /// <summary>
    /// Goes to the garage and back so the start page is shown again, which is when these tests
    /// expect the reminder.
    /// </summary>
    static void BackToStartPage()
    {
        Tap("StartPage/GarageButton");
        Tap("GaragePage/BackButton");
    }

    [Fact]
    public void MoneyReminderShowsOnceWithThePriceAndLeadsToTheDiamondsShop()
    {
        Start();
        // 11 minutes of session, past the 10 minute threshold checked below.
        PlayFor(11);
        BackToStartPage();
        Assert.Equal("MoneyRemindPopup", TopPopup.name);
        Assert.Equal("4.99 USD", Text("MoneyRemindPopup/tfPrice"));

        // The shop opens over the reminder and logs the open_page event; Back then closes only the
        // shop.
        Tap("MoneyRemindPopup/GoShopButton");
        Assert.Equal("CurrencyPopup", TopPopup.name);
        Assert.Equal("Diamonds shop", Text("CurrencyPopup/tfTitle"));
        Assert.Contains("AppMetrica ReportEvent: open_page {name=Store, type=Diamonds}", Lines);
        Manager<UIManager>.Get().OnBackButton();

        // Skip closes the reminder, and it does not come back on the next return within the same
        // session.
        Tap("MoneyRemindPopup/SkipButton");
        Assert.Null(TopPopup);
        BackToStartPage();
        Assert.Null(TopPopup);

        // After a pause and resume, another 11 minutes brings the reminder back, and Back closes
        // it.
        PlayerLoop.Pause(true);
        PlayerLoop.Pause(false);
        PlayFor(11);
        BackToStartPage();
        Assert.Equal("MoneyRemindPopup", TopPopup.name);
        Manager<UIManager>.Get().OnBackButton();
        Assert.Null(TopPopup);
    }

    [Fact]
    public void MoneyReminderPriceIsNotAvailableWhenTheStoreLacksTheProduct()
    {
        Start();
        // The shown price comes from the store's purchase_diamonds_4 product; without that product
        // the popup shows N/A.
        Singleton<IAB>.Instance.Products.RemoveAll(p => p.ProductId == "purchase_diamonds_4");
        PlayFor(11);
        BackToStartPage();

        Assert.Equal("N/A", Text("MoneyRemindPopup/tfPrice"));
    }

    [Fact]
    public void MoneyReminderNeedsBillingALongSessionAndNotShownYet()
    {
        Start();
        // Outside debug builds the session needs at least 10 minutes: 9 fails and 10 passes.
        PlayFor(9);
        Assert.False(UIMoneyRemindPopup.CanBeShown());
        PlayFor(10);
        Assert.True(UIMoneyRemindPopup.CanBeShown());

        // Debug builds lower the threshold to 2 minutes: 2 passes and 1.9 fails. The flag is set
        // back afterwards because GameTest does not restore it.
        Debug.isDebugBuild = true;
        PlayFor(2);
        Assert.True(UIMoneyRemindPopup.CanBeShown());
        PlayFor(1.9);
        Assert.False(UIMoneyRemindPopup.CanBeShown());
        Debug.isDebugBuild = false;

        PlayFor(10);
        // Billing must be initialized; it is set back so that the next step sees it ready.
        Singleton<IAB>.Instance.IsInitialized = false;
        Assert.False(UIMoneyRemindPopup.CanBeShown());
        Singleton<IAB>.Instance.IsInitialized = true;

        // Once the shown flag is stored, the reminder is not offered again, even after 10 minutes.
        EncryptedPlayerPrefs.SetInt("kReminderIsShown", 1);
        Assert.False(UIMoneyRemindPopup.CanBeShown());
    }

    [Fact]
    public void SendMessageTimingsAreFilledAtStart()
    {
        // Adds only the test objects instead of the full scene; one frame is enough for both
        // timing fields to be set above zero.
        Scene.AddTestObjects();
        PlayerLoop.Frame();

        var test = Object.FindObjectOfType<TestSendMessage>();
        Assert.True(test.timeInstanceSetParam > 0);
        Assert.True(test.timeSendMessageSetParam > 0);
    }
}
