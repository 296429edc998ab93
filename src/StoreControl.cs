using UnityEngine;

/// <summary>
/// The store panel, opened over the current screen from the "Prefab/Store" view: coin products bought
/// through billing (SpecialOfferButton) and a close button wired to CloseStore.
/// </summary>
public class StoreControl : MonoBehaviour
{
    private static StoreControl _instance;
    public System.Action closeCallback;

    public static void ShowStore(System.Action closeCallback = null)
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(Resources.Load("Prefab/Store"))).GetComponent<StoreControl>();
            GameObject window = GameObject.Find("FWindow");
            if (window != null)
            {
                _instance.transform.SetParent(window.transform, false);
            }
        }
        _instance.closeCallback = closeCallback;
    }

    public void CloseStore()
    {
        System.Action callback = closeCallback;
        closeCallback = null;
        Destroy(gameObject);
        _instance = null;
        GameCoins.ToggleAllAddCoinButton(true);
        if (callback != null)
        {
            callback();
        }
    }
}
