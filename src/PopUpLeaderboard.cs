/*
 * Builds and animates a scrolling leaderboard from the shared GlobalRanking.entries list. Awake
 * sorts the entries and creates one row per entry under the content transform, so child i mirrors
 * entries[i], and the player's row uses its own highlighted prefab. UpdatePlayerRanking refreshes
 * each row's points, re-sorts, and then moves the player's highlight up or down one row at a time
 * by swapping texts and styles with neighbours. It finishes by scrolling to the new slot. Enabling
 * the popup scrolls to the player, and two held buttons scroll continuously in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 
public class PopUpLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Parent of the row objects, looked up by path in Awake when unassigned; its parent must hold
    /// the ScrollRect used for all scrolling.
    /// </summary>
    [SerializeField] Transform contentTransform;
    /// <summary>
    /// variant1 and variant2 alternate for other players and playerVariant marks the player; the
    /// rank animation also copies colors and sprites from these prefabs.
    /// </summary>
    [SerializeField] GameObject variant1, variant2, playerVariant;

    private bool down, up;
    private Vector2 pos;
    // Awake runs before the first OnEnable, so the rows are built and sorted before it scrolls.
    void Awake()
    {
        if(contentTransform == null) contentTransform = transform.Find("AnimationHolder/Scroll/Content");

        // Sorting uses NameAndScore's own ordering, and the rows built next follow that order
        // exactly.
        GlobalRanking.entries.Sort();
        InstantiateList();
    }

    void InstantiateList()
    {
        Debug.Log("INSTANCIRAM LISTU");
        GameObject go;
            // Destroy is deferred until after the current update, so old rows still count as
            // children for the rest of this frame.
            for (int i=contentTransform.childCount-1; i>=0; i--)
            {
                Destroy(contentTransform.GetChild(i).gameObject);
            }
            if (GlobalRanking.entries.Count > 0)
            {
                for (int i = 0; i < GlobalRanking.entries.Count; i++)
                {

                    Debug.Log("Instanciram igraca " + GlobalRanking.entries[i].name);
                    if (GlobalRanking.entries[i].name != GlobalRanking.playerName)
                    {
                        // Stripe parity comes from i, so the player's row still takes its slot:
                        // with the player at index 2, rows 0 to 3 use variant1, variant2, player,
                        // variant2.
                        if (i % 2 == 0)
                        {
                            go = Instantiate(variant1);
                            go.transform.SetParent(contentTransform, false);
                            Vector3 p = go.transform.localPosition;
                            p.z = 0;
                            go.transform.localPosition = p;
                        }
                        else
                        {
                            go = Instantiate(variant2);
                            go.transform.SetParent(contentTransform, false);
                            Vector3 p = go.transform.localPosition;
                            p.z = 0;
                            go.transform.localPosition = p;
                        }
                    } 
                    else
                    {
                        go = Instantiate(playerVariant);
                        go.transform.SetParent(contentTransform, false);
                    }

                    // Place is i + 1 and is set only here; the rank animation swaps names and
                    // points but leaves these numbers where they are.
                    go.transform.Find("Place").GetComponent<Text>().text = (i + 1).ToString();
                    go.transform.Find("Name").GetComponent<Text>().text = GlobalRanking.entries[i].name;
                    go.transform.Find("Points").GetComponent<Text>().text = GlobalRanking.entries[i].score.ToString();
                }
            }
    }

    public void ScrollToPlayer()
    {
        NameAndScore player = GlobalRanking.entries.Find(x => x.name == GlobalRanking.playerName);
        int index = GlobalRanking.entries.IndexOf(player);
        StartCoroutine(scrollTo(index));
    }

    public void UpdatePlayerRanking()
    {
        StartCoroutine(UpdatePlayerRankingC());
    }

    /// <summary>
    /// Each row is matched to an entry by its Name text, so only the scores change and the row
    /// order stays as built; duplicate names all show the first match's score.
    /// </summary>
    public void UpdateRankings()
    {
        foreach (Transform t in contentTransform)
        {
            t.Find("Points").GetComponent<Text>().text = GlobalRanking.entries.Find(x=>x.name== t.Find("Name").GetComponent<Text>().text).score.ToString();
        }
    }

    /// <summary>
    /// The index taken before Sort is a valid row index only while the rows still follow the entry
    /// order of the last sort; the swap loops rely on that.
    /// </summary>
    private IEnumerator UpdatePlayerRankingC()
    {
        UpdateRankings();
        yield return new WaitForSeconds(3.5f);
        NameAndScore player = GlobalRanking.entries.Find(x => x.name == GlobalRanking.playerName);
        int index = GlobalRanking.entries.IndexOf(player);

        GlobalRanking.entries.Sort();

        player = GlobalRanking.entries.Find(x => x.name == GlobalRanking.playerName);
        int newIndex = GlobalRanking.entries.IndexOf(player);

        // A smaller index is a higher row. Equal indices fall to the else branch, so the fail
        // sound plays and the loop runs zero times.
        if (newIndex < index)
        {
            if (SoundManager.Instance != null) SoundManager.Instance.Play_ActionCompleted3Sound();
            // Moves the player upward one swap per step. For example, index 5 and newIndex 2 give
            // three steps that swap rows 4/5, then 3/4, then 2/3, 0.15 s apart.
            for (int i=0; i<index-newIndex;i++)
            {
                string name = contentTransform.GetChild(index - 1 - i).Find("Name").GetComponent<Text>().text;
                string points = contentTransform.GetChild(index - 1 - i).Find("Points").GetComponent<Text>().text;

                contentTransform.GetChild(index - 1 - i).Find("Name").GetComponent<Text>().text = contentTransform.GetChild(index - i).Find("Name").GetComponent<Text>().text;
                contentTransform.GetChild(index - 1 - i).Find("Points").GetComponent<Text>().text = contentTransform.GetChild(index - i).Find("Points").GetComponent<Text>().text;

                contentTransform.GetChild(index - i).Find("Name").GetComponent<Text>().text = name;
                contentTransform.GetChild(index - i).Find("Points").GetComponent<Text>().text = points;

                // The row left behind gets variant1 text colors and the sprite of the row it
                // traded with, so the neighbour's stripe moves down together with its text.
                contentTransform.GetChild(index-i).Find("Name").GetComponent<Text>().color = variant1.transform.Find("Name").GetComponent<Text>().color;
                contentTransform.GetChild(index - i).Find("Points").GetComponent<Text>().color = variant1.transform.Find("Points").GetComponent<Text>().color;
                contentTransform.GetChild(index - i).Find("Place").GetComponent<Text>().color = variant1.transform.Find("Place").GetComponent<Text>().color;
                contentTransform.GetChild(index - i).GetComponent<Image>().sprite = contentTransform.GetChild(index - 1 - i).GetComponent<Image>().sprite;

                // The new player slot takes playerVariant's look. This must run after the sprite
                // copy above, which reads this row's old sprite.
                contentTransform.GetChild(index - 1 - i).Find("Name").GetComponent<Text>().color = playerVariant.transform.Find("Name").GetComponent<Text>().color;
                contentTransform.GetChild(index - 1 - i).Find("Points").GetComponent<Text>().color = playerVariant.transform.Find("Points").GetComponent<Text>().color;
                contentTransform.GetChild(index - 1 - i).Find("Place").GetComponent<Text>().color = playerVariant.transform.Find("Place").GetComponent<Text>().color;
                contentTransform.GetChild(index - 1 - i).GetComponent<Image>().sprite = playerVariant.GetComponent<Image>().sprite;
                yield return new WaitForSeconds(0.15f);
            }
        } else
        {
            if (SoundManager.Instance != null) SoundManager.Instance.Play_FailSound();
            // Mirrors the upward case: each step swaps rows index+i and index+1+i, carrying the
            // player's highlight one row down.
            for (int i = 0; i<newIndex-index; i++)
            {
                string name = contentTransform.GetChild(index + 1+i).Find("Name").GetComponent<Text>().text;
                string points = contentTransform.GetChild(index + 1 + i).Find("Points").GetComponent<Text>().text;

                contentTransform.GetChild(index + 1 + i).Find("Name").GetComponent<Text>().text = contentTransform.GetChild(index + i).Find("Name").GetComponent<Text>().text;
                contentTransform.GetChild(index + 1 + i).Find("Points").GetComponent<Text>().text = contentTransform.GetChild(index + i).Find("Points").GetComponent<Text>().text;

                contentTransform.GetChild(index + i).Find("Name").GetComponent<Text>().text = name;
                contentTransform.GetChild(index + i).Find("Points").GetComponent<Text>().text = points;
                
                contentTransform.GetChild(index + i).Find("Name").GetComponent<Text>().color = variant1.transform.Find("Name").GetComponent<Text>().color;
                contentTransform.GetChild(index + i).Find("Points").GetComponent<Text>().color = variant1.transform.Find("Points").GetComponent<Text>().color;
                contentTransform.GetChild(index + i).Find("Place").GetComponent<Text>().color = variant1.transform.Find("Place").GetComponent<Text>().color;
                contentTransform.GetChild(index + i).GetComponent<Image>().sprite = contentTransform.GetChild(index + 1 + i).GetComponent<Image>().sprite;

                contentTransform.GetChild(index + 1 + i).Find("Name").GetComponent<Text>().color = playerVariant.transform.Find("Name").GetComponent<Text>().color;
                contentTransform.GetChild(index + 1 + i).Find("Points").GetComponent<Text>().color = playerVariant.transform.Find("Points").GetComponent<Text>().color;
                contentTransform.GetChild(index + 1 + i).Find("Place").GetComponent<Text>().color = playerVariant.transform.Find("Place").GetComponent<Text>().color;
                contentTransform.GetChild(index + 1 + i).GetComponent<Image>().sprite = playerVariant.GetComponent<Image>().sprite;

                yield return new WaitForSeconds(0.15f);
            }
        }

        // Starts from the current view, unlike scrollTo, which always starts near the top.
        StartCoroutine(scrollFromCurrent(newIndex));
    }

    public void Test()
    {
        GlobalRanking.Instance.AddPointsToPlayer(-2000);
    }

    IEnumerator scrollTo(int index)
    {
        yield return new WaitForSeconds(0.5f);
        // The target y is 0.99 minus the row's share of the list, where y 1 is the top. For
        // example, 20 rows and index 5 give 0.99 - 0.25 = 0.74.
        Vector2 endPos = new Vector2(0,0.99f - (float)index / contentTransform.childCount);

        // About 100 steps of 0.01 each wait at least 0.01 s, so the glide takes over a second;
        // Lerp clamps t, so the last step lands on endPos.
        for (float t=0; t <= 1f;)
        {
            t += 0.01f;
            yield return new WaitForSeconds(0.01f);
            contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.Lerp(new Vector2(0, 0.99f), endPos, t);
        }
        yield return null;
    }

    IEnumerator scrollFromCurrent(int index)
    {
        Vector2 endPos = new Vector2(0f, 0.99f - (float)index / contentTransform.childCount);
        Vector2 startPos = contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition;

        for (float t = 0; t < 1f;)
        {
            t += 0.01f;
            yield return new WaitForSeconds(0.01f);
            contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition = Vector2.Lerp(startPos, endPos, t);
        }
        yield return null;
    }


    /// <summary>
    /// On first activation OnEnable runs after Awake, so the rows are already built when childCount
    /// is read.
    /// </summary>
    private void OnEnable()
    {
        Debug.Log("INSTANCIRANIH IMA " + contentTransform.childCount);

        ScrollToPlayer();
    }

    /// <summary>
    /// These pointer handlers set flags for hold-to-scroll buttons, and Update scrolls while a flag
    /// is set.
    /// </summary>
    public void ScrollDownPointerDown()
    {
        down = true;
    }

    public void ScrollDownPointerUp()
    {
        down = false;
    }

    public void ScrollUpPointerDown()
    {
        up = true;
    }

    public void ScrollUpPointerUp()
    {
        up = false;
    }


    /// <summary>
    /// Moves 1/22 of the normalized range per second, so crossing the whole list takes 22 s;
    /// holding both buttons cancels out.
    /// </summary>
    private void Update()
    {
        if (down)
        {
            pos = contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition;
            pos.y -= Time.deltaTime/22;
            contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition = pos;
        }
        if (up)
        {
            pos = contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition;
            pos.y += Time.deltaTime / 22;
            contentTransform.parent.GetComponent<ScrollRect>().normalizedPosition = pos;
        }
    }
}
