/*
 * A lazily created singleton that reads the remove-ads flag from PlayerPrefs whenever asked, so it
 * keeps no copy of that flag. Menus register through AddUIAdjustmenu and are laid out at once.
 * SetHasBuyRemoveAds saves the flag, turns off interstitials, and lays out every registered menu
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the ad SDK: the remove-ads state (kept in PlayerPrefs) and the menus laid out for it.
/// </summary>
public class ZallalinSDKManager
{
    public const string hasRemoveAdsKey = "HasRemoveAds";
    private static ZallalinSDKManager instance;
    public List<RemoveAdUImenuAdjustMent> menus = new List<RemoveAdUImenuAdjustMent>();
    public int currentLastLevel;

    public static ZallalinSDKManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ZallalinSDKManager();
            // A purchase stored in an earlier session takes effect as soon as the manager is first
            // used.
            if (instance.HasRemoveAds())
            {
                ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
            }
        }
        return instance;
    }

    public bool HasRemoveAds()
    {
        // Only a stored 1 counts as removed; a missing key reads as 0.
        return PlayerPrefs.GetInt(hasRemoveAdsKey, 0) == 1;
    }

    public void AddUIAdjustmenu(RemoveAdUImenuAdjustMent menu)
    {
        // Registering the same menu twice keeps a single entry but still lays it out again.
        if (!menus.Contains(menu))
        {
            menus.Add(menu);
        }
        Layout(menu);
    }

    public void SetHasBuyRemoveAds()
    {
        PlayerPrefs.SetInt(hasRemoveAdsKey, 1);
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        // Entries comparing equal to null are dropped first, so only the remaining menus are laid
        // out.
        menus.RemoveAll(menu => menu == null);
        foreach (RemoveAdUImenuAdjustMent menu in menus)
        {
            Layout(menu);
        }
    }

    public void SetCurrentLastLevel(int level)
    {
        currentLastLevel = level;
    }

    void Layout(RemoveAdUImenuAdjustMent menu)
    {
        if (HasRemoveAds())
        {
            menu.SetHasRemoveAdsStateMenu();
        }
        else
        {
            menu.SetNormalStateMenu();
        }
    }
}
