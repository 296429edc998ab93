// Plain stand-in for the TrimcoSDK rewarded-video service: no rewarded video is ever ready, so none is shown.
using UnityEngine;

public class TrimcoSDK
{
    static TrimcoSDK instance;
    public static TrimcoSDK Instance() { return instance ?? (instance = new TrimcoSDK()); }
    public bool IsRewardUnityVideoAdReady() { return false; }
    public void WatchRewardUnityVideoAd(TrimcoComponent listener) { Debug.Log("No rewarded video ready"); }
}

public class TrimcoComponent : MonoBehaviour
{
    public virtual void OnUnityVideoAdCompleted() { }
}
