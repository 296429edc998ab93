using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boat prices, names, store products and the player's progress with each boat. Boat 0 is always
/// unlocked; unlocks and levels persist in PlayerPrefs under PlayPrefKeys.racerUnlock and
/// engineCurrentLevel followed by the boat index.
/// </summary>
public class BoatUnlockPrices : MonoBehaviour
{
    private static BoatUnlockPrices _instance;

    public List<int> boatUnlockCoins = new List<int>();
    public List<bool> boatUnlockFlag = new List<bool>();
    public List<string> priceUnlock = new List<string>();
    public List<string> priceGoodId = new List<string>();
    public List<string> boatNames = new List<string>();
    public List<int> boatLevels = new List<int>();
    public int upgradeprice = 2000;
    public int maxBoatLevel = 5;
    public int deathCount;
    public int deathsBeforeBoatTip = 3;

    public static BoatUnlockPrices GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/BoatUnlockPrices"))).GetComponent<BoatUnlockPrices>();
            GameObject.DontDestroyOnLoad(_instance.gameObject);
            _instance.LoadBoatData();
        }
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void LoadBoatData()
    {
        boatUnlockFlag.Clear();
        boatLevels.Clear();
        for (int i = 0; i < boatUnlockCoins.Count; i++)
        {
            boatUnlockFlag.Add(i == 0 || PlayerPrefs.GetInt(PlayPrefKeys.racerUnlock + i, 0) == 1);
            boatLevels.Add(PlayerPrefs.GetInt(PlayPrefKeys.engineCurrentLevel + i, 1));
        }
    }

    public int getBoatLevel(int boatIndex)
    {
        return boatLevels[boatIndex];
    }

    public void setBoatLevel(int boatIndex, int level)
    {
        boatLevels[boatIndex] = Mathf.Clamp(level, 1, maxBoatLevel);
        PlayerPrefs.SetInt(PlayPrefKeys.engineCurrentLevel + boatIndex, boatLevels[boatIndex]);
    }

    public void UnlockBoat(int boatIndex)
    {
        boatUnlockFlag[boatIndex] = true;
        PlayerPrefs.SetInt(PlayPrefKeys.racerUnlock + boatIndex, 1);
    }

    /// <summary>
    /// The first locked boat the coins can buy, or -1.
    /// </summary>
    public int HasEnouthCashToBuyNewBoat(int coin)
    {
        for (int i = 0; i < boatUnlockFlag.Count; i++)
        {
            if (!boatUnlockFlag[i] && coin >= boatUnlockCoins[i])
            {
                return i;
            }
        }
        return -1;
    }

    public string GetBoatName(int boatIndex)
    {
        return boatNames[boatIndex];
    }

    /// <summary>
    /// Counts a lost race; every deathsBeforeBoatTip losses, while a boat is still locked, it is time to
    /// suggest a new boat.
    /// </summary>
    public bool RecordDeath()
    {
        deathCount++;
        if (deathCount >= deathsBeforeBoatTip && boatUnlockFlag.Contains(false))
        {
            deathCount = 0;
            return true;
        }
        return false;
    }
}
