/*
 * Recolours a button's text when it gets a message by one of these handler names: enabledColor for
 * UIButtonTextColor_OnEnable, disabledColor for UIButtonTextColor_OnDisable. A button with no
 * UITextField keeps its text unchanged.
 */
using UnityEngine;

/// <summary>
/// Recolours the button's text when the button is enabled or disabled.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIButtonsColorModified")]
public class UIButtonsColorModified : MonoBehaviour
{
    public Color enabledColor = new Color(1f, 1f, 1f);

    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f);

    void UIButtonTextColor_OnEnable(UIButton button)
    {
        SetTextColor(button, enabledColor);
    }

    void UIButtonTextColor_OnDisable(UIButton button)
    {
        SetTextColor(button, disabledColor);
    }

    void SetTextColor(UIButton button, Color color)
    {
        // GetComponentInChildren skips inactive children, so a hidden text field keeps its old
        // colour.
        UITextField text = button.GetComponentInChildren<UITextField>();
        if (text != null)
            text.color = color;
    }
}
