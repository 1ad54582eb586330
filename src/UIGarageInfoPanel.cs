/*
 * Drives the garage's car info panel: it shows the current car's four upgradable stats as
 * segmented bars, and lays an overlay over locked parking-lot sets. Initialize caches child
 * objects by fixed names, the per-tier data and the four stat rows, and must run before the other
 * methods, which all dereference those fields. UpdateCarInfo reads the car's saved stats and
 * limits through the garage page, fills each bar with FillInfoBar, then picks one overlay (coming
 * soon, XP lock or purchase lock) and the buy, unlock or rental text. Signal_OnStatButtonPressed
 * charges coins for one stat step, raises the stat, saves and redraws through UpdateCarInfo.
 */
using UnityEngine;
using System;

public class UIGarageInfoPanel : MonoBehaviour {

	/// <summary>
	/// Set only for a car that is not locked, not owned and not rented; the last lines of
	/// UpdateCarInfo decide its visibility.
	/// </summary>
	public UITextField		buyCarText;
	public UITextField		unlockCarText;
	/// <summary>
	/// Hidden on every UpdateCarInfo and shown again only for a rented car.
	/// </summary>
	public UICarGarageTimer CarTimer;
    
	/// <summary>
	/// Generic locker for a locked set; its purchase button is parkingLotLockedButton.
	/// </summary>
	GameObject				parkingLotLocker;
    GameObject				parkingLotLockerWeb;
    /// <summary>
    /// Locker for a set gated by player level; its own button, also named BuyParkingLotButton, is
    /// parkingLotBuyForButton.
    /// </summary>
    GameObject				parkingLotLockerXP;
    GameObject				parkingLotLockedButton;
    GameObject				parkingLotBuyForButton;
    GameObject				comingSoonPanel;
    /// <summary>
    /// Rows in fixed order: 0 acceleration, 1 max speed, 2 resistance, 3 turbo speed; the same
    /// order is used for upgrade costs, stat increments and GetStatAmountByIndex.
    /// </summary>
    Transform[]				infoBars;
    Transform				StatsPanel;
	
    /// <summary>
    /// Source of the current car id, set index and game data; every method after Initialize reads
    /// it.
    /// </summary>
    UIGaragePage			m_garage;

	/// <summary>
	/// Indexed by set index, like tiersBuyFor; both come from the data loader in Initialize.
	/// </summary>
	float[]					playerLevelToUnlockTiers;
	float[]					tiersBuyFor;

    Localizator				m_locale;
    UIRoot					m_uiRoot;

    int infoBarNum = 4;    // Values for "acceleration", "max speed", "resistance" and "turbo speed" cars properties. If have more properties, change this var.






    // ========================================================================================

    internal void Initialize(UIGaragePage page)
    {
        // Stored first because UpdateCarInfo, ActivatePanel and the button handler all read the
        // page.
        m_garage = page;

        if (m_uiRoot == null)
        {
            m_uiRoot = Manager<UIRoot>.Get();
        }

        m_locale = Singleton<Localizator>.Instance;

        StatsPanel = transform.FindChild("StatsPanel");
        comingSoonPanel = transform.FindChild("ComingSoon").gameObject;

		tiersBuyFor = OnTheRunDataLoader.Instance.GetTiersBuyFor();
        playerLevelToUnlockTiers = OnTheRunDataLoader.Instance.GetTiersPlayerLevelThreshold();

        parkingLotLocker = transform.FindChild("ParkingLotLocked").gameObject;
        parkingLotLockerWeb = transform.FindChild("ParkingLotLockedWeb").gameObject;
        parkingLotLockerXP = transform.FindChild("ParkingLotLockedXP").gameObject;
        parkingLotLockedButton = parkingLotLocker.transform.FindChild("BuyParkingLotButton").gameObject;
        parkingLotBuyForButton = parkingLotLockerXP.transform.FindChild("BuyParkingLotButton").gameObject;

        // Turning the button off and on runs its components' disable and enable callbacks when its
        // parents are active; the final state is on.
        parkingLotLockedButton.SetActive(false);
        parkingLotLockedButton.SetActive(true);
        parkingLotLockerWeb.SetActive(false);
        parkingLotLockerXP.SetActive(false);

        // Rows are named one-based, CarInfoItem1 to CarInfoItem4, so row i is found with i + 1.
        infoBars = new Transform[infoBarNum];

        for (int i = 0; i < infoBarNum; i++)
        {
            infoBars[i] = StatsPanel.FindChild("CarInfoItem" + (i + 1));
        }

        // Labels are localized once here; their order must match the row order the stat code uses.
        infoBars[0].FindChild("tfDescription").GetComponent<UITextField>().text = m_locale.GetLocaleString("acceleration");
        infoBars[1].FindChild("tfDescription").GetComponent<UITextField>().text = m_locale.GetLocaleString("max_speed");
        infoBars[2].FindChild("tfDescription").GetComponent<UITextField>().text = m_locale.GetLocaleString("resistance");
        infoBars[3].FindChild("tfDescription").GetComponent<UITextField>().text = m_locale.GetLocaleString("turbo_speed");
    }


    /// <summary>
    /// Shows either the stats panel or one overlay: with activate true the stats show and the
    /// chosen overlay is hidden, with false the reverse.
    /// </summary>
    internal void ActivatePanel(int currentSetIndex, bool activate)
    {
        // Same priority as UpdateCarInfo: coming soon first, then an XP-gated tier the player has
        // not yet reached, otherwise the generic locker.
        if (m_garage.IsComingSoonActive(currentSetIndex))
        {
            comingSoonPanel.gameObject.SetActive(!activate);
        }
        else if (m_garage.IsTierBlockedByXP(currentSetIndex) && !m_garage.CheckTierLockedByXP(currentSetIndex)) {
            parkingLotLockerXP.gameObject.SetActive(!activate);
        }else
        {
            parkingLotLocker.gameObject.SetActive(!activate);
            
        }

        StatsPanel.gameObject.SetActive(activate);

        // Only buttons in the Normal state are switched; any other state is left alone, so a
        // button deactivated here stays deactivated until FillInfoBar sets its state again.
        for (int i = 0; i < infoBars.Length; i++)
        {
            UIButton statsButton = infoBars[i].FindChild("GreenButtonSquare").transform.GetComponent<UIButton>();

            if (statsButton.State == UIButton.StateType.Normal)
            {
                statsButton.State = activate ? UIButton.StateType.Normal : UIButton.StateType.Deactivated;
            }
        }
    }

    internal void UpdateCarInfo()
    {

        if (m_uiRoot == null)
        {
            m_uiRoot = Manager<UIRoot>.Get();
        }

        // carData holds the car's current stat levels and ownership; gameData holds each stat's
        // minimum and maximum.
        PlayerPersistentData.PlayerData carData = PlayerPersistentData.Instance.GetPlayerData(m_garage.CurrentCarId);
        PlayerGameData gameData = m_garage.CurrentGameData;
        int currentSetIndex = m_garage.CurrentSetIndex;

        StatsPanel.FindChild("tfCarName").GetComponent<UITextField>().text = m_locale.GetLocaleString(gameData.carName.ToString());

        // Each bar gets the coin cost of its next step, priced by the economy with the same stat
        // keys the button handler uses.
        float cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "acceleration");
        FillInfoBar(infoBars[0], carData.acceleration, gameData.minAcceleration, gameData.maxAcceleration, carData.owned, carData.locked, false, cost);
        cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "maxSpeed");
        FillInfoBar(infoBars[1], carData.maxSpeed, gameData.minMaxSpeed, gameData.maxMaxSpeed, carData.owned, carData.locked, false, cost);
        cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "resistance");
        FillInfoBar(infoBars[2], carData.resistance, gameData.minResistance, gameData.maxResistance, carData.owned, carData.locked, false, cost);
        cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "turboSpeed");
        FillInfoBar(infoBars[3], carData.turboSpeed, gameData.minTurboSpeed, gameData.maxTurboSpeed, carData.owned, carData.locked, false, cost);

        // All overlays and the locker button are cleared first, so only the branch chosen below
        // turns one back on.
        comingSoonPanel.SetActive(false);

        parkingLotLocker.SetActive(false);
        parkingLotLockerWeb.SetActive(false);
        parkingLotLockerXP.SetActive(false);
        parkingLotLockedButton.SetActive(true); //add this to fix all issues with the button along the garage
        parkingLotLockedButton.SetActive(false);
                
        StatsPanel.gameObject.SetActive(false);
        StatsPanel.gameObject.SetActive(true);

        // Only a locked set gets an overlay, and then the stats panel is hidden whichever overlay
        // is chosen.
        if (PlayerPersistentData.Instance.IsParkingLotLocked(currentSetIndex))
        {
            if (m_garage.IsComingSoonActive(currentSetIndex))
            {
                comingSoonPanel.SetActive(true);
            }
            else
            {
				if (m_garage.IsTierBlockedByXP(currentSetIndex) && !m_garage.CheckTierLockedByXP(currentSetIndex))
                {
                    parkingLotLockerXP.transform.FindChild("tfXPTitle").GetComponent<UITextField>().text = m_locale.GetLocaleString("unlock_tier_prefix");
                    // The level threshold for this set is shown as a plain float ToString.
                    parkingLotLockerXP.transform.FindChild("tfXP").GetComponent<UITextField>().text = playerLevelToUnlockTiers[currentSetIndex].ToString();
                    parkingLotLockerXP.transform.FindChild("tfXPText").GetComponent<UITextField>().text = m_locale.GetLocaleString("unlock_tier_postfix");

					parkingLotLockerXP.transform.FindChild("tfBuyFor").GetComponent<UITextField>().text = m_locale.GetLocaleString("or_buy_for"); 
					// The level-gated tier can also be bought outright; the button always shows
					// the diamond icon, never the coin.
					float buyPrice = tiersBuyFor[currentSetIndex];
					// With a price of zero or below, the buy button is hidden.
					if (buyPrice > 0f)
					{
						parkingLotBuyForButton.SetActive(true);
						parkingLotBuyForButton.transform.FindChild("coin").gameObject.SetActive(false);
						parkingLotBuyForButton.transform.FindChild("diamond").gameObject.SetActive(true);
						parkingLotBuyForButton.transform.FindChild("tfTextfield").GetComponent<UITextField>().text = buyPrice.ToString();
					}
					else
					{
						parkingLotBuyForButton.SetActive(false);
					}
                    
                    parkingLotLockerXP.SetActive(true);
                }
                else
                {
                    parkingLotLocker.SetActive(true);
                }
            }
            StatsPanel.gameObject.SetActive(false);

            // Set 0 never shows the purchase button; other sets hide the arrow buttons and, only
            // when the generic locker ended up visible, show its price.
            if (currentSetIndex > 0)
            {
                m_uiRoot.ShowArrowsButtons(false);
                if(parkingLotLocker.activeInHierarchy)
                {
                    parkingLotLockedButton.SetActive(true);
                
				    // Tier currency picks the icon: FirstCurrency shows the coin, SecondCurrency
				    // the diamond, and any other value shows neither.
				    PriceData.CurrencyType currency = OnTheRunDataLoader.Instance.GetTiersCurrencies()[currentSetIndex];
				    parkingLotLockedButton.transform.FindChild("coin").gameObject.SetActive(currency == PriceData.CurrencyType.FirstCurrency);
				    parkingLotLockedButton.transform.FindChild("diamond").gameObject.SetActive(currency == PriceData.CurrencyType.SecondCurrency);

                    parkingLotLockedButton.GetComponentInChildren<UITextField>().text = string.Empty + m_uiRoot.FormatTextNumber(PlayerPersistentData.Instance.GetParkingLotCost(currentSetIndex));
                }
            }
            else
            {
                parkingLotLockedButton.SetActive(false);
            }
        }

        CarTimer.gameObject.SetActive(false);

        // A rented car shows the timer and skips the text setup; a locked car gets the long unlock
        // text built from localized pieces, its diamond cost and unlock level.
        if (carData.IsRented)
        {
            CarTimer.Show(m_garage, carData);
        }
        else if (carData.locked)
        {
            unlockCarText.text = m_locale.GetLocaleString("buy_for") + " " + carData.cost + " " + m_locale.GetLocaleString("diamonds") + " " + m_locale.GetLocaleString("or") + " " + m_locale.GetLocaleString("unlock_specials_prefix") + " " + carData.unlockAtLevel + " " + m_locale.GetLocaleString("buy_with_coins_postfix");
        }
        else
        {
            buyCarText.text = m_locale.GetLocaleString("buy_car");
        }

        // At most one text shows: buyCarText for an unlocked, unowned, unrented car, unlockCarText
        // for a locked one; an owned or rented car shows neither.
        buyCarText.gameObject.SetActive(!carData.locked && !carData.owned && !carData.IsRented);
        unlockCarText.gameObject.SetActive(carData.locked && !carData.owned && !carData.IsRented);
    }

    /// <summary>
    /// Draws one stat row in three ranges of one-based barElement children and sets up its upgrade
    /// button; carLockedByDaily is not read here.
    /// </summary>
    public void FillInfoBar(Transform parent, int value, int minValue, int maxValue, bool carOwned, bool carLockedByDaily, bool forceEmpty = false, float upgradeCost = 0)
    {
        if (m_uiRoot == null)
        {
            m_uiRoot = Manager<UIRoot>.Get();
        }


        // Called once per bar, so a full UpdateCarInfo calls it four times.
        m_garage.DestroyBarElements();

        GameObject bar = parent.FindChild("Bar").gameObject;
        GameObject buttonUpgrade = parent.FindChild("GreenButtonSquare").gameObject;
        GameObject maxLabel = parent.FindChild("tfMaxed").gameObject;

        maxLabel.GetComponent<UITextField>().text = Singleton<Localizator>.Instance.GetLocaleString("maxed");

        // The button and the maxed label are toggled to run their disable and enable callbacks;
        // the label ends hidden until the maxed case below.
        buttonUpgrade.SetActive(false);
        buttonUpgrade.SetActive(true);

        maxLabel.SetActive(false);
        maxLabel.SetActive(true);
        maxLabel.SetActive(false);

        // Elements below minValue are the base level and always show full, even with forceEmpty.
        for (int i = 0; i < minValue; i++)
        {
            Transform barElement = bar.transform.FindChild("barElement" + (i + 1));

            barElement.FindChild("empty").gameObject.SetActive(false);
            barElement.FindChild("full").gameObject.SetActive(true);
        }

        //// Paint from minValue to maxValue
        for (int i = minValue; i < maxValue; i++)
        {
            bool isEmpty = true;
            Transform barElement = bar.transform.FindChild("barElement" + (i + 1));

            if (i + 1 <= value)
            {
                isEmpty = false;
            }

            Transform emptyElement = barElement.FindChild("empty");
            emptyElement.gameObject.SetActive(isEmpty || forceEmpty);

            barElement.FindChild("full").gameObject.SetActive(!isEmpty && !forceEmpty);
        }

        // Slots past this stat's maximum show neither state, so shorter stats look shorter.
        for (int i = maxValue; i < bar.transform.childCount; i++)
        {
            Transform barElement = bar.transform.FindChild("barElement" + (i + 1));

            barElement.FindChild("empty").gameObject.SetActive(false);
            barElement.FindChild("full").gameObject.SetActive(false);
        }

        //upgrade button configure
        Transform price = buttonUpgrade.transform.FindChild("tfPrice");
        // The price label is optional; the cast truncates, so a cost of 149.9 shows as 149.
        if (price != null)
        {
            UITextField textPrice = price.GetComponent<UITextField>();
            textPrice.text = m_uiRoot.FormatTextNumber((int)upgradeCost);
            textPrice.ApplyParameters();
        }

        // Upgrade is enabled only for an owned car whose value is below both the stat maximum and
        // the element count.
        if (bar.transform.childCount > value && value < maxValue && carOwned)
        {
            UIButton button = buttonUpgrade.GetComponent<UIButton>();
            button.State = UIButton.StateType.Normal;
            buttonUpgrade.GetComponent<UIButtonsColorModified>().SendMessage("UIButtonTextColor_OnEnable", button, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            UIButton button = buttonUpgrade.GetComponent<UIButton>();
            button.State = UIButton.StateType.Deactivated;
            buttonUpgrade.GetComponent<UIButtonsColorModified>().SendMessage("UIButtonTextColor_OnDisable", button);

            // At the maximum the button is removed and the maxed label shown; for an unowned car
            // below maximum the button stays visible but deactivated.
            if (value >= maxValue)
            {
                buttonUpgrade.SetActive(false);
                maxLabel.SetActive(true);
            }
        }


    }


    // ================================================

    private void Signal_OnStatButtonPressed(UIButton button)
    {
        if (m_uiRoot == null)
        {
            m_uiRoot = Manager<UIRoot>.Get();
        }

        Singleton<OnTheRunInterfaceSounds>.Instance.PlayGeneralInterfaceSound(OnTheRunInterfaceSounds.InterfaceSoundsType.Click);

        // The pressed button's parent is the stat row, so its position in infoBars gives the stat
        // index.
        int index = Array.IndexOf(infoBars, button.transform.parent);

        OnTheRunGameplay.CarId carId = m_garage.CurrentCarId;

        PlayerPersistentData.PlayerData carData = PlayerPersistentData.Instance.GetPlayerData(carId);
        float cost = 0;
        switch (index)
        {
            case 0:
                cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "acceleration");
    
                break;

            case 1:
                cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "maxSpeed");

                break;

            case 2:
                cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "resistance");

                break;
            case 3:
                cost = Singleton<OnTheRunEconomy>.Instance.GetCarUpgradeCost(carData, "turboSpeed");

                break;
        }

        // Upgrades are always paid in FirstCurrency, which is also what the currency bar refreshes
        // at the end.
        bool isPossiblePurchase = PlayerPersistentData.Instance.CanAfford(PriceData.CurrencyType.FirstCurrency, cost);

        if (isPossiblePurchase)
        {
            // The next step's element name is the new level, since elements are one-based: a stat
            // at 3 lights barElement4.
            int increasedValue = carData.GetStatAmountByIndex(index) + 1;

            Transform nextBar = infoBars[index].FindChild("Bar/barElement" + increasedValue);

            // The effect plays at that element before the stat changes; the redraw below fills it.
            m_garage.PlayBarElementEffect(nextBar.position);

            PlayerPersistentData.Instance.BuyItem(PriceData.CurrencyType.FirstCurrency, cost, false);

            // The increment goes to the record in CarList, which SaveCars then writes.
            PlayerPersistentData.PlayerData carPersistentData = PlayerPersistentData.Instance.CarList[carId];

            switch (index)
            {
                case 0:
                    carPersistentData.acceleration++;
        
                    break;

                case 1:
                    carPersistentData.maxSpeed++;
            
                    break;

                case 2:
                    carPersistentData.resistance++;
               
                    break;

                case 3:
                    carPersistentData.turboSpeed++;     

                    break;

            }


            // Counts stats that now equal their maximum; if acceleration, max speed and turbo are
            // maxed but resistance is one short, the count is 3 and no event fires.
            int statMaxedOutCount = 0;
            for(int i = 0; i < infoBarNum; i++)
            {
                PlayerGameData gameData = m_garage.CurrentGameData;

                switch (i)
                {
                    case 0:
                        if (carPersistentData.acceleration == gameData.maxAcceleration)
                        {
                            statMaxedOutCount++;
                        }
                        break;

                    case 1:
                        if (carPersistentData.maxSpeed == gameData.maxMaxSpeed)
                        {
                            statMaxedOutCount++;
                        }
                        break;

                    case 2:
                        if (carPersistentData.resistance == gameData.maxResistance)
                        {
                            statMaxedOutCount++;
                        }
                        break;

                    case 3:
                        if (carPersistentData.turboSpeed == gameData.maxTurboSpeed)
                        {
                            statMaxedOutCount++;
                        }
                        break;
                }
            }

            // The event fires only when all four stats are at their maximum after this purchase.
            if (statMaxedOutCount == infoBarNum)
            {
                // lets put here the achievement for maxing out the cars
                Singleton<OnTheRunAchievements>.Instance.AchievementEvent(eAchievementType.MAX_OUT_CAR);
            }
        }
        else
        {
            // Without enough coins nothing is charged or raised; only the money popup shows.
            m_uiRoot.ShowWarningPopup(UICurrencyPopup.ShopPopupTypes.Money);
        }

        // Saving and redrawing run on both branches, so a failed purchase still saves and
        // refreshes the panel.
        PlayerPersistentData.Instance.Save(true);
        PlayerPersistentData.Instance.SaveCars();

        // The redraw picks up the new stat level and the next step's cost.
        UpdateCarInfo();

        // The coin total shown in the currency bar is refreshed after the charge.
        m_uiRoot.transform.FindChild("CurrencyBar").GetComponent<UICurrencyBarItem>().UpdateTotalCoinsValue();
    }
}
