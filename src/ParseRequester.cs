/*
 * Runs one WWW request as a coroutine on its own component and reports (success, text) to a
 * callback, so a caller can put each request on a separate GameObject and destroy it afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ParseRequester : MonoBehaviour
{
    public void ParseRequest(string url, byte[] data,
                                            Dictionary<string, string> headers,
                                            Action<bool, string> resultCallback)
    {
        StartCoroutine(Request(url, data, headers, resultCallback));
    }

    IEnumerator Request(string url, byte[] data,
                                        Dictionary<string, string> headers,
                                        Action<bool, string> resultCallback)
    {
        Debug.Log("GARLEVAN API: url: " + url);
        using var w = new WWW(url, data, headers);
        yield return w;

        if (!string.IsNullOrEmpty(w.error))
        {
            string message = "GARLEVAN API:" + w.error;
            Debug.LogError(message);


            // The body is appended as ", text: ..." only when there is one, so a failure with an
            // empty body carries just the error string.
            if (!string.IsNullOrEmpty(w.text))
            {
                Debug.Log("GARLEVAN API:" + w.text);
                message += ", text: " + w.text;
            }
                
            if (resultCallback != null)
                resultCallback(false, message);
        }
        else
        {
            Debug.Log("GARLEVAN API: Success: " + w.text);

            if (resultCallback != null)
                resultCallback(true, w.text);
        }
    }
}
