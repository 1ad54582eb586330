using System.Reflection;
using UnityEngine;

/// <summary>
/// Tests on the interface that the example builds, pressed as a player would.
/// </summary>
public abstract class SceneTest : GameTest
{
    protected UIRoot Root;

    protected void Start()
    {
        Root = Scene.Build();
        PlayerLoop.Frame();
    }

    protected static GameObject Find(string path)
    {
        Transform found = GameObject.Find("UI").transform.FindChild(path);
        return found != null ? found.gameObject : null;
    }

    protected static void Tap(string path)
    {
        Find(path).GetComponent<UIButton>().Press();
        PlayerLoop.Frame();
    }

    protected static string Text(string path)
    {
        return Find(path).GetComponent<UITextField>().text;
    }

    protected static bool Active(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static UIButton.StateType State(string path)
    {
        return Find(path).GetComponent<UIButton>().State;
    }

    /// <summary>Saved data as the game would find it at its next start.</summary>
    protected static void Seed(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>Moves the beginning of the session back, as if the player had played that long.</summary>
    protected static void PlayFor(double minutes)
    {
        var sessions = OnTheRunSessionsManager.Instance;
        typeof(OnTheRunSessionsManager).GetField("m_sessionBegin", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(sessions, System.DateTime.Now.AddMinutes(-minutes));
    }
}
