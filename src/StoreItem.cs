using UnityEngine;

/// <summary>
/// A store product button, bought through the billing service; a bought boat product unlocks boat
/// targetNumber.
/// </summary>
public class StoreItem : ZallalinComponent
{
    public string goodId;
    public int targetNumber;

    public void OnBuy()
    {
        ZallalinSDK.Instance().BillItem(this, goodId);
    }

    public override void BuySucceeded()
    {
        GarageControl.GetInstance().UnlockCurrentBoatSuccessed(targetNumber, true);
    }
}
