using UnityEngine;

public class OnTheRunUITransitionManager : Singleton<OnTheRunUITransitionManager>
{
    public void ClosePopup()
    {
        Manager<UIManager>.Get().PopPopup();
    }

    /// <summary>
    /// Shows the popup's background behind it.
    /// </summary>
    public void InitializeBackground(Transform background)
    {
        if (background != null)
            background.gameObject.SetActive(true);
    }
}
