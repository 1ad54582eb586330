// The host's part: builds the objects that the game's scenes would hold, with the game's own
// pages, popups and managers, as a scene file would before the engine wakes them.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each stat bar gets this many elements, numbered from 1.
    /// </summary>
    const int BAR_ELEMENTS = 10;

    /// <summary>
    /// The active flag is set before parenting. A null parent leaves the object at the scene's top
    /// level, where GameObject.Find can reach it by name.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Returns the added component; the new object itself is reached through its gameObject.
    /// </summary>
    static T Child<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Child(parent, name, active).AddComponent<T>();
    }

    static UITextField Text(GameObject parent, string name, string text = "")
    {
        var field = Child<UITextField>(parent, name);
        field.text = text;
        return field;
    }

    /// <summary>
    /// message is the signal name the button carries. When a label is given, a "tfText" child holds
    /// it. Callers that need the text field pass no label and add "tfText" themselves.
    /// </summary>
    static UIButton Button(GameObject parent, string name, string message, string label = null)
    {
        var button = Child<UIButton>(parent, name);
        button.message = message;
        if (label != null)
            Text(button.gameObject, "tfText", label);
        return button;
    }

    /// <summary>A button with coin and diamond icons and its price text.</summary>
    static UIButton PriceButton(GameObject parent, string name, string message, string textName)
    {
        // The caller names the price text: the parking-lot buttons use "tfTextfield" and the video
        // panel uses "tfText".
        var button = Button(parent, name, message);
        Child(button.gameObject, "coin");
        Child(button.gameObject, "diamond");
        Text(button.gameObject, textName);
        return button;
    }

    /// <summary>
    /// Popups are built inactive and stay hidden until something shows them.
    /// </summary>
    static UIPopup Popup(GameObject parent, string name)
    {
        return Child<UIPopup>(parent, name, false);
    }

    /// <summary>
    /// Builds the interface, wakes it and shows the start page; returns its root.
    /// </summary>
    public static UIRoot Build()
    {
        var ui = new GameObject("UI");
        // The UI root stays inactive while it is built, so its components and those under it are
        // not woken while their fields are unset. Activating it near the end wakes them with every
        // reference in place.
        ui.SetActive(false);
        var root = ui.AddComponent<UIRoot>();
        var manager = ui.AddComponent<UIManager>();

        // The currency bar is created active under the UI, with its two text fields held in its
        // own fields.
        var bar = Child<UICurrencyBarItem>(ui, "CurrencyBar");
        bar.tfCoins = Text(bar.gameObject, "tfCoins");
        bar.tfDiamonds = Text(bar.gameObject, "tfDiamonds");

        var start = BuildStartPage(ui);
        var garage = BuildGaragePage(ui);
        // The two pages reference each other, so each can reach the other.
        start.garagePage = garage;
        garage.startPage = start;
        // Looked up by name, so BuildGaragePage must have made an "Arrows" child directly under
        // the garage page.
        root.arrowsButtons = garage.transform.FindChild("Arrows").gameObject;

        start.secondTierPopup = Popup(ui, "SecondTierPopup");
        // The popup's behaviour and its enter and exit animations are added to the same inactive
        // object that the UIPopup sits on.
        var secondTier = start.secondTierPopup.gameObject.AddComponent<UIPlaySecondTierPopup>();
        start.secondTierPopup.gameObject.AddComponent<UIEnterExitAnimations>();
        secondTier.txtMessage = Text(secondTier.gameObject, "tfMessage");
        // The button gets no label, so the Text call adds its only "tfText" child, and the popup
        // keeps that field to set the button's text.
        secondTier.txtBtnOK = Text(Button(secondTier.gameObject, "OkButton", "Signal_OnOkRelease").gameObject, "tfText");
        secondTier.txtBtnCancel = Text(Button(secondTier.gameObject, "CancelButton", "Signal_OnCancelRelease").gameObject, "tfText");
        // The background starts hidden and is shown when the popup is opened.
        secondTier.trBackground = Child(secondTier.gameObject, "Background", false).transform;

        start.socialLoginPopup = Popup(ui, "SocialLoginPopup");
        var login = start.socialLoginPopup.gameObject.AddComponent<UISocialRequestLoginPopup>();
        // The reward panel is active inside the popup, so its texts show whenever the popup shows.
        login.panelReward = Child(login.gameObject, "PanelReward");
        login.btnLoginVK = Button(login.gameObject, "LoginVKButton", "Signal_OnLoginVKRelease");
        login.tfBtnLoginVK = Text(login.btnLoginVK.gameObject, "tfText");
        login.btnLoginFB = Button(login.gameObject, "LoginFBButton", "Signal_OnLoginFBRelease");
        login.tfBtnLoginFB = Text(login.btnLoginFB.gameObject, "tfText");
        login.tfTitleReward = Text(login.panelReward, "tfTitle");
        login.tfDescription1Reward = Text(login.panelReward, "tfDescription1");
        login.tfDescription2Reward = Text(login.panelReward, "tfDescription2");
        login.tfDescription3Reward = Text(login.panelReward, "tfDescription3");
        // The skip button is not kept in any field. It is reached only through its signal, or by
        // tapping "UI/SocialLoginPopup/SkipButton".
        Button(login.gameObject, "SkipButton", "Signal_OnSkipRelease", "Skip");
        login.bg_gradient = Child(login.gameObject, "BgGradient", false).transform;

        start.moneyRemindPopup = Popup(ui, "MoneyRemindPopup");
        var remind = start.moneyRemindPopup.gameObject.AddComponent<UIMoneyRemindPopup>();
        remind.txtTitle = Text(remind.gameObject, "tfTitle");
        remind.txtPrice = Text(remind.gameObject, "tfPrice");
        remind.txtBtnGoShop = Text(Button(remind.gameObject, "GoShopButton", "Signal_OnGoToShop").gameObject, "tfText");
        Button(remind.gameObject, "SkipButton", "Signal_OnSkipRelease", "Skip");

        // The currency popup belongs to the root, not to the start page, with a close button
        // labelled "Close".
        root.currencyPopup = Popup(ui, "CurrencyPopup");
        var shop = root.currencyPopup.gameObject.AddComponent<UICurrencyPopup>();
        shop.txtTitle = Text(shop.gameObject, "tfTitle");
        Button(shop.gameObject, "CloseButton", "Signal_OnCloseRelease", "Close");

        // The loading popup is a plain object with no UIPopup, held by the root, built inactive,
        // and holding fixed "Loading..." text.
        root.loadingPopup = Child(ui, "LoadingPopup", false);
        Text(root.loadingPopup, "tfText", "Loading...");

        // Waking the interface comes before GoToPage, so the start page's components have run
        // their wake-up step before the manager shows it.
        ui.SetActive(true);
        manager.GoToPage(start.gameObject);
        return root;
    }

    static UIStartPage BuildStartPage(GameObject ui)
    {
        var start = Child<UIStartPage>(ui, "StartPage");
        // The start page also carries a UILocationTrigger on the same object.
        start.gameObject.AddComponent<UILocationTrigger>();
        // Three locations; the loop makes location1 to location3 and stores each one's mark.
        start.locationMarks = new UIMark[3];
        for (int i = 0; i < start.locationMarks.Length; i++)
        {
            var location = Button(start.gameObject, "location" + (i + 1), "Signal_OnLocationButtonPressed");
            var mark = Child(location.gameObject, "Mark");
            // Only the first location starts marked. For i = 1, "location2/Mark/active" is off and
            // "location2/Mark/inactive" is on.
            Child(mark, "active", i == 0);
            Child(mark, "inactive", i != 0);
            start.locationMarks[i] = mark.AddComponent<UIMark>();
        }
        Button(start.gameObject, "GarageButton", "Signal_OnGarageRelease", "Garage");
        start.tfSocialFriendsButton = Text(Button(start.gameObject, "SocialButton", "Signal_OnSocialRelease").gameObject, "tfText");
        return start;
    }

    static UIGaragePage BuildGaragePage(GameObject ui)
    {
        // The garage page is built inactive; only the start page is shown first.
        var garage = Child<UIGaragePage>(ui, "GaragePage", false);
        var arrows = Child(garage.gameObject, "Arrows");
        Button(arrows, "ArrowLeft", "Signal_OnArrowLeftRelease", "<");
        Button(arrows, "ArrowRight", "Signal_OnArrowRightRelease", ">");
        Button(garage.gameObject, "BackButton", "Signal_OnBackRelease", "Back");

        var panel = Child<UIGarageInfoPanel>(garage.gameObject, "InfoPanel");
        garage.infoPanel = panel;
        var stats = Child(panel.gameObject, "StatsPanel");
        Text(stats, "tfCarName");
        // Four stat items, CarInfoItem1 to CarInfoItem4, each with a description, a bar, an
        // upgrade button and a "maxed" text.
        for (int i = 1; i <= 4; i++)
        {
            var item = Child(stats, "CarInfoItem" + i);
            Text(item, "tfDescription");
            var bar = Child(item, "Bar");
            for (int e = 1; e <= BAR_ELEMENTS; e++)
            {
                var element = Child(bar, "barElement" + e);
                // x is the element number and y the item number, so the third element of item 2
                // sits at (3, 2, 0).
                element.transform.position = new Vector3(e, i, 0);
                Child(element, "empty");
                Child(element, "full");
            }
            var upgrade = Button(item, "GreenButtonSquare", "Signal_OnStatButtonPressed");
            // The upgrade button also carries a UIButtonsColorModified and a "tfPrice" text next
            // to its own components.
            upgrade.gameObject.AddComponent<UIButtonsColorModified>();
            Text(upgrade.gameObject, "tfPrice");
            Text(item, "tfMaxed");
        }
        // The coming-soon and locked panels all start hidden; each holds its own parts.
        Text(Child(panel.gameObject, "ComingSoon", false), "tfText", "Coming soon");
        // PriceButton is given a new inactive "ParkingLotLocked" object as its parent, so its buy
        // button is hidden with that panel.
        PriceButton(Child(panel.gameObject, "ParkingLotLocked", false), "BuyParkingLotButton", "Signal_OnBuyParkingLotRelease", "tfTextfield");
        Child(panel.gameObject, "ParkingLotLockedWeb", false);
        var lockedXP = Child(panel.gameObject, "ParkingLotLockedXP", false);
        Text(lockedXP, "tfXPTitle");
        Text(lockedXP, "tfXP");
        Text(lockedXP, "tfXPText");
        Text(lockedXP, "tfBuyFor");
        // The XP-locked panel has its own "BuyParkingLotButton", so two buttons share that name
        // under different panels.
        PriceButton(lockedXP, "BuyParkingLotButton", "Signal_OnBuyParkingLotRelease", "tfTextfield");
        panel.buyCarText = Text(panel.gameObject, "tfBuyCar");
        panel.unlockCarText = Text(panel.gameObject, "tfUnlockCar");
        // The car timer starts hidden, and a UITextField is added to the timer's own object to
        // hold its text.
        panel.CarTimer = Child<UICarGarageTimer>(panel.gameObject, "CarTimer", false);
        panel.CarTimer.gameObject.AddComponent<UITextField>();

        var video = Child<UICarForVideoPanel>(garage.gameObject, "CarForVideoPanel", false);
        garage.carForVideoPanel = video;
        video.gameObject.AddComponent<UIEnterExitAnimations>();
        video.btnPlay = Button(video.gameObject, "PlayButton", "Signal_OnPlayVideoRelease");
        video.txtBtnPlay = Text(video.btnPlay.gameObject, "tfText");
        video.btnBuy = PriceButton(video.gameObject, "BuyButton", "Signal_OnBuyCarRelease", "tfText");
        // PriceButton returns the button, not its text. The field is found by name, which works
        // only because "tfText" was passed as the text's name.
        video.txtBtnBuy = video.btnBuy.transform.FindChild("tfText").GetComponent<UITextField>();
        video.txtOr = Text(video.gameObject, "tfOr");
        video.StarObject = Child(video.gameObject, "Star");
        video.txtStar = Text(video.StarObject, "tfStar");
        // Both lock animations start hidden.
        video.LockAnimationUnlock = Child(video.gameObject, "LockAnimationUnlock", false);
        video.LockAnimationBump = Child(video.gameObject, "LockAnimationBump", false);
        return garage;
    }

    /// <summary>
    /// What the game's test scene holds beside the interface: TestIAV, and TestSendMessage with the
    /// object tagged "Sounds" that carries TestSendMessageInstance.
    /// </summary>
    public static void AddTestObjects()
    {
        // The test objects sit at the scene's top level, outside the UI.
        new GameObject("TestIAV").AddComponent<TestIAV>();
        var sounds = new GameObject("Sounds");
        // The "Sounds" object gets its tag and its TestSendMessageInstance before TestSendMessage
        // is created.
        sounds.tag = "Sounds";
        sounds.AddComponent<TestSendMessageInstance>();
        new GameObject("TestSendMessage").AddComponent<TestSendMessage>();
    }
}
