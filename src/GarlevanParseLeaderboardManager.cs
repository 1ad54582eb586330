/*
 * Queues fuel-gift notifications and posts them one at a time to a Parse REST endpoint, queries
 * the gifts addressed to a player's FB and/or VK id, and asks a Parse cloud function to remove a
 * gift. Every request goes through CallParseMethod, a coroutine on this component that waits for a
 * WWW and reports (success, text) to a callback. Awake builds one header dictionary shared by all
 * requests, and the URLs come from the data object it loads. The queue and the m_isSendingProcess
 * flag together keep at most one send in flight, and each finished send starts the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;

public class GarlevanParseLeaderBoardManager : Singleton<GarlevanParseLeaderBoardManager>
{
    private const string REQUEST_KEY_PARSE_APP_ID = "X-Parse-Application-Id";
    private const string REQUEST_KEY_PARSE_REST_API = "X-Parse-REST-API-Key";
    private const string REQUEST_HEADER_CONTENT_TYPE = "Content-Type";
    private const string REQUEST_HEADER_APPLICATION_JSON = "application/json";

    /// <summary>
    /// True from the moment a send starts until a completion finds the queue empty; while it is
    /// true, SendNotification only enqueues.
    /// </summary>
    private bool m_isSendingProcess;
    private Dictionary<string, string> m_header;
    /// <summary>
    /// Gifts waiting behind the one currently being sent, kept in call order.
    /// </summary>
    private Queue<FuelGiftNotification> m_giftList = new Queue<FuelGiftNotification>();

    private GarlevanData m_data;

	/// <summary>
	/// Builds the Parse app id, REST key and JSON content-type headers once; the same dictionary
	/// instance is passed to every request.
	/// </summary>
	private void Awake()
    {
        m_data = OnTheRunDataLoader.Instance.GarlevanDataScriptable;

        m_header = new Dictionary<string, string>();
        m_header.Add(REQUEST_KEY_PARSE_APP_ID, m_data.PARSE_APP_KEY);
        m_header.Add(REQUEST_KEY_PARSE_REST_API, m_data.PARSE_REST_API_KEY);
        m_header.Add(REQUEST_HEADER_CONTENT_TYPE, REQUEST_HEADER_APPLICATION_JSON);
    }

    public void SendNotification (FuelGiftNotification gift)
    {
        // Enqueue first, then dequeue when idle, so the gift just added is sent at once if nothing
        // is in flight. Example: three calls in one frame send the first immediately and leave two
        // queued; each completion sends the next, and the third's completion clears the flag.
        m_giftList.Enqueue(gift);
        if (m_isSendingProcess)
            return;

        SendGifts(m_giftList.Dequeue());
    }

    public void GetAllNotifications(string fbUserId, string vkUserId, 
                                    Action<List<ReceivedNotification>> successCallback, Action<string> failedCallback)
    {
        // With neither id there is nothing to query, and the success callback gets null rather
        // than an empty list, so callers must handle both.
        if(string.IsNullOrEmpty(fbUserId) && string.IsNullOrEmpty(vkUserId))
        {
            Debug.Log("GARLEVAN API: Get All Notifications: no social Ids!");
            if(successCallback != null)
                successCallback(null);
            return;
        }

        string str = "GARLEVAN API: Get All Notifications: fb user: ";
        str += (string.IsNullOrEmpty(fbUserId) ?  "null" : fbUserId);
        str += (string.IsNullOrEmpty(vkUserId) ? ", vk user: null" : (", vk user: " + vkUserId));
        Debug.Log(str);

        GetGifts(fbUserId, vkUserId, (bool success, string result) =>
        {
            if (success)
            {
                Debug.Log("GARLEVAN API: Get Gifts result: " + result);

                List<ReceivedNotification> resultList = new List<ReceivedNotification>();

                // Expects a Parse query reply of the form {"results":[...]}; if the text is not a
                // JSON object or lacks "results", the success callback still fires, with an empty
                // list.
                var dict = Json.Deserialize(result) as Dictionary<string, object>;
                if(dict != null && dict.ContainsKey("results"))
                {
                    var giftsList = dict["results"] as List<object>;
                    if(giftsList != null)
                    {
                        foreach (Dictionary<string, object> singleGift in giftsList)
                        {
                            // Entries that ReceivedNotification.Parse turns into null are dropped
                            // rather than failing the whole list.
                            var received = ReceivedNotification.Parse(singleGift);
                            if (received != null)
                                resultList.Add(received);
                        }
                    }
                }

                Debug.Log("GARLEVAN API: List count: " + resultList.Count);

                if (successCallback != null)
                    successCallback(resultList);
            }
            else
            {
                if (failedCallback != null)
                    failedCallback(result);
            }
        });
    }

    public void DeleteNotification (string messageId)
    {
        DeleteGift(messageId);
    }

    private void SendGifts(FuelGiftNotification notify)
    {
        // Set before the request starts so calls arriving while it runs are queued instead of sent
        // in parallel.
        m_isSendingProcess = true;

        Dictionary<string, object> dict = new Dictionary<string, object>();

        dict.Add("from", notify.SenderId);
        dict.Add("to", notify.ReceiverId);
        dict.Add("amount", notify.Amount);
        dict.Add("network", notify.Network.ToString());
        // "to" and "network" are the same keys GetGifts filters on when querying a player's gifts.
        dict.Add("giftId", notify.Type);

        byte[] data = System.Text.Encoding.UTF8.GetBytes(
                Json.Serialize(dict).ToCharArray());

        // Loads the data object if Awake has not set it yet; GetGifts and DeleteGift use the same
        // guard.
        if (m_data == null)
            m_data = OnTheRunDataLoader.Instance.GarlevanDataScriptable;

        StartCoroutine(CallParseMethod(m_data.PARSE_URL_GIFTS,
                                                data, 
                                                m_header, 
                                                (bool success, string result) =>
        {
            // The outcome is only logged: a failed send is not retried, and the queue advances
            // whether or not the post succeeded.
            Debug.Log("GARLEVAN API: Send Gifts: " + result);

            if(m_giftList.Count > 0)
            {
                SendGifts(m_giftList.Dequeue());
            }
            else
            {
                m_isSendingProcess = false;
            }
        }));
    }

    private void GetGifts(string fbUserId, string vkUserId, System.Action<bool,string> resultCallback)
    {
        // Builds a Parse "where" filter as an $or of one clause per non-empty id. Example:
        // fbUserId "123" and no VK id gives {"$or":[{"active":true,"network":"FB","to":"123"}]}.
        List<object> whereList = new List<object>();

        if(!string.IsNullOrEmpty(fbUserId))
        {
            var whereFB = new Dictionary<string, object>();
            whereFB.Add("active", true);
            whereFB.Add("network", eSocialNetwork.FB.ToString());
            whereFB.Add("to", fbUserId);

            whereList.Add(whereFB);
        }

        if (!string.IsNullOrEmpty(vkUserId))
        {
            var whereVK = new Dictionary<string, object>();
            whereVK.Add("active", true);
            whereVK.Add("network", eSocialNetwork.VK.ToString());
            whereVK.Add("to", vkUserId);

            whereList.Add(whereVK);
        }

        var dictWhere = new Dictionary<string, List<object>>();
        dictWhere.Add("$or", whereList);

        if (m_data == null)
            m_data = OnTheRunDataLoader.Instance.GarlevanDataScriptable;

        // The JSON filter is URL-escaped into the query string; passing null data below makes WWW
        // issue a GET rather than a POST.
        var url = m_data.PARSE_URL_GIFTS + "?where=" + WWW.EscapeURL(Json.Serialize(dictWhere));

        StartCoroutine(CallParseMethod(url,
                                                    null,
                                                    m_header,
                                                    (bool success, string result) =>
        {
            Debug.Log("GARLEVAN API: Get Gifts: " + result);

            if (resultCallback != null)
                resultCallback(success,result);
        }));
    }

    private void DeleteGift(string objectId)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("present", objectId);

        byte[] data = System.Text.Encoding.UTF8.GetBytes(
                Json.Serialize(dict).ToCharArray());

        if (m_data == null)
            m_data = OnTheRunDataLoader.Instance.GarlevanDataScriptable;

        // Removal goes through the cloud-functions URL with {"present": objectId} as the POST
        // body; the reply is only logged and nothing is reported back to the caller.
        var url = m_data.PARSE_URL_FUNCTIONS + "/removePresent";
        StartCoroutine(CallParseMethod(url,
                                                data,
                                                m_header,
                                                (bool result, string message) =>
                                                {
                                                    Debug.Log("GARLEVAN API: Delete Gift: " + message);
                                                }));
    }

    private IEnumerator CallParseMethod(string url,
                                        byte[] data,
                                        Dictionary<string, string> headers,
                                        Action<bool, string> resultCallback)
    {
        Debug.Log("GARLEVAN API: url: " + url);
        // The using declaration disposes the WWW when the coroutine finishes or is stopped.
        using var w = new WWW(url, data, headers);
        yield return w;

        // A non-empty error string is the failure test; on failure the callback text joins the
        // error and whatever body came back with ", ".
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.LogError("GARLEVAN API:" + w.error);

            if (resultCallback != null)
                resultCallback(false, w.error + ", " + w.text);
        }
        else
        {
            Debug.Log("GARLEVAN API: Success: " + w.text);

            if (resultCallback != null)
                resultCallback(true, w.text);
        }
    }
}
