/*
 * The contest ranking, kept across scenes and saved in PlayerPrefs as a count and one name and
 * score key per entry. With nothing saved yet it starts from the rivals set in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalRanking : MonoBehaviour
{
    public static GlobalRanking Instance;
    public static List<NameAndScore> entries = new List<NameAndScore>();
    public static string playerName;

    [SerializeField] private List<NameAndScore> rivals = new List<NameAndScore>();

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);

        if (PlayerPrefs.HasKey("PlayerName"))
        {
            playerName = PlayerPrefs.GetString("PlayerName");
        }

        entries = new List<NameAndScore>();
        if (PlayerPrefs.HasKey("RankingCount"))
        {
            for (int i = 0; i < PlayerPrefs.GetInt("RankingCount"); i++)
            {
                entries.Add(new NameAndScore { name = PlayerPrefs.GetString("RankingName" + i), score = PlayerPrefs.GetInt("RankingScore" + i) });
            }
        }
        else
        {
            foreach (NameAndScore rival in rivals)
            {
                entries.Add(new NameAndScore { name = rival.name, score = rival.score });
            }
        }
    }

    public void SaveToPrefs()
    {
        PlayerPrefs.SetInt("RankingCount", entries.Count);
        for (int i = 0; i < entries.Count; i++)
        {
            PlayerPrefs.SetString("RankingName" + i, entries[i].name);
            PlayerPrefs.SetInt("RankingScore" + i, entries[i].score);
        }
        PlayerPrefs.Save();
    }

    public void AddPointsToPlayer(int points)
    {
        entries.Find(x => x.name == playerName).score += points;
        SaveToPrefs();
    }

    /// <summary>
    /// Adds the points to every entry, the player's too.
    /// </summary>
    public void AddPointsToAllContest(int points)
    {
        foreach (NameAndScore entry in entries)
        {
            entry.score += points;
        }
        SaveToPrefs();
    }
}
