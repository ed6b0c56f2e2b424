/*
 * Runs one contest round. Start picks two different rival pictures from otherGirls, puts the
 * player's texture in the middle slot, rolls three descending vote totals and starts DecideWinner.
 * That coroutine uses GlobalVariables.itemsUsed to decide which slot gets which total. It counts
 * the totals up, plays the winner's upscale animation, schedules the coin reward and fades in the
 * place labels. It then calls ContestFinished, which adds ranking points and shows a result popup
 * whose OK button opens the leaderboard. The chosen votes, reward and place are kept in fields so
 * that last step can read them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ContestManager : MonoBehaviour
{
    /// <summary>
    /// Needs at least two textures. One is removed during Start so the second pick cannot repeat
    /// the first.
    /// </summary>
    public List<Texture> otherGirls;
    public RawImage pic1, pic2, pic3;
    public Animator animator;

    private Texture randomGirl1, randomGirl2;

    private int votes1, votes2, votes3;
    private int pointsToAddToPlayer;
    private int coinsAdded;
    private int placeWon;

    private void Start()
    {
        int rand = Random.Range(0, otherGirls.Count);

        randomGirl1 = otherGirls[rand];
        otherGirls.RemoveAt(rand);

        rand = Random.Range(0, otherGirls.Count);

        randomGirl2 = otherGirls[rand];

        pic1.texture = randomGirl1;
        pic3.texture = randomGirl2;
        pic2.texture = GlobalVariables.girlTex;

        // Integer Random.Range excludes its max, so the ranges 500-699, 300-499 and 100-299 never
        // overlap, and votes1 > votes2 > votes3 always holds.
        votes1 = Random.Range(500, 700);
        votes2 = Random.Range(300, 500);
        votes3 = Random.Range(100, 300);

        StartCoroutine(DecideWinner());
    }

    IEnumerator DecideWinner()
    {
        yield return new WaitForSeconds(3.0f);

        float index = 0.0f;

        Text text1;
        Text text2;
        Text text3;

        // Fewer than 3 items gives third place, 3 or 4 give second, and 5 or more give first; for
        // example, itemsUsed 4 takes the middle branch.
        if (GlobalVariables.itemsUsed < 3)
        {
            //3rd place
            pointsToAddToPlayer = votes3;

            // text1 to text3 always count to votes1 to votes3, so the slot assigned to each sets
            // the order; here the player's slot Pic2 gets the lowest total.
            text1 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();

            // Runs about 100 steps of 0.01 every 0.05 seconds, so the count-up takes roughly five
            // seconds.
            while (index < 1.0f)
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, index)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, index)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, index)).ToString();

                index += 0.01f;

                yield return new WaitForSeconds(0.05f);
            }

            animator.Play("Pic1Upscale");

            coinsAdded = GameBalance.Instance.thirdPlaceReward;
            placeWon = 3;

            // The coins are credited two seconds later through Timer.Schedule, while the label
            // fade below is already running.
            Timer.Schedule(this, 2.0f, () => GameBalance.Instance.AddCoins(GameBalance.Instance.thirdPlaceReward));
        }
        else if (GlobalVariables.itemsUsed < 5)
        {
            //2nd place
            pointsToAddToPlayer = votes2;

            // Rival Pic3 gets the top total, the player's Pic2 the middle one and Pic1 the lowest.
            text1 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();

            while (index < 1.0f)
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, index)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, index)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, index)).ToString();

                index += 0.01f;

                yield return new WaitForSeconds(0.05f);
            }

            animator.Play("Pic3Upscale");

            coinsAdded = GameBalance.Instance.secondPlaceReward;
            placeWon = 2;

            Timer.Schedule(this, 2.0f, () => GameBalance.Instance.AddCoins(GameBalance.Instance.secondPlaceReward));
        }
        else
        {
            //1st place
            pointsToAddToPlayer = votes1;

            // The player's Pic2 gets the top total, ahead of Pic3 and then Pic1.
            text1 = animator.transform.Find("Pic2/LikesHolder/Text").GetComponent<Text>();
            text2 = animator.transform.Find("Pic3/LikesHolder/Text").GetComponent<Text>();
            text3 = animator.transform.Find("Pic1/LikesHolder/Text").GetComponent<Text>();

            while (index < 1.0f)
            {
                text1.text = ((int)Mathf.Lerp(0, votes1, index)).ToString();
                text2.text = ((int)Mathf.Lerp(0, votes2, index)).ToString();
                text3.text = ((int)Mathf.Lerp(0, votes3, index)).ToString();

                index += 0.01f;

                yield return new WaitForSeconds(0.05f);
            }

            animator.Play("Pic2Upscale");

            coinsAdded = GameBalance.Instance.firstPlaceReward;
            placeWon = 1;

            Timer.Schedule(this, 2.0f, () => GameBalance.Instance.AddCoins(GameBalance.Instance.firstPlaceReward));
        }

        float index2 = 0.0f;

        // PlaceText is found two levels above each counter text. One colour, read from the first
        // label, is shared by all three so they fade together.
        Color textColor = text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color;

        //Fade in texts
        while (index2 < 1.0f)
        {
            textColor.a = index2;

            text1.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            // text1 always holds the highest count, so it is always the one labelled first.
            text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "1st Place";
            text1.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;

            text2.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            text2.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "2nd Place";
            text2.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;

            text3.transform.parent.parent.Find("PlaceText").gameObject.SetActive(true);
            text3.transform.parent.parent.Find("PlaceText").GetComponent<Text>().text = "3rd Place";
            text3.transform.parent.parent.Find("PlaceText").GetComponent<Text>().color = textColor;

            // Steps once per frame, so the fade lasts about 100 frames rather than a fixed time.
            yield return new WaitForEndOfFrame();

            index2 += 0.01f;
        }

        yield return null;

        ContestFinished();
    }

    void ContestFinished()
    {
        // Every contest adds 1 to the all-contest total, while the player gets their vote count
        // minus one.
        GlobalRanking.Instance.AddPointsToAllContest(1);
        GlobalRanking.Instance.AddPointsToPlayer(pointsToAddToPlayer - 1);

        GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMessage("你赢了" + placeWon.ToString() + ". 地方", "你挣了 " + coinsAdded.ToString() + " 金币");

        // Clearing the listeners first stops handlers added earlier to this shared OK button from
        // also firing.
        GameObject.Find("Canvas").transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk").GetComponent<Button>().onClick.RemoveAllListeners();

        GameObject.Find("Canvas").transform.Find("PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk").GetComponent<Button>().onClick.AddListener(delegate
        {
            // On OK, opens the leaderboard popup and refreshes the player's ranking in it.
            GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("PopUps").transform.Find("PopUpLeaderboard").gameObject);
            GameObject.Find("PopUps").transform.Find("PopUpLeaderboard").GetComponent<PopUpLeaderboard>().UpdatePlayerRanking();
        });
    }
}
