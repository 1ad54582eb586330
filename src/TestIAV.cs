/*
 * Sends one fixed Google-store purchase receipt to an in-app validation endpoint on Start and logs
 * whether the reply looks like an error. Awake builds the Parse headers; Validate wraps the
 * receipt in a validation request, serializes it to UTF-8 JSON and posts it through a fresh
 * ParseRequester on its own GameObject. The requester stays in m_requestList until its callback
 * runs, and the callback then removes and destroys it. ResponseIsValide judges the reply only by
 * the shape of its JSON.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections.Generic;

public class TestIAV : MonoBehaviour
{
    private const string REQUEST_KEY_PARSE_APP_ID = "X-Parse-Application-Id";
    private const string REQUEST_KEY_PARSE_REST_API = "X-Parse-REST-API-Key";
    private const string REQUEST_HEADER_CONTENT_TYPE = "Content-Type";
    private const string REQUEST_HEADER_APPLICATION_JSON = "application/json";

    private const string RECEIPT_APPSTORE = "ewoJInNpZ25hdHVyZSIgPSAiQXpiQ3RGbHB1aFlIbkM2bS9oVm9nMGU1Z0RqSGpoN1V6ZnNsR2N3bFlLNWZQSmdSRGtCV0xDcXBtZUJGSmxUMlMvRUxVV2xNTE5JN1FoZWd2Ync0emNBVWUyLzQ3REM4YzdLRmt6U1V4T2VyaDJwaXZLN3VVT1dWU2pNcXNxRmppSnBmZnprL2d3emVycU1sWmI5bjArN0JVKzc0RHA3ZXR0SEhLSlQ4TkgySkN4aWxzZjFBRUxJZzZlZ1Qyc01yTEZLRytKV2QvQWJZSTJTNTR0VlJRcVNkd1QvemlwNnBzaExWYkJ0RHNDOXZJMnRSNkw0K2x1TFYyTDdUQ1ZyY29ZbkRsWUY2UUMxVDJJSkw2UHg2emdBWEI5TDc1cmVYZUUyZW5xVy85T1lBSGhuT0JacFh4d2FEMjZaeG1WcDdZK2QydktxMG1CS0lyMlU0NXBMN1A4QUFBQVdBTUlJRmZEQ0NCR1NnQXdJQkFnSUlEdXRYaCtlZUNZMHdEUVlKS29aSWh2Y05BUUVGQlFBd2daWXhDekFKQmdOVkJBWVRBbFZUTVJNd0VRWURWUVFLREFwQmNIQnNaU0JKYm1NdU1Td3dLZ1lEVlFRTERDTkJjSEJzWlNCWGIzSnNaSGRwWkdVZ1JHVjJaV3h2Y0dWeUlGSmxiR0YwYVc5dWN6RkVNRUlHQTFVRUF3dzdRWEJ3YkdVZ1YyOXliR1IzYVdSbElFUmxkbVZzYjNCbGNpQlNaV3hoZEdsdmJuTWdRMlZ5ZEdsbWFXTmhkR2x2YmlCQmRYUm9iM0pwZEhrd0hoY05NVFV4TVRFek1ESXhOVEE1V2hjTk1qTXdNakEzTWpFME9EUTNXakNCaVRFM01EVUdBMVVFQXd3dVRXRmpJRUZ3Y0NCVGRHOXlaU0JoYm1RZ2FWUjFibVZ6SUZOMGIzSmxJRkpsWTJWcGNIUWdVMmxuYm1sdVp6RXNNQ29HQTFVRUN3d2pRWEJ3YkdVZ1YyOXliR1IzYVdSbElFUmxkbVZzYjNCbGNpQlNaV3hoZEdsdmJuTXhFekFSQmdOVkJBb01Da0Z3Y0d4bElFbHVZeTR4Q3pBSkJnTlZCQVlUQWxWVE1JSUJJakFOQmdrcWhraUc5dzBCQVFFRkFBT0NBUThBTUlJQkNnS0NBUUVBcGMrQi9TV2lnVnZXaCswajJqTWNqdUlqd0tYRUpzczl4cC9zU2cxVmh2K2tBdGVYeWpsVWJYMS9zbFFZbmNRc1VuR09aSHVDem9tNlNkWUk1YlNJY2M4L1cwWXV4c1FkdUFPcFdLSUVQaUY0MWR1MzBJNFNqWU5NV3lwb041UEM4cjBleE5LaERFcFlVcXNTNCszZEg1Z1ZrRFV0d3N3U3lvMUlnZmRZZUZScjZJd3hOaDlLQmd4SFZQTTNrTGl5a29sOVg2U0ZTdUhBbk9DNnBMdUNsMlAwSzVQQi9UNXZ5c0gxUEttUFVockFKUXAyRHQ3K21mNy93bXYxVzE2c2MxRkpDRmFKekVPUXpJNkJBdENnbDdaY3NhRnBhWWVRRUdnbUpqbTRIUkJ6c0FwZHhYUFEzM1k3MkMzWmlCN2o3QWZQNG83UTAvb21WWUh2NGdOSkl3SURBUUFCbzRJQjF6Q0NBZE13UHdZSUt3WUJCUVVIQVFFRU16QXhNQzhHQ0NzR0FRVUZCekFCaGlOb2RIUndPaTh2YjJOemNDNWhjSEJzWlM1amIyMHZiMk56Y0RBekxYZDNaSEl3TkRBZEJnTlZIUTRFRmdRVWthU2MvTVIydDUrZ2l2Uk45WTgyWGUwckJJVXdEQVlEVlIwVEFRSC9CQUl3QURBZkJnTlZIU01FR0RBV2dCU0lKeGNKcWJZWVlJdnM2N3IyUjFuRlVsU2p0ekNDQVI0R0ExVWRJQVNDQVJVd2dnRVJNSUlCRFFZS0tvWklodmRqWkFVR0FUQ0IvakNCd3dZSUt3WUJCUVVIQWdJd2diWU1nYk5TWld4cFlXNWpaU0J2YmlCMGFHbHpJR05sY25ScFptbGpZWFJsSUdKNUlHRnVlU0J3WVhKMGVTQmhjM04xYldWeklHRmpZMlZ3ZEdGdVkyVWdiMllnZEdobElIUm9aVzRnWVhCd2JHbGpZV0pzWlNCemRHRnVaR0Z5WkNCMFpYSnRjeUJoYm1RZ1kyOXVaR2wwYVc5dWN5QnZaaUIxYzJVc0lHTmxjblJwWm1sallYUmxJSEJ2YkdsamVTQmhibVFnWTJWeWRHbG1hV05oZEdsdmJpQndjbUZqZEdsalpTQnpkR0YwWlcxbGJuUnpMakEyQmdnckJnRUZCUWNDQVJZcWFIUjBjRG92TDNkM2R5NWhjSEJzWlM1amIyMHZZMlZ5ZEdsbWFXTmhkR1ZoZFhSb2IzSnBkSGt2TUE0R0ExVWREd0VCL3dRRUF3SUhnREFRQmdvcWhraUc5Mk5rQmdzQkJBSUZBREFOQmdrcWhraUc5dzBCQVFVRkFBT0NBUUVBRGFZYjB5NDk0MXNyQjI1Q2xtelQ2SXhETUlKZjRGelJqYjY5RDcwYS9DV1MyNHlGdzRCWjMrUGkxeTRGRkt3TjI3YTQvdncxTG56THJSZHJqbjhmNUhlNXNXZVZ0Qk5lcGhtR2R2aGFJSlhuWTR3UGMvem83Y1lmcnBuNFpVaGNvT0FvT3NBUU55MjVvQVE1SDNPNXlBWDk4dDUvR2lvcWJpc0IvS0FnWE5ucmZTZW1NL2oxbU9DK1JOdXhUR2Y4YmdwUHllSUdxTktYODZlT2ExR2lXb1IxWmRFV0JHTGp3Vi8xQ0tuUGFObVNBTW5CakxQNGpRQmt1bGhnd0h5dmozWEthYmxiS3RZZGFHNllRdlZNcHpjWm04dzdISG9aUS9PamJiOUlZQVlNTnBJcjdONFl0UkhhTFNQUWp2eWdhWndYRzU2QWV6bEhSVEJoTDhjVHFBPT0iOwoJInB1cmNoYXNlLWluZm8iID0gImV3b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVdGNITjBJaUE5SUNJeU1ERTRMVEF6TFRJeklEQXlPalEzT2pVeklFRnRaWEpwWTJFdlRHOXpYMEZ1WjJWc1pYTWlPd29KSW5WdWFYRjFaUzFwWkdWdWRHbG1hV1Z5SWlBOUlDSm1ZVEpoTnpNMVlqbGhNRGMyTlRSa1pqWXpaalJsWmpFek1tVTBaR0ptWldabFlXSTJaVGhqSWpzS0NTSnZjbWxuYVc1aGJDMTBjbUZ1YzJGamRHbHZiaTFwWkNJZ1BTQWlNVEF3TURBd01ETTRORGcyTXprME5DSTdDZ2tpWW5aeWN5SWdQU0FpTVM0eExqUTFJanNLQ1NKMGNtRnVjMkZqZEdsdmJpMXBaQ0lnUFNBaU1UQXdNREF3TURNNE5EZzJNemswTkNJN0Nna2ljWFZoYm5ScGRIa2lJRDBnSWpFaU93b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVdGJYTWlJRDBnSWpFMU1qRTNPVGcwTnpNeE1EZ2lPd29KSW5WdWFYRjFaUzEyWlc1a2IzSXRhV1JsYm5ScFptbGxjaUlnUFNBaVJVRkZNVFF6TVRJdE5qaENOUzAwTmtVMUxVSkRSVFF0UlVNNE1qVXlNVUpGTkRZNUlqc0tDU0p3Y205a2RXTjBMV2xrSWlBOUlDSndkWEpqYUdGelpWOWthV0Z0YjI1a2MxOHdJanNLQ1NKcGRHVnRMV2xrSWlBOUlDSXhNVGszTXpVMk1qazFJanNLQ1NKaWFXUWlJRDBnSW01bGRDNXBibVp2YzJobGJHd3VjM1J5WldWMFkyaGhiR3hsYm1kbElqc0tDU0pwY3kxcGJpMXBiblJ5YnkxdlptWmxjaTF3WlhKcGIyUWlJRDBnSW1aaGJITmxJanNLQ1NKd2RYSmphR0Z6WlMxa1lYUmxMVzF6SWlBOUlDSXhOVEl4TnprNE5EY3pNVEE0SWpzS0NTSndkWEpqYUdGelpTMWtZWFJsSWlBOUlDSXlNREU0TFRBekxUSXpJREE1T2pRM09qVXpJRVYwWXk5SFRWUWlPd29KSW1sekxYUnlhV0ZzTFhCbGNtbHZaQ0lnUFNBaVptRnNjMlVpT3dvSkluQjFjbU5vWVhObExXUmhkR1V0Y0hOMElpQTlJQ0l5TURFNExUQXpMVEl6SURBeU9qUTNPalV6SUVGdFpYSnBZMkV2VEc5elgwRnVaMlZzWlhNaU93b0pJbTl5YVdkcGJtRnNMWEIxY21Ob1lYTmxMV1JoZEdVaUlEMGdJakl3TVRndE1ETXRNak1nTURrNk5EYzZOVE1nUlhSakwwZE5WQ0k3Q24wPSI7CgkiZW52aXJvbm1lbnQiID0gIlNhbmRib3giOwoJInBvZCIgPSAiMTAwIjsKCSJzaWduaW5nLXN0YXR1cyIgPSAiMCI7Cn0";
    private const string RECEIPT_GOOGLE = "{" +
            "\r\n   'orderId':'GPA.1234-5678-9012-34567'," +
            "\r\n   'packageName':'com.example.app'," +
            "\r\n   'productId':'exampleSku'," +
            "\r\n   'purchaseTime':1345678900000," +
            "\r\n   'purchaseState':0," +
            "\r\n   'developerPayload':'bGoa+V7g/yqDXvKRqq+JTFn4uQZbPiQJo4pf9RzJ'," +
            "\r\n   'purchaseToken':'opaque-token-up-to-1000-characters'}";

    private const string SIGNATURE = "GL6/sbFRBvBgTx8CjxmS4tIoR5rtkYqawrDHTY2n8tOYlXb4DtOMPGGzxwS7TFZq6Z8B7CPMA4O+0r+1JVzqtYezkucFNRxFT0cD3FFXVgy5DyVhbqpkpJJzhouGz+ww2kXM7/2xo0898VgcUXqrJSwc9Z2ZGbiBlI6P0GLibBtx9pFXag23U7fzHEz1FpdcY47hSBBVT34gi4uxcLUOVPnUBPFcMqzx5qJiuv3nwDw/xidMyd2qLYZTBkBYlVg4aRU6a3MHcw7iwBS0q9dAtpBVUP7nTtJ83fmSDvUUvrxnqVCzMfchc//dNUylM0Aqr44rqm2cJtMj2+vNuPYF/Q==";
    private const string PURCHASE = "{'orderId':'GPA.3338-5124-1379-36540','packageName':'net.garlevan.streetchallenge','productId':'purchase_diamonds_0','purchaseTime':1521813224110,'purchaseState':0,'purchaseToken':'jmgijiamjcjnfnjgnanlnanl.AO-J1Oy9aTZINnU-JMlujF20dsIj64bGdaLea5g4m6DOh6AIZzXr80jnCNTZ_MgM80_xqJ3hVuJK1RuWHhxtPaOhaDG5oHt0t6BwbuQ3AD8O9lOOdf5YismWibfvazr-9zCutlc4n-BzfnApdXdnXJWsmQj58d7ijw'}";

    /// <summary>
    /// Parse app id, REST key and JSON content-type headers sent with every validation request.
    /// </summary>
    private Dictionary<string, string> m_header;
    /// <summary>
    /// Requesters whose request is still in flight; each one is removed by its own callback.
    /// </summary>
    private List<ParseRequester> m_requestList = new List<ParseRequester>();

    private string PARSE_IAV_APP_KEY = "YOUR_PARSE_APP_ID";
    private string PARSE_IAV_REST_API_KEY = "YOUR_PARSE_REST_API_KEY";
    /// <summary>
    /// Read once when the component is constructed; the environment variable, when set, overrides
    /// the built-in fallback endpoint.
    /// </summary>
    private string PARSE_IAV_URL = Environment.GetEnvironmentVariable("PARSE_IAV_URL") ?? "https://validation-server.example:40791/validate";

    /// <summary>
    /// Awake runs before Start, so the header dictionary exists by the time Start calls Validate.
    /// </summary>
    private void Awake()
    {
        m_header = new Dictionary<string, string>();
        m_header.Add(REQUEST_KEY_PARSE_APP_ID, PARSE_IAV_APP_KEY);
        m_header.Add(REQUEST_KEY_PARSE_REST_API, PARSE_IAV_REST_API_KEY);
        m_header.Add(REQUEST_HEADER_CONTENT_TYPE, REQUEST_HEADER_APPLICATION_JSON);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Validates once against the Google store, using the receipt ExtractReceiptGoogle builds.
        Validate("google", ExtractReceiptGoogle());
    }

    internal void Validate(string store, object receipt)
    {
        // The try covers only building and starting the request; exceptions thrown inside the
        // callback are not caught here, because the callback runs after Validate has returned.
        try
        {
            GarlevanParseInAppValidationManager.IAPValidateRequest request =
                new GarlevanParseInAppValidationManager.IAPValidateRequest()
            {
                BundleID = "net.garlevan.streetchallenge",
                Device = new GarlevanParseInAppValidationManager.DeviceInfo(),
                StoreName = store,
                Receipt = receipt
            };

            // Turned into a dictionary so MiniJSON can serialize it; the receipt object is
            // embedded as given.
            var dataDict = request.ToDictionary();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(Json.Serialize(dataDict).ToCharArray());

            // Each validation gets its own GameObject, so its requester can be destroyed when its
            // reply arrives without affecting other pending requests.
            GameObject reqGO = new GameObject("ParseRequest");
            var reqs = reqGO.AddComponent<ParseRequester>();

            m_requestList.Add(reqs);
            reqs.ParseRequest(PARSE_IAV_URL, data, m_header, (bool success, string result) =>
            {
                Debug.Log(string.Format("IAP VALIDATE MANAGER: Validate: success={0}, result={1}", success, result));
                if (success)
                {
                    Debug.Log("IAP VALIDATE MANAGER: Success!");
                    string msg = string.Empty;
                    // A transport-level success can still carry an error object from the server,
                    // which ResponseIsValide detects by its shape.
                    if (!ResponseIsValide(result, out msg))
                    {
                        Debug.Log("IAP VALIDATE MANAGER: Response is not valide!");
                    }
                    else
                    {
                        Debug.Log("IAP VALIDATE MANAGER: Response is valide!");
                    }
                }
                else
                {
                    Debug.Log("IAP VALIDATE MANAGER: Error!");
                }

                // Cleanup runs on both success and failure, so every requester leaves the list and
                // has its GameObject destroyed once its reply is handled.
                if (m_requestList != null)
                    m_requestList.Remove(reqs);
                if (reqs.gameObject != null)
                    Destroy(reqs.gameObject);

            });
        }
        catch (Exception e)
        {
            Debug.LogError("IAP VALIDATE MANAGER: Error: " + e.ToString());
        }
    }

    /// <summary>
    /// Returns false only for an unparseable (null) reply or a JSON object with exactly the two
    /// keys status and message; any other reply, including an array or an object with extra keys,
    /// counts as valid. Example: {"status":400,"message":"bad"} gives false, while
    /// {"status":400,"message":"bad","code":1} gives true.
    /// </summary>
    private bool ResponseIsValide(string result, out string msg)
    {
        Debug.Log("Response IS VALIDE: result: " + result);
        // msg gets text only in the null-reply case; the error-object path returns with it still
        // empty.
        msg = string.Empty;

        var response = Json.Deserialize(result);
        if (response == null)
        {
            Debug.Log("IAP VALIDATE MANAGER: ResponseIsValide: response is null!");
            msg = "IAP validation is wrong!";
            return false;
        }

        var respDict = response as Dictionary<string, object>;
        if(respDict != null && respDict.Count == 2)
        {
            if(respDict.ContainsKey("status") &&
                respDict.ContainsKey("message"))
            {
                Debug.Log("IAP VALIDATE MANAGER: ResponseIsValide: response error.");

                object oStatus;
                long status = 0;
                // MiniJSON parses whole numbers as long, so this cast matches a numeric status; a
                // status sent as a string would make the cast throw.
                if (respDict.TryGetValue("status", out oStatus))
                    status = (long)oStatus;

                object oMsg;
                string strMsg;
                if (respDict.TryGetValue("message", out oMsg))
                    strMsg = (string)oMsg;

                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Assembles a validation payload by hand as a plain dictionary, with fixed device fields, the
    /// Google store name and the same receipt ExtractReceiptGoogle builds.
    /// </summary>
    private Dictionary<string, object> CollectInfo()
    {
        var deviceDictionary = new Dictionary<string, string>();
        deviceDictionary.Add("model", "samsung SM-G950F");
        deviceDictionary.Add("name", "<unknown>");
        deviceDictionary.Add("os", "Android OS 8.0.0 / API-26 (R16NW/G950FXXU1CRB7)");

        var collectedDict = new Dictionary<string, object>();
        collectedDict.Add("application", "net.garlevan.streetchallenge");
        collectedDict.Add("device", deviceDictionary);
        collectedDict.Add("storename", "google");
        collectedDict.Add("receipt", ExtractReceiptGoogle());

        return collectedDict;
    }

    /// <summary>
    /// Builds the Google receipt from fixed purchase fields plus the SIGNATURE constant and returns
    /// its dictionary form, which Validate passes on as the request's Receipt.
    /// </summary>
    private object ExtractReceiptGoogle()
    {
        var data = new GarlevanParseInAppValidationManager.GoogleData()
        {
            orderId = "GPA.3338-5124-1379-36540",
            packageName = "net.garlevan.streetchallenge",
            productId = "purchase_diamonds_0",
            purchaseTime = 1521813224110,
            purchaseToken = "jmgijiamjcjnfnjgnanlnanl.AO-J1Oy9aTZINnU-JMl"
        };

        var gReceipt = new GarlevanParseInAppValidationManager.GoogleReceipt()
        {
            data = data,
            signature = SIGNATURE
        };

        return gReceipt.ToDictionary();
    }
}
