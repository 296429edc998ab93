using UnityEngine;

public class SpecialOfferButton : ZallalinComponent
{
    public string key;
    public int AddCoin;
    public bool removeAd;

    public void ClickBuy()
    {
        ZallalinSDK.Instance().BillItem(this, key);
    }

    /// <summary>
    /// Coins are granted before the ads are closed, and the panel is hidden last.
    /// </summary>
    public override void BuySucceeded()
    {
        Main.GetSingle().GainCoin(AddCoin, true);
        Debug.Log("BuyOK");
        // Only offers marked removeAd remove the ads: saved, interstitials stopped, menus laid out again.
        if (removeAd)
        {
            ZallalinSDKManager.GetInstance().SetHasBuyRemoveAds();
        }
        UITween.HideTween("SpecialPanel");
    }
}
