/*
 * Counts down a rented car's remaining time once per second in a text field, then tells the garage
 * page to end the rental. Show must run first to store the page and data, parse the end time and
 * start the coroutine; disabling the object stops it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UICarGarageTimer : MonoBehaviour
{
    private UITextField m_textField;

    private PlayerPersistentData.PlayerData playerData;
    
    private DateTime m_endTime;

    private UIGaragePage m_page;

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void Show(UIGaragePage page, PlayerPersistentData.PlayerData _playerData)
    {
        m_page = page;
        playerData = _playerData;

        // If parsing fails, m_endTime stays DateTime.MinValue, so the loop is skipped and
        // RentOffCar runs at once.
        DateTime.TryParse(playerData.rentedEndTime, out m_endTime);

        gameObject.SetActive(true);
        
        if(m_textField == null)
        {
            m_textField = GetComponent<UITextField>();
        }
        StartCoroutine(StartTimer());
    }
    
    IEnumerator StartTimer()
    {
        TimeSpan span = m_endTime - DateTime.UtcNow;
        while (span.TotalSeconds > 0)
        {
            span = m_endTime - DateTime.UtcNow;
            if (span.TotalSeconds > 0) {

                m_textField.text = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
                yield return new WaitForSeconds(1);
            }
        }

        m_page.RentOffCar(playerData);
    }
}
