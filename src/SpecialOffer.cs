using UnityEngine;

/// <summary>
/// Offers the special-offer panel (its SpecialOfferButton buys it).
/// </summary>
public class SpecialOffer : MonoBehaviour
{
    public string panelTweenName = "SpecialPanel";

    public void Init()
    {
        UITween.ShowTween(panelTweenName);
    }
}
