using UnityEngine;

/// <summary>
/// A press of a Normal button sends its message, with the button, to the components of the button
/// and of each of its parents that handle it.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIButton")]
public class UIButton : MonoBehaviour
{
    public enum StateType
    {
        Normal,
        Deactivated,
        Disable
    }

    public StateType State = StateType.Normal;

    /// <summary>
    /// The Signal_... message that a press sends.
    /// </summary>
    public string message;

    public void Press()
    {
        if (State != StateType.Normal || !gameObject.activeInHierarchy)
            return;

        gameObject.SendMessageUpwards(message, this, SendMessageOptions.DontRequireReceiver);
    }
}
