using UnityEngine;

public class OnTheRunEconomy : Singleton<OnTheRunEconomy>
{
    /// <summary>
    /// The price of the stat's next level, from the game data's upgrade costs; the last cost
    /// serves every level past the table.
    /// </summary>
    public float GetCarUpgradeCost(PlayerPersistentData.PlayerData carData, string stat)
    {
        int level;
        switch (stat)
        {
            case "acceleration": level = carData.acceleration; break;
            case "maxSpeed": level = carData.maxSpeed; break;
            case "resistance": level = carData.resistance; break;
            case "turboSpeed": level = carData.turboSpeed; break;
            default: return 0;
        }

        int[] costs = OnTheRunDataLoader.Instance.Data.upgradeCosts;
        return costs[System.Math.Min(level, costs.Length - 1)];
    }
}
