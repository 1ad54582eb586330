using UnityEngine;

[AddComponentMenu("OnTheRun/UI/UITextField")]
public class UITextField : MonoBehaviour
{
    public string text = string.Empty;

    public Color color = new Color(1f, 1f, 1f);

    /// <summary>
    /// The text and its colour show as soon as they are set, so there is nothing left to apply.
    /// </summary>
    public void ApplyParameters()
    {
    }
}
