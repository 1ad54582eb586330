using System;

/// <summary>
/// A car's fixed data from the game data: its name key, the parking lot (set) it stands in and
/// the range of each stat.
/// </summary>
[Serializable]
public class PlayerGameData
{
    public OnTheRunGameplay.CarId id;
    public int setIndex;
    public string carName;

    public int minAcceleration;
    public int maxAcceleration;
    public int minMaxSpeed;
    public int maxMaxSpeed;
    public int minResistance;
    public int maxResistance;
    public int minTurboSpeed;
    public int maxTurboSpeed;
}
