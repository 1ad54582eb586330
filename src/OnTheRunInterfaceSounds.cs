using UnityEngine;

public class OnTheRunInterfaceSounds : Singleton<OnTheRunInterfaceSounds>
{
    public enum InterfaceSoundsType
    {
        Click
    }

    /// <summary>
    /// The game's clips are not here: each type plays a placeholder clip, which the log shows.
    /// </summary>
    public void PlayGeneralInterfaceSound(InterfaceSoundsType type)
    {
        Debug.Log("SOUND: " + type + " (placeholder clip)");
    }
}
