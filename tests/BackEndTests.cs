/*
 * Drives the gift notifications of GarlevanParseLeaderBoardManager and the purchase validation of
 * TestIAV against live HTTP servers, judging results by logged lines and, for stored gifts, by
 * reading the server directly. Answers are awaited by running frames through Wait, which gives up
 * after 20 seconds and returns false. Each test makes its own ids, so gifts left by other tests or
 * runs never match. The validation tests steer the URL through the PARSE_IAV_URL environment
 * variable and expect the requester object to be gone once it has an answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using MiniJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// Against the Parse stand-in that the test command starts on 127.0.0.1:1337.
/// </summary>
public class BackEndTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets fresh ids; the fb- and vk-
    /// prefixes keep the two kinds apart in stored rows.
    /// </summary>
    readonly string m_fbId = "fb-" + Guid.NewGuid().ToString("N");
    readonly string m_vkId = "vk-" + Guid.NewGuid().ToString("N");

    static FuelGiftNotification Gift(string to, int amount, eSocialNetwork network = eSocialNetwork.FB)
    {
        return new FuelGiftNotification { SenderId = "sender", ReceiverId = to, Amount = amount, Network = network, Type = 1 };
    }

    bool Wait(Func<bool> condition)
    {
        return PlayerLoop.RunUntil(condition, 20);
    }

    int Count(string text)
    {
        return Lines.Count(line => line.Contains(text));
    }

    List<ReceivedNotification> Fetch(string fbId, string vkId)
    {
        // Either callback sets answered, so a failed request ends the wait at once and gives null;
        // only a timeout fails the assertion.
        List<ReceivedNotification> received = null;
        bool answered = false;
        GarlevanParseLeaderBoardManager.Instance.GetAllNotifications(fbId, vkId,
            list => { received = list; answered = true; }, error => answered = true);
        Assert.True(Wait(() => answered));
        return received;
    }

    /// <summary>The amounts stored for that receiver, in the order the server stored them.</summary>
    static long[] StoredAmounts(string to)
    {
        // Reads the Gifts class straight from the server with the game's own keys, ordered by
        // creation time, so the check does not go through the manager under test.
        var data = OnTheRunDataLoader.Instance.GarlevanDataScriptable;
        var request = new HttpRequestMessage(HttpMethod.Get, data.PARSE_URL_GIFTS + "?order=createdAt&where=" + WebUtility.UrlEncode("{\"to\":\"" + to + "\"}"));
        request.Headers.Add("X-Parse-Application-Id", data.PARSE_APP_KEY);
        request.Headers.Add("X-Parse-REST-API-Key", data.PARSE_REST_API_KEY);
        string body = new HttpClient().Send(request).Content.ReadAsStringAsync().Result;
        var results = (List<object>)((Dictionary<string, object>)Json.Deserialize(body))["results"];
        return results.Select(row => (long)((Dictionary<string, object>)row)["amount"]).ToArray();
    }

    [Fact]
    public void GiftsSentInARowAreStoredInOrderOneRequestAtATime()
    {
        var manager = GarlevanParseLeaderBoardManager.Instance;
        manager.SendNotification(Gift(m_fbId, 1));
        manager.SendNotification(Gift(m_fbId, 2));
        manager.SendNotification(Gift(m_fbId, 3));

        // Right after three sends only one url line exists, so the manager holds the later gifts
        // until the earlier request ends; once all three are answered there are three, and the
        // stored order 1, 2, 3 shows they went out in sending order.
        Assert.Equal(1, Count("GARLEVAN API: url:"));
        Assert.True(Wait(() => Count("GARLEVAN API: Send Gifts:") == 3));
        Assert.Equal(3, Count("GARLEVAN API: url:"));
        Assert.Equal(new long[] { 1, 2, 3 }, StoredAmounts(m_fbId));
    }

    [Fact]
    public void FetchGivesTheActiveGiftsSentToEitherIdAndDeleteRemovesOne()
    {
        var manager = GarlevanParseLeaderBoardManager.Instance;
        manager.SendNotification(Gift(m_fbId, 5));
        manager.SendNotification(Gift(m_vkId, 7, eSocialNetwork.VK));
        // The VK id sent on the FB network and the gift to another id must not come back: each id
        // is matched only with its own network, as the where clauses in the next test show.
        manager.SendNotification(Gift(m_vkId, 9, eSocialNetwork.FB));
        manager.SendNotification(Gift("someone-else", 11));
        Assert.True(Wait(() => Count("GARLEVAN API: Send Gifts:") == 4));

        List<ReceivedNotification> both = Fetch(m_fbId, m_vkId);
        Assert.Equal(new[] { 5, 7 }, both.Select(g => g.Amount).OrderBy(a => a));
        ReceivedNotification vkGift = both.Single(g => g.Network == eSocialNetwork.VK);
        Assert.Equal("sender", vkGift.SenderId);
        Assert.Equal(1, vkGift.Type);
        Assert.Equal(new[] { 5 }, Fetch(m_fbId, null).Select(g => g.Amount));

        manager.DeleteNotification(vkGift.MessageId);
        Assert.True(Wait(() => Count("GARLEVAN API: Delete Gift:") == 1));
        Assert.Equal(new[] { 5 }, Fetch(m_fbId, m_vkId).Select(g => g.Amount));
    }

    [Fact]
    public void WhereClauseHoldsOneBranchForEachId()
    {
        Fetch(m_fbId, null);
        Fetch(m_fbId, m_vkId);

        // The clause is the URL-decoded text after ?where=, which is seven characters long;
        // clauses[0] comes from the first fetch and clauses[1] from the second, each listing
        // active, network and to in that order.
        var clauses = Lines.Where(line => line.StartsWith("GARLEVAN API: url:") && line.Contains("?where="))
            .Select(line => WebUtility.UrlDecode(line.Substring(line.IndexOf("?where=") + 7))).ToArray();
        Assert.Equal("{\"$or\":[{\"active\":true,\"network\":\"FB\",\"to\":\"" + m_fbId + "\"}]}", clauses[0]);
        Assert.Equal("{\"$or\":[{\"active\":true,\"network\":\"FB\",\"to\":\"" + m_fbId + "\"},{\"active\":true,\"network\":\"VK\",\"to\":\"" + m_vkId + "\"}]}", clauses[1]);
    }

    [Fact]
    public void FetchWithNoIdGivesNullWithoutARequest()
    {
        bool answered = false;
        List<ReceivedNotification> received = new List<ReceivedNotification>();
        // A null FB id with an empty VK id counts as no id: the success callback runs with null
        // before the call returns and no url line is logged, while the error callback is null, so
        // the test expects it not to be called.
        GarlevanParseLeaderBoardManager.Instance.GetAllNotifications(null, "", list => { received = list; answered = true; }, null);

        Assert.True(answered);
        Assert.Null(received);
        Assert.Equal(0, Count("GARLEVAN API: url:"));
    }

    [Fact]
    public void FetchWithTheServerDownGivesTheError()
    {
        // Points the gifts URL at a local port where the test expects the connection to be refused
        // and the error text to say so.
        OnTheRunDataLoader.Instance.GarlevanDataScriptable.PARSE_URL_GIFTS = "http://127.0.0.1:9/parse/classes/Gifts";
        string error = null;
        GarlevanParseLeaderBoardManager.Instance.GetAllNotifications(m_fbId, null, list => { }, text => error = text);

        Assert.True(Wait(() => error != null));
        Assert.Contains("refused", error);
    }

    [Fact]
    public void ParseRefusesRowsThatLackWhatAGiftNeeds()
    {
        var row = new Dictionary<string, object> { { "objectId", "g1" }, { "from", "a" }, { "to", "b" }, { "amount", 3L }, { "network", "VK" }, { "giftId", 2L } };
        ReceivedNotification gift = ReceivedNotification.Parse(row);
        Assert.Equal(3, gift.Amount);
        Assert.Equal(eSocialNetwork.VK, gift.Network);

        // Removing any one of these four keys makes Parse give null; to and giftId are not in the
        // loop, so the test does not require them, and the next two lines refuse an unknown
        // network name and a non-numeric amount.
        foreach (string key in new[] { "objectId", "from", "amount", "network" })
        {
            var lacking = new Dictionary<string, object>(row);
            lacking.Remove(key);
            Assert.Null(ReceivedNotification.Parse(lacking));
        }
        Assert.Null(ReceivedNotification.Parse(new Dictionary<string, object>(row) { ["network"] = "Myspace" }));
        Assert.Null(ReceivedNotification.Parse(new Dictionary<string, object>(row) { ["amount"] = "three" }));
    }

    [Fact]
    public void PurchaseValidationGetsTheUnpaidAnswerAndDestroysItsRequester()
    {
        // Nothing here calls the component: adding it to an active object runs Awake and OnEnable
        // at once and Start on the next frame, and the test expects validation to begin from these
        // on its own.
        new GameObject("TestIAV").AddComponent<TestIAV>();

        Assert.True(Wait(() => Count("Response is not valide!") == 1));
        Assert.Contains(Lines, line => line.StartsWith("GARLEVAN API: url: http://127.0.0.1:1337/validate"));
        Assert.Contains(Lines, line => line.Contains("\"status\":") && line.Contains("is not paid"));
        // Find only matches active objects that are not destroyed, so null means the requester
        // named ParseRequest is gone.
        Assert.Null(GameObject.Find("ParseRequest"));
    }

    [Fact]
    public void PurchaseValidationWithTheServerDownLogsTheErrorAndDestroysItsRequester()
    {
        string url = Environment.GetEnvironmentVariable("PARSE_IAV_URL");
        // The variable is set only around AddComponent and restored before any frame runs, so the
        // test relies on the component reading the URL while being added; restoring a null value
        // removes the variable again.
        Environment.SetEnvironmentVariable("PARSE_IAV_URL", "http://127.0.0.1:9/validate");
        try
        {
            new GameObject("TestIAV").AddComponent<TestIAV>();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PARSE_IAV_URL", url);
        }

        Assert.True(Wait(() => Count("IAP VALIDATE MANAGER: Error!") == 1));
        Assert.Contains(Lines, line => line.StartsWith("ERROR: GARLEVAN API:"));
        Assert.Null(GameObject.Find("ParseRequest"));
    }

    /// <summary>
    /// A status and message alone, or text that is not JSON, are judged not valid, while the same
    /// answer with a code or an error key is judged valid, so the verdict rests on the answer's
    /// keys rather than its status.
    /// </summary>
    [Theory]
    [InlineData("{\"status\":400,\"message\":\"x\"}", "Response is not valide!")]
    [InlineData("not json", "Response is not valide!")]
    [InlineData("{\"status\":400,\"message\":\"x\",\"code\":1}", "Response is valide!")]
    [InlineData("{\"status\":400,\"error\":\"x\"}", "Response is valide!")]
    public void ValidateJudgesTheAnswerByItsShape(string answer, string verdict)
    {
        using (var listener = new HttpListener())
        {
            listener.Prefixes.Add("http://127.0.0.1:18391/");
            listener.Start();
            // BeginGetContext is called once, so the listener answers only the first request it
            // receives, with the given answer as the body.
            listener.BeginGetContext(result =>
            {
                HttpListenerContext context = listener.EndGetContext(result);
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);

            string url = Environment.GetEnvironmentVariable("PARSE_IAV_URL");
            Environment.SetEnvironmentVariable("PARSE_IAV_URL", "http://127.0.0.1:18391/validate");
            TestIAV iav;
            try
            {
                iav = new GameObject("TestIAV").AddComponent<TestIAV>();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PARSE_IAV_URL", url);
            }
            // Validate is called with the store name google and an empty dictionary, and the wait
            // then needs exactly one response line before the verdict is checked.
            iav.Validate("google", new Dictionary<string, object>());

            Assert.True(Wait(() => Count("IAP VALIDATE MANAGER: Response is") == 1));
            Assert.Contains("IAP VALIDATE MANAGER: " + verdict, Lines);
        }
    }
}
