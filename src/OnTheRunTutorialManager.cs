/// <summary>
/// Names the tutorials: one for driving and one for the garage.
/// </summary>
public class OnTheRunTutorialManager
{
    public enum TutorialType
    {
        Driving,
        Garage
    }
}
