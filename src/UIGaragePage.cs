using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage: the arrows move between the cars in garage order, and each car shown refreshes the
/// info panel, the car-for-video panel and the rental timer.
/// </summary>
[AddComponentMenu("OnTheRun/UI/UIGaragePage")]
public class UIGaragePage : MonoBehaviour
{
    public UIGarageInfoPanel infoPanel;

    public UICarForVideoPanel carForVideoPanel;

    public UIStartPage startPage;

    private List<PlayerGameData> m_cars;
    private int m_carIndex;
    private List<GameObject> m_barEffects = new List<GameObject>();

    public OnTheRunGameplay.CarId CurrentCarId
    {
        get { return CurrentGameData.id; }
    }

    public PlayerGameData CurrentGameData
    {
        get { return m_cars[m_carIndex]; }
    }

    public int CurrentSetIndex
    {
        get { return CurrentGameData.setIndex; }
    }

    void Awake()
    {
        m_cars = OnTheRunDataLoader.Instance.Data.cars;
        infoPanel.Initialize(this);
    }

    /// <summary>
    /// The garage opens on the first car.
    /// </summary>
    void OnEnable()
    {
        m_carIndex = 0;
        ShowCurrentCar();
    }

    void OnDisable()
    {
        Manager<UIRoot>.Get().ShowArrowsButtons(false);
    }

    void ShowCurrentCar()
    {
        Manager<UIRoot>.Get().ShowArrowsButtons(true);
        infoPanel.UpdateCarInfo();
        carForVideoPanel.UpdateInfo(PlayerPersistentData.Instance.GetPlayerData(CurrentCarId), m_carIndex == m_cars.Count - 1);
    }

    void MoveToCar(int index)
    {
        if (index < 0 || index >= m_cars.Count)
            return;

        // The stats hide while the garage moves to the next car.
        infoPanel.ActivatePanel(CurrentSetIndex, false);
        m_carIndex = index;
        ShowCurrentCar();
    }

    void Signal_OnArrowLeftRelease(UIButton button)
    {
        MoveToCar(m_carIndex - 1);
    }

    void Signal_OnArrowRightRelease(UIButton button)
    {
        MoveToCar(m_carIndex + 1);
    }

    void Signal_OnBackRelease(UIButton button)
    {
        Manager<UIManager>.Get().GoToPage(startPage.gameObject);
    }

    void OnBackButtonAction()
    {
        Signal_OnBackRelease(null);
    }

    public bool IsComingSoonActive(int setIndex)
    {
        return OnTheRunDataLoader.Instance.GetTiersComingSoon()[setIndex];
    }

    /// <summary>
    /// True when the tier asks for a player level.
    /// </summary>
    public bool IsTierBlockedByXP(int setIndex)
    {
        return OnTheRunDataLoader.Instance.GetTiersPlayerLevelThreshold()[setIndex] > 0;
    }

    /// <summary>
    /// True once the player's level reaches the level that the tier asks for.
    /// </summary>
    public bool CheckTierLockedByXP(int setIndex)
    {
        return PlayerPersistentData.Instance.Level >= OnTheRunDataLoader.Instance.GetTiersPlayerLevelThreshold()[setIndex];
    }

    /// <summary>
    /// Removes the effects that PlayBarElementEffect left.
    /// </summary>
    public void DestroyBarElements()
    {
        foreach (GameObject effect in m_barEffects)
            Destroy(effect);
        m_barEffects.Clear();
    }

    /// <summary>
    /// Plays the fill effect over a stat's new bar element.
    /// </summary>
    public void PlayBarElementEffect(Vector3 position)
    {
        GameObject effect = new GameObject("BarElementEffect");
        effect.transform.SetParent(transform);
        effect.transform.position = position;
        m_barEffects.Add(effect);
    }

    /// <summary>
    /// Ends the car's rental, saves it and shows the car again.
    /// </summary>
    public void RentOffCar(PlayerPersistentData.PlayerData playerData)
    {
        playerData.rentedEndTime = string.Empty;
        PlayerPersistentData.Instance.SaveCars();
        ShowCurrentCar();
    }
}
