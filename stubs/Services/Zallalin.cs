// Plain stand-in for the ZallalinSDK ad and billing service: interstitial requests are recorded and shown
// nowhere; BillItem answers unpaid and never calls BuySucceeded (only the store's success, which a test
// plays by calling BuySucceeded itself, would).
using System.Collections.Generic;
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance;
    public static ZallalinSDK Instance() { return instance ?? (instance = new ZallalinSDK()); }

    public int priority;
    public bool interstitialsClosed;
    public readonly List<string> interstitialRequests = new List<string>();
    public readonly List<string> billRequests = new List<string>();

    public void change_priority(int value) { priority = value; }
    public void ShowInterstisialAdmob(string placement)
    {
        if (!interstitialsClosed) interstitialRequests.Add(placement);
    }
    public void BillItem(ZallalinComponent buyer, string key)
    {
        billRequests.Add(key);
        Debug.Log("Billing " + key + ": unpaid");
    }
    public void CloseAdMobeInterstitialAllTheTime() { interstitialsClosed = true; }
}

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}
