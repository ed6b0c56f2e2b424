/*
 * Shows an ad when the home scene opens and, after 0.3 seconds, opens the name popup if no name is
 * saved. SaveName stores the name and adds the player to the ranking with a score of zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HomeSceneManager : MonoBehaviour
{
    IEnumerator Start()
    {
        UIData._Instance.ShowAd();

        yield return new WaitForSeconds(0.3f);

        if (!PlayerPrefs.HasKey ("PlayerName"))
        {
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu (GameObject.Find ("Canvas").transform.Find ("PopUps/PopUpEnterYourName").gameObject);
        }
    }

    public void SaveName(Text text)
    {
        PlayerPrefs.SetString ("PlayerName", text.text);
        PlayerPrefs.Save ();

        NameAndScore nameAndScore = new NameAndScore ();

        nameAndScore.name = text.text;
        nameAndScore.score = 0;

        // Every call appends a new entry, even when the same name is saved again.
        GlobalRanking.entries.Add (nameAndScore);
        GlobalRanking.playerName = text.text;

        GlobalRanking.Instance.SaveToPrefs ();
    }
    public void buy()
    {
        UIData._Instance.buyshow("removeads");
    }
}
