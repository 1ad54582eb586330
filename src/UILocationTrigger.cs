/*
 * Turns a location button press into a location id and forwards it to the active page, unless that
 * tier is marked coming soon.
 */
using UnityEngine;
using System.Globalization;

[AddComponentMenu("OnTheRun/UILocationTrigger")]
public class UILocationTrigger : MonoBehaviour {


    void Signal_OnLocationButtonPressed(UIButton button)
    {
        // Reads only the one digit after "location" in the button name, so "location3" gives 3.
        int locationId = int.Parse(button.name.Substring("location".Length, 1), CultureInfo.InvariantCulture);

        bool[] tierComingSoon = OnTheRunDataLoader.Instance.GetTiersComingSoon();
        // Ids start at 1, so location 1 checks index 0.
        if (tierComingSoon[locationId - 1])
        {
            return;
        }

        Manager<UIManager>.Get().ActivePage.SendMessage("OnLocationReleased", locationId);
    }

}
