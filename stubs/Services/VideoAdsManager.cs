// Stand-in for the game's video ad service, which is not rebuilt here: a reward video is always
// ready and "plays" for a moment, then reports that it was watched.
using System;
using System.Collections;
using UnityEngine;

public class VideoAdsManager : MonoBehaviour
{
    const float VIDEO_SECONDS = 1f;

    public bool RewardVideoIsReady
    {
        get { return true; }
    }

    public void ShowRewardVideo(Action<bool> callback)
    {
        Debug.Log("VideoAds: playing a reward video");
        StartCoroutine(PlayVideo(callback));
    }

    IEnumerator PlayVideo(Action<bool> callback)
    {
        yield return new WaitForSeconds(VIDEO_SECONDS);
        Debug.Log("VideoAds: reward video watched");
        if (callback != null)
            callback(true);
    }
}
