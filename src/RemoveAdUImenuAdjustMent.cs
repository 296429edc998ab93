/*
 * The base for menus that lay themselves out again when ad removal is bought; subclasses supply
 * Start and both state layouts.
 */
using UnityEngine;
public abstract class RemoveAdUImenuAdjustMent : MonoBehaviour
{
    public abstract void Start();
    public abstract void SetNormalStateMenu();
    public abstract void SetHasRemoveAdsStateMenu();
}
