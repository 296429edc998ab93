using UnityEngine;

/// <summary>
/// Level tutorials: a level listed in tutorialLevels shows its panel first, and the countdown starts when
/// the player closes it.
/// </summary>
public class Tutorial : MonoBehaviour
{
    private static Tutorial _instance;
    public int[] tutorialLevels = new int[0];
    public GameObject[] tutorialPanels = new GameObject[0];
    public int currentIndex = -1;

    public static Tutorial GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        currentIndex = GetTargetTutorilLevelIndex(Main.GetSingle().nowlevel);
        for (int i = 0; i < tutorialPanels.Length; i++)
        {
            tutorialPanels[i].SetActive(i == currentIndex);
        }
        if (currentIndex != -1)
        {
            // The clock and the controls wait until the countdown that CloseTutorial starts has ended.
            GameRunCtrl.GetSingle().ToggleControlButtonEnable(false);
        }
    }

    public int GetTargetTutorilLevelIndex(int level)
    {
        return System.Array.IndexOf(tutorialLevels, level);
    }

    public void CloseTutorial()
    {
        if (currentIndex != -1)
        {
            tutorialPanels[currentIndex].SetActive(false);
            currentIndex = -1;
            GameRunCtrl.GetSingle().ShowGetReady(1);
        }
    }
}
