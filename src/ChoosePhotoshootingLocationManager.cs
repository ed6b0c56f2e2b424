/*
 * Lets the player page through photo-shoot backgrounds and buy one. locations and prices are
 * parallel lists that share an index, so prices needs at least as many entries as locations.
 * Start, NextBG and PrevBG show the sprite, with the free label for a zero price and the cost text
 * otherwise. ChooseLocation passes the price to GameBalance. On success it stores the sprite in
 * GlobalVariables and loads the photo-shooting scene; otherwise it offers a rewarded video through
 * UIData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChoosePhotoshootingLocationManager : MonoBehaviour
{
    private Transform canvas;

    public List<Sprite> locations;
    public List<int> prices;
    public Image imageToChange;
    public Text priceText;
    private int index = 0;

    void Start()
    {
        canvas = GameObject.Find("Canvas").transform;
        imageToChange.sprite = locations[0];

        if(prices[0] == 0)
        {
            priceText.text = "免费";
        }
        else
        {
            priceText.text = "花费: " + prices[0].ToString() + " 金币.";
        }
    }

    public void NextBG()
    {
        // Wraps forward, so with 4 locations index 3 goes to 0.
        index = (index + 1) % locations.Count;
        imageToChange.sprite = locations[index];

        if(prices[index] == 0)
        {
            priceText.text = "免费";
        }
        else
        {
            priceText.text = "花费: " + prices[index].ToString() + " 金币.";
        }
    }

    public void PrevBG()
    {
        // Adding Count before the modulo keeps the result non-negative: with 4 locations, index 0
        // goes to (0 - 1 + 4) % 4 = 3.
        index = (index - 1 + locations.Count) % locations.Count;
        imageToChange.sprite = locations[index];

        if (prices[index] == 0)
        {
            priceText.text = "免费";
        }
        else
        {
            priceText.text = "花费: " + prices[index].ToString() + " 金币.";
        }
    }

    public void ChooseLocation()
    {
        if(GameBalance.Instance.SpendCoins(prices[index])) {

            GlobalVariables.shootingLocation = imageToChange.sprite;
            GameObject.Find("Canvas").GetComponent<MenuManager>().LoadSceneWithComingTransition("PhotoShootingScene");
        }
        else
        {

            canvas.GetComponent<MenuManager>().ShowPopUpDialogNoCoins("对不起", "没有足够的金币，是否看视频得金币?",
                () =>
                {
                    // viewstate 1 makes viewsuccess grant the video reward coins.
                    UIData._Instance.viewstate = 1;
                    UIData._Instance.viewsuccess();
                }, () =>
                {
                    
                });
        }
    }
}
