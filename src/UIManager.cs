using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one page at a time, with a stack of popups over it.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIManager")]
public class UIManager : Manager<UIManager>
{
    private GameObject m_activePage;
    private List<UIPopup> m_popups = new List<UIPopup>();

    public GameObject ActivePage
    {
        get { return m_activePage; }
    }

    public UIPopup TopPopup
    {
        get { return m_popups.Count > 0 ? m_popups[m_popups.Count - 1] : null; }
    }

    public void GoToPage(GameObject page)
    {
        if (m_activePage != null)
            m_activePage.SetActive(false);
        m_activePage = page;
        page.SetActive(true);
    }

    /// <summary>
    /// The shown popup gets Signal_OnShow.
    /// </summary>
    public void PushPopup(UIPopup popup)
    {
        m_popups.Add(popup);
        popup.gameObject.SetActive(true);
        popup.SendMessage("Signal_OnShow", popup, SendMessageOptions.DontRequireReceiver);
    }

    public void PopPopup()
    {
        UIPopup popup = TopPopup;
        if (popup == null)
            return;
        m_popups.Remove(popup);
        popup.gameObject.SetActive(false);
    }

    /// <summary>
    /// The device's back button goes to the top popup, or to the page when no popup shows.
    /// </summary>
    public void OnBackButton()
    {
        GameObject target = TopPopup != null ? TopPopup.gameObject : m_activePage;
        if (target != null)
            target.SendMessage("OnBackButtonAction", null, SendMessageOptions.DontRequireReceiver);
    }
}
