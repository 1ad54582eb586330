/*
 * Awake needs OnTheRunDataLoader's data and builds CarList with one entry for each car in
 * playerCars. Stats, owned, locked and rental end come from saved keys made of the car id and a
 * dot, such as "Sedan.maxSpeed". Cost, currency and unlock level come from the game data on every
 * Awake. BuyItem and IncrementCurrency change only the in-memory values until Save runs. SaveCars
 * writes every car and flushes, and parking-lot flags are kept under their own "parkingLot" keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's currencies, level, cars and parking lots. Each value is saved under its own key
/// through EncryptedPlayerPrefs and read back at Awake, with the game data's values as defaults.
/// </summary>
public class PlayerPersistentData : Singleton<PlayerPersistentData>
{
    [Serializable]
    public class PlayerData
    {
        public OnTheRunGameplay.CarId id;
        public int acceleration;
        public int maxSpeed;
        public int resistance;
        public int turboSpeed;
        public bool owned;
        public bool locked;

        /// <summary>
        /// The end of the rental, in UTC; empty when the car is not rented.
        /// </summary>
        public string rentedEndTime;
        public int cost;
        public PriceData.CurrencyType currency;
        public int unlockAtLevel;

        public bool IsRented
        {
            // A null or an empty string both count as not rented. SaveCars stores null as an empty
            // string, so a non-rented car reads back the same way.
            get { return !string.IsNullOrEmpty(rentedEndTime); }
        }

        /// <summary>
        /// 0 acceleration, 1 max speed, 2 resistance, 3 turbo speed.
        /// </summary>
        public int GetStatAmountByIndex(int index)
        {
            switch (index)
            {
                case 0: return acceleration;
                case 1: return maxSpeed;
                case 2: return resistance;
                case 3: return turboSpeed;
                default: return 0;
            }
        }
    }

    public int Coins;
    public int Diamonds;
    public int ExtraSpin;
    public int Level;

    /// <summary>
    /// Keyed by car id. GetPlayerData uses the dictionary indexer, so an id that is not in
    /// playerCars throws KeyNotFoundException.
    /// </summary>
    public Dictionary<OnTheRunGameplay.CarId, PlayerData> CarList = new Dictionary<OnTheRunGameplay.CarId, PlayerData>();

    void Awake()
    {
        OnTheRunDataLoader.GameData data = OnTheRunDataLoader.Instance.Data;
        Coins = EncryptedPlayerPrefs.GetInt("coins", data.startCoins);
        Diamonds = EncryptedPlayerPrefs.GetInt("diamonds", data.startDiamonds);
        ExtraSpin = EncryptedPlayerPrefs.GetInt("extraSpin", 0);
        Level = EncryptedPlayerPrefs.GetInt("level", data.startLevel);

        foreach (PlayerData car in data.playerCars)
        {
            // The enum's name gives the key prefix: CarId.Pickup becomes "Pickup.", and its keys
            // are "Pickup.acceleration", "Pickup.owned" and so on.
            string key = car.id + ".";
            CarList[car.id] = new PlayerData()
            {
                id = car.id,
                acceleration = EncryptedPlayerPrefs.GetInt(key + "acceleration", car.acceleration),
                maxSpeed = EncryptedPlayerPrefs.GetInt(key + "maxSpeed", car.maxSpeed),
                resistance = EncryptedPlayerPrefs.GetInt(key + "resistance", car.resistance),
                turboSpeed = EncryptedPlayerPrefs.GetInt(key + "turboSpeed", car.turboSpeed),
                owned = EncryptedPlayerPrefs.GetInt(key + "owned", car.owned ? 1 : 0) == 1,
                locked = EncryptedPlayerPrefs.GetInt(key + "locked", car.locked ? 1 : 0) == 1,
                rentedEndTime = EncryptedPlayerPrefs.GetString(key + "rentedEndTime", car.rentedEndTime),
                cost = car.cost,
                currency = car.currency,
                unlockAtLevel = car.unlockAtLevel
            };
        }
    }

    public PlayerData GetPlayerData(OnTheRunGameplay.CarId carId)
    {
        return CarList[carId];
    }

    /// <summary>
    /// The first parking lot is always open; the others stay locked until unlocked.
    /// </summary>
    public bool IsParkingLotLocked(int setIndex)
    {
        // Set 0 always gives false. For set 2 with no saved key, the default 0 makes it locked;
        // after UnlockParkingLot(2) the key holds 1, and it reads as unlocked.
        return setIndex > 0 && EncryptedPlayerPrefs.GetInt("parkingLot" + setIndex, 0) == 0;
    }

    public void UnlockParkingLot(int setIndex)
    {
        EncryptedPlayerPrefs.SetInt("parkingLot" + setIndex, 1);
        EncryptedPlayerPrefs.Save();
    }

    public int GetParkingLotCost(int setIndex)
    {
        // Indexes the game data's array directly, so setIndex must lie within parkingLotCosts.
        return OnTheRunDataLoader.Instance.Data.parkingLotCosts[setIndex];
    }

    public bool CanAfford(PriceData.CurrencyType currency, float cost)
    {
        // FirstCurrency compares coins, and any other value compares diamonds. An equal amount can
        // afford: with Coins 500, a cost of 500 gives true.
        return (currency == PriceData.CurrencyType.FirstCurrency ? Coins : Diamonds) >= cost;
    }

    public void BuyItem(PriceData.CurrencyType currency, float cost, bool save)
    {
        // The cost is cast to int, which drops the fraction: a cost of 99.9 takes 99.
        IncrementCurrency(currency, -(int)cost);
        if (save)
            Save(true);
    }

    public void IncrementCurrency(PriceData.CurrencyType currency, int amount)
    {
        // Every value other than FirstCurrency goes to Diamonds. A negative amount subtracts,
        // which is how BuyItem spends.
        if (currency == PriceData.CurrencyType.FirstCurrency)
            Coins += amount;
        else
            Diamonds += amount;
    }

    /// <summary>
    /// Writes the currencies and the level; flush also writes the saved values to disk.
    /// </summary>
    public void Save(bool flush)
    {
        // Writes only these four values. Car data is written by SaveCars.
        EncryptedPlayerPrefs.SetInt("coins", Coins);
        EncryptedPlayerPrefs.SetInt("diamonds", Diamonds);
        EncryptedPlayerPrefs.SetInt("extraSpin", ExtraSpin);
        EncryptedPlayerPrefs.SetInt("level", Level);
        if (flush)
            EncryptedPlayerPrefs.Save();
    }

    public void SaveCars()
    {
        foreach (PlayerData car in CarList.Values)
        {
            string key = car.id + ".";
            EncryptedPlayerPrefs.SetInt(key + "acceleration", car.acceleration);
            EncryptedPlayerPrefs.SetInt(key + "maxSpeed", car.maxSpeed);
            EncryptedPlayerPrefs.SetInt(key + "resistance", car.resistance);
            EncryptedPlayerPrefs.SetInt(key + "turboSpeed", car.turboSpeed);
            EncryptedPlayerPrefs.SetInt(key + "owned", car.owned ? 1 : 0);
            EncryptedPlayerPrefs.SetInt(key + "locked", car.locked ? 1 : 0);
            // A null rental end is written as an empty string.
            EncryptedPlayerPrefs.SetString(key + "rentedEndTime", car.rentedEndTime ?? string.Empty);
        }
        // Unlike Save, this always writes the values to disk.
        EncryptedPlayerPrefs.Save();
    }
}
