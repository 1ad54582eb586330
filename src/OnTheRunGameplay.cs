public class OnTheRunGameplay
{
    /// <summary>
    /// The cars in garage order; the game data holds one entry for each.
    /// </summary>
    public enum CarId
    {
        Sedan,
        Pickup,
        Muscle,
        Sport,
        Super
    }
}
