using UnityEngine;

/// <summary>
/// Marks a popup that UIManager shows over the active page.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIPopup")]
public class UIPopup : MonoBehaviour
{
}
