public class OnTheRunEnvironment
{
    /// <summary>
    /// One environment for each location of the start page.
    /// </summary>
    public enum Environments
    {
        City,
        Desert,
        Mountains
    }
}
