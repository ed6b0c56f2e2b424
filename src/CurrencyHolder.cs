/*
 * Shows the coin balance and registers with GameBalance.holders so the balance can be refreshed
 * later. A refresh counts the shown number toward GameBalance.currentCoins over about one second.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CurrencyHolder : MonoBehaviour
{
    public Text text;

    void Start ()
    {
        if (GameBalance.Instance != null)
        {
            GameBalance.holders.Add(this);

            UpdateWithoutFill();
        }
        else
        {
            // Without a GameBalance instance the holder hides itself.
            gameObject.SetActive(false);
        }
    }

    void UpdateWithoutFill()
    {
        text.text = GameBalance.currentCoins.ToString();
    }

    public void UpdateHolder()
    {
        UpdateWithFill();
    }

    void UpdateWithFill()
    {
        StartCoroutine(FillHolder());
    }

    IEnumerator FillHolder()
    {
        // The start value is read back from the text, so the text must already hold a whole
        // number; for example, going from 100 to 150 shows 101, 102 and so on.
        int startCoins = int.Parse(text.text);
        int coins = GameBalance.currentCoins;

        float index = 0.0f;

        while (index < 1.0f)
        {
            yield return new WaitForSeconds(0.01f);

            index += 0.01f;

            text.text = ((int)Mathf.Lerp(startCoins, coins, index)).ToString();
        }
    }
}
