/*
 * Holds the player's fuel, starting from the game data's startFuel.
 */
using UnityEngine;

public class OnTheRunFuelManager : Singleton<OnTheRunFuelManager>
{
    public int Fuel;

    void Awake()
    {
        Fuel = OnTheRunDataLoader.Instance.Data.startFuel;
    }
}
