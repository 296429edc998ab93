using System;
using UnityEngine;

/// <summary>
/// The daily bonus panel: one bonus a day, paid from the chosen DayBonusItem. The day it was taken is
/// kept in PlayerPrefs.
/// </summary>
public class DailyBonusCtrl : MonoBehaviour
{
    public const string dailyBonusDateKey = "DailyBonusDate";
    public DayBonusItem[] items = new DayBonusItem[0];

    public static bool IsGot()
    {
        return PlayerPrefs.GetString(dailyBonusDateKey, string.Empty) == Today();
    }

    static string Today()
    {
        return DateTime.Today.ToString("yyyy-MM-dd");
    }

    void Start()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].setMoneyRandom();
        }
    }

    public void TakeBonus(int index)
    {
        if (IsGot())
        {
            return;
        }
        DayBonusItem item = items[index];
        item.isGained = true;
        if (item.mark != null)
        {
            item.mark.SetActive(true);
        }
        PlayerPrefs.SetString(dailyBonusDateKey, Today());
        Main.GetSingle().GainCoin(item.money);
        gameObject.SetActive(false);
    }
}
