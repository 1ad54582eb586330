// Stand-in for the Facebook sign-in service, which is not rebuilt here: a login calls exactly one
// of its three callbacks a moment later. It signs in unless a test sets NextLogin.
using System;
using System.Collections;
using UnityEngine;

public class OnTheRunFacebookManager : MonoBehaviour
{
    public enum LoginResult
    {
        Success,
        Fail,
        Error
    }

    public LoginResult NextLogin = LoginResult.Success;

    public void Login(Action success, Action fail, Action error)
    {
        Debug.Log("Facebook: login " + NextLogin);
        StartCoroutine(Answer(NextLogin == LoginResult.Success ? success : NextLogin == LoginResult.Fail ? fail : error));
    }

    IEnumerator Answer(Action callback)
    {
        yield return new WaitForSeconds(0.5f);
        if (callback != null)
            callback();
    }
}
