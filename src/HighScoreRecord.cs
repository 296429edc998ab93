/// <summary>
/// One line of the free-mode high-score table.
/// </summary>
public class HighScoreRecord
{
    public string name;
    public int score;
}
