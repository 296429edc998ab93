/*
 * Loads the saved records into the records list and redraws the text rows. GetNewRecordRank and
 * FillNewHighScoreRecord both reload from PlayerPrefs first, so they work from the saved table
 * rather than from in-memory edits. FreshTable highlights whichever rank SaveNewRecordIndex last
 * stored, so that index should be saved before the table is refilled or shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The free-mode high-score table, best first, kept in PlayerPrefs: one "score:name" entry per rank under
/// PlayPrefKeys.HighScore(rank), their count under newRecordCount and the newest rank under newRecordIndex.
/// The table shows the saved records whenever its panel shows.
/// </summary>
public class HighScore : MonoBehaviour
{
    public int maxRecordCount = 10;
    public Text[] nameTexts = new Text[0];
    public Text[] scoreTexts = new Text[0];
    public Color normalColor = Color.white;
    public Color newRecordColor = Color.yellow;
    public List<HighScoreRecord> records = new List<HighScoreRecord>();
    public int newRecordCount;

    void OnEnable()
    {
        LoadNewReocrdCount();
    }

    public void LoadNewReocrdCount()
    {
        newRecordCount = PlayerPrefs.GetInt(PlayPrefKeys.newRecordCount, 0);
        records.Clear();
        for (int i = 0; i < newRecordCount; i++)
        {
            // A missing key reads as "0:", which gives score 0 and an empty name.
            string entry = PlayerPrefs.GetString(PlayPrefKeys.HighScore(i), "0:");
            int split = entry.IndexOf(':');
            // Only the first colon splits the entry, so "120:A:B" gives score 120 and name "A:B".
            records.Add(new HighScoreRecord { score = int.Parse(entry.Substring(0, split)), name = entry.Substring(split + 1) });
        }
        FreshTable();
    }

    /// <summary>
    /// The rank a score would take in the table, or -1 when it does not make the table.
    /// </summary>
    public int GetNewRecordRank(int score)
    {
        LoadNewReocrdCount();
        if (score <= 0)
        {
            return -1;
        }
        for (int i = 0; i < records.Count; i++)
        {
            // A strictly higher score is needed, so a tie ranks below the existing score. With 500
            // and 300 saved, a new 300 takes rank 2.
            if (score > records[i].score)
            {
                return i;
            }
        }
        // A score below every record still enters at the end while there is room; in a full table
        // it gets -1.
        return records.Count < maxRecordCount ? records.Count : -1;
    }

    public HighScoreRecord CreateCurrentNewRecord(string name, int score)
    {
        return new HighScoreRecord { name = name, score = score };
    }

    public void FillNewHighScoreRecord(HighScoreRecord record, int index)
    {
        LoadNewReocrdCount();
        // Inserting shifts lower records down one rank, and the overflow past maxRecordCount is
        // dropped.
        records.Insert(Mathf.Clamp(index, 0, records.Count), record);
        if (records.Count > maxRecordCount)
        {
            records.RemoveRange(maxRecordCount, records.Count - maxRecordCount);
        }
        for (int i = 0; i < records.Count; i++)
        {
            PlayerPrefs.SetString(PlayPrefKeys.HighScore(i), records[i].score + ":" + records[i].name);
        }
        newRecordCount = records.Count;
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordCount, newRecordCount);
        FreshTable();
    }

    public static void SaveNewRecordIndex(int index)
    {
        PlayerPrefs.SetInt(PlayPrefKeys.newRecordIndex, index);
    }

    void FreshTable()
    {
        // A value of -1 highlights no row.
        int newest = PlayerPrefs.GetInt(PlayPrefKeys.newRecordIndex, -1);
        // Rows past the record count are blanked.
        for (int i = 0; i < nameTexts.Length && i < scoreTexts.Length; i++)
        {
            nameTexts[i].text = i < records.Count ? records[i].name : string.Empty;
            scoreTexts[i].text = i < records.Count ? records[i].score.ToString() : string.Empty;
            nameTexts[i].color = i == newest ? newRecordColor : normalColor;
        }
    }
}
