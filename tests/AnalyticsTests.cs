/*
 * Fires events through AnalyticsEventManager.Instance.EventFire and checks the lines the analytics
 * services write, read back through the base class's Lines. Each expected string fixes which
 * services get an event, in what order and with which keys. One event can reach a different set of
 * services than another, and services may name the same event differently. The last test swaps the
 * console writer for FailingServiceWriter so that one service throws, and expects the manager to
 * log that failure while the other services still report.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class AnalyticsTests : GameTest
{
    [Fact]
    public void EachServiceReportsTheEventAsItsClassBuiltIt()
    {
        AnalyticsEventManager.Instance.EventFire(new AchievementsEvent(eAchievementType.MAX_OUT_CAR));
        AnalyticsEventManager.Instance.EventFire(new SocialOnLoginEvent(eSocialNetwork.VK));
        AnalyticsEventManager.Instance.EventFire(new CarPurchaseEvent { CarId = OnTheRunGameplay.CarId.Pickup, Currency = PriceData.CurrencyType.FirstCurrency, Price = 3000 });

        // The list follows firing order: the achievement goes to AppMetrica, Facebook and Adjust,
        // the social login to GoogleAnalytics, devtodev and AppMetrica, and the car purchase to
        // AppMetrica, Facebook and Adjust again, where only the purchase brings an Adjust token
        // and fills both the callback and partner sets.
        Assert.Equal(new[]
        {
            "AppMetrica ReportEvent: Achievement {type=MAX_OUT_CAR}",
            "Facebook LogEvent: Achievement valueToSum=null {type=MAX_OUT_CAR}",
            "Adjust trackEvent: Achievement callback {} partner {}",
            "GoogleAnalytics LogEvent: category=social action=login label=VK value=",
            "devtodev SocialNetworkConnect: Vk",
            "AppMetrica ReportEvent: social_login {network=VK}",
            "AppMetrica ReportEvent: car_purchased {car=Pickup, currency=FirstCurrency, price=3000}",
            "Facebook LogEvent: car_purchased valueToSum=null {car=Pickup, currency=FirstCurrency, price=3000}",
            "Adjust trackEvent: ADJUST_TOKEN_CAR_PURCHASED callback {car=Pickup, currency=FirstCurrency, price=3000} partner {car=Pickup, currency=FirstCurrency, price=3000}",
        }, Lines);
    }

    [Fact]
    public void BoosterVideoSendsAppMetricaTheTargetKeyOfItsSiblings()
    {
        AnalyticsEventManager.Instance.EventFire(new WatchVideoForBoosterEvent());
        AnalyticsEventManager.Instance.EventFire(new WatchVideoForCoinsEvent());

        // AppMetrica is expected to get booster while devtodev gets boosters, so the services do
        // not share one target value for the same event.
        Assert.Contains("AppMetrica ReportEvent: watch_video {target=booster}", Lines);
        Assert.Contains("devtodev CustomEvent: watch_video {target=boosters}", Lines);
        Assert.Contains("AppMetrica ReportEvent: watch_video {target=coins}", Lines);
    }

    [Fact]
    public void TutorialStateIsSentToEveryServiceInPlaceOfAStep()
    {
        AnalyticsEventManager.Instance.EventFire(new TutorialStepsEvent(DevToDev.TutorialState.Finish));

        // The test expects Finish to reach all three services as -2, put where a step number would
        // go; AppMetrica's line is matched only at its start because more keys follow.
        Assert.Equal("GoogleAnalytics LogEvent: category=step action=tutorial label= value=-2", Lines[0]);
        Assert.Equal("devtodev Tutorial: step=-2", Lines[1]);
        Assert.StartsWith("AppMetrica ReportEvent: tutorial {step=-2, ", Lines[2]);
    }

    [Fact]
    public void NullEventReportsNothing()
    {
        AnalyticsEventManager.Instance.EventFire(null);

        Assert.Empty(Lines);
    }

    [Fact]
    public void ServiceThatThrowsIsLoggedAndTheOthersStillReport()
    {
        // From here every line starting with AppMetrica throws an IOException inside that
        // service's write, while other lines still reach Log; the ERROR line at index 2 shows the
        // failure is logged after the two earlier services and no AppMetrica line got through.
        Console.SetOut(new FailingServiceWriter(Log, "AppMetrica"));

        AnalyticsEventManager.Instance.EventFire(new SendFuelGiftEvent());

        Assert.Equal("GoogleAnalytics LogEvent: category=fuel action=sended label= value=", Lines[0]);
        Assert.Equal("devtodev CustomEvent: gift {type=fuel, action=sended}", Lines[1]);
        Assert.StartsWith("ERROR: SendFuelGiftEvent, System.IO.IOException: AppMetrica is down", Lines[2]);
        Assert.DoesNotContain(Lines, line => line.StartsWith("AppMetrica"));
    }

    [Fact]
    public void NetworkTypeMapsVkAndSocialAndFallsBackToFacebook()
    {
        var manager = AnalyticsEventManager.Instance;

        Assert.Equal(DevToDev.SocialNetwork.Vk, manager.GetNetworkType(eSocialNetwork.VK));
        Assert.Equal(DevToDev.SocialNetwork.GoogleMail, manager.GetNetworkType(eSocialNetwork.Social));
        Assert.Equal(DevToDev.SocialNetwork.Facebook, manager.GetNetworkType(eSocialNetwork.FB));
    }

    /// <summary>
    /// Fails every line that a service writes, as a service that throws would.
    /// </summary>
    class FailingServiceWriter : StringWriter
    {
        readonly TextWriter m_inner;
        readonly string m_service;

        public FailingServiceWriter(TextWriter inner, string service)
        {
            m_inner = inner;
            m_service = service;
        }

        /// <summary>
        /// Only this overload is replaced, so text written through any other Write method stays in
        /// this StringWriter's own buffer and never reaches the inner writer.
        /// </summary>
        public override void WriteLine(string value)
        {
            if (value.StartsWith(m_service))
                throw new IOException(m_service + " is down");
            m_inner.WriteLine(value);
        }
    }
}
