/*
 * Each display writes Main's coin count once in Start and never refreshes itself, so
 * FreshCoinCount must be called after the count changes. The static methods search the scene for
 * displays at call time, and FindObjectsOfType returns only active ones.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin display; every display shows Main's coins.
/// </summary>
public class GameCoins : MonoBehaviour
{
    public Text coinText;
    public GameObject addCoinButton;

    void Start()
    {
        coinText.text = Main.GetSingle().coin.ToString();
    }

    public static void FreshCoinCount()
    {
        foreach (GameCoins coins in FindObjectsOfType<GameCoins>())
        {
            coins.coinText.text = Main.GetSingle().coin.ToString();
        }
    }

    public static void HideAllAddCoinButton()
    {
        ToggleAllAddCoinButton(false);
    }

    public static void ToggleAllAddCoinButton(bool flag)
    {
        foreach (GameCoins coins in FindObjectsOfType<GameCoins>())
        {
            // Displays without an add-coin button are skipped.
            if (coins.addCoinButton != null)
            {
                coins.addCoinButton.SetActive(flag);
            }
        }
    }
}
