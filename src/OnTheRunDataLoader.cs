using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game data (Resources/GameData.json) and the back end's settings
/// (Resources/GarlevanData.json) once, when the loader wakes.
/// </summary>
public class OnTheRunDataLoader : Singleton<OnTheRunDataLoader>
{
    [Serializable]
    public class GameData
    {
        public int startCoins;
        public int startDiamonds;
        public int startLevel;
        public int startFuel;

        // One entry for each parking lot (tier), by set index.
        public float[] tiersBuyFor;
        public float[] tiersPlayerLevelThreshold;
        public PriceData.CurrencyType[] tiersCurrencies;
        public bool[] tiersComingSoon;
        public int[] parkingLotCosts;

        /// <summary>
        /// The price of the next stat level, by the level the stat has now.
        /// </summary>
        public int[] upgradeCosts;

        public List<PlayerGameData> cars;

        /// <summary>
        /// Each car's player data before anything is saved.
        /// </summary>
        public List<PlayerPersistentData.PlayerData> playerCars;
    }

    private GameData m_data;
    private GarlevanData m_garlevanData;

    void Awake()
    {
        m_data = JsonUtility.FromJson<GameData>(Resources.Load<TextAsset>("GameData").text);
        m_garlevanData = JsonUtility.FromJson<GarlevanData>(Resources.Load<TextAsset>("GarlevanData").text);
    }

    public GameData Data
    {
        get { return m_data; }
    }

    public GarlevanData GarlevanDataScriptable
    {
        get { return m_garlevanData; }
    }

    public float[] GetTiersBuyFor()
    {
        return m_data.tiersBuyFor;
    }

    public float[] GetTiersPlayerLevelThreshold()
    {
        return m_data.tiersPlayerLevelThreshold;
    }

    public PriceData.CurrencyType[] GetTiersCurrencies()
    {
        return m_data.tiersCurrencies;
    }

    public bool[] GetTiersComingSoon()
    {
        return m_data.tiersComingSoon;
    }

    public PlayerGameData GetCarGameData(OnTheRunGameplay.CarId carId)
    {
        return m_data.cars.Find(car => car.id == carId);
    }
}
