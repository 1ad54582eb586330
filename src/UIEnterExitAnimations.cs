using UnityEngine;

/// <summary>
/// Restarts the enter or exit animation of its object; the animation clips are not here, so it
/// keeps only which one plays.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIEnterExitAnimations")]
public class UIEnterExitAnimations : MonoBehaviour
{
    public enum AnimationType
    {
        EnterPage,
        FadeInPopup
    }

    public AnimationType CurrentAnimation;

    public void ResetEnterExitAnimation(AnimationType type)
    {
        CurrentAnimation = type;
    }
}
