/*
 * Keeps the player's coins, saved in PlayerPrefs, and the game's rewards and prices. The first
 * instance survives scene loads; any later copy destroys itself. Every change of the balance is
 * saved and shown on each CurrencyHolder still alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBalance : MonoBehaviour
{
    public static GameBalance Instance;
    public static int currentCoins;
    public static List<CurrencyHolder> holders = new List<CurrencyHolder>();

    public int videoRewardCoins = 200;
    public int firstPlaceReward;
    public int secondPlaceReward;
    public int thirdPlaceReward;
    public int hireStylistPrice;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            currentCoins = PlayerPrefs.GetInt("Coins");
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void AddCoins(int coins)
    {
        currentCoins += coins;
        SaveAndShow();

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.Play_CoinsSound();
        }
    }

    /// <summary>
    /// Takes the coins and returns true when there are enough; otherwise changes nothing.
    /// </summary>
    public bool SpendCoins(int coins)
    {
        if (coins > currentCoins)
        {
            return false;
        }

        currentCoins -= coins;
        SaveAndShow();
        return true;
    }

    void SaveAndShow()
    {
        PlayerPrefs.SetInt("Coins", currentCoins);
        PlayerPrefs.Save();

        holders.RemoveAll(holder => holder == null);
        foreach (CurrencyHolder holder in holders)
        {
            holder.UpdateHolder();
        }
    }
}
