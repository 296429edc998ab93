/*
 * Holds tuned level settings (times, coin awards, spawn probabilities) on a single instance that
 * lives across scenes, plus context-menu tools that edit the arrays. GetInstance instantiates the
 * prefab from Resources at Prefab/LevelTimeManager when no instance exists, and Awake makes any
 * instance that wakes the current one. The per-level getters take a 1-based index and clamp it
 * into their array, so out-of-range levels reuse the first or last entry. Update copies Main's
 * current level every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelTimeManager : MonoBehaviour
{
    public float actionTimeAdded = 10f;
    public int currentLevel;
    public float levelAdjustTime;
    public int eatCashAward = 1000;
    public bool win;
    public bool pause;
    public bool over;
    public int defaultCoinCount;
    public int currentFreeModeRoundIndex;
    private static LevelTimeManager _instance;
    public bool debugVersion = true;
    public float speedMaxValue = 30f;
    public float handlingMaxValue = 20f;
    public float maxCollisionSpeed = 20f;
    public int circleSingleScore = 100;
    public int flyItemFirstTriggerAwardCoinCount = 50;
    public List<float> roundTimes = new List<float>();
    public int targetShowCircleCount = 20;
    public int targetShowFlyItemCount = 10;
    public float circleGainTimeCount = 3f;
    public float flyitemGainTimeCount = 3f;
    public float[] starGradePercent;

    public float[] createCirclrProbabilityArray;
    public float[] createFlyItemProbabilityArray;
    public float[] gameTimeArray;
    public float[] gameAdditionTimeArray;
    public float[] gameLeftTimeRatioArray;
    public int[] gameWinGoldCoinArray;
    public int[] gameWinGilverCoinArray;
    public int[] gameWinCopperCoinArrary;

    public bool needEvenLevelNumber;
    public List<int> specialLevelIndex = new List<int>();

    public float GetRoundTime(int index)
    {
        // The index here is 0-based and clamped: -1 reads roundTimes[0], and a too-large index
        // reads the last entry. An empty list throws.
        return roundTimes[Mathf.Clamp(index, 0, roundTimes.Count - 1)];
    }
    public static LevelTimeManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)GameObject.Instantiate(Resources.Load("Prefab/LevelTimeManager"))).GetComponent<LevelTimeManager>();
            GameObject.DontDestroyOnLoad(_instance.gameObject);
        }
        return _instance;
    }
    /// <summary>
    /// Awake overwrites _instance, so if two instances exist, the one that woke last is returned.
    /// It also keeps this object across scene loads.
    /// </summary>
    public void Awake()
    {
        _instance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// boatIndex is 1-based: boat 1 reads element 0, and the default 0 also clamps to element 0.
    /// </summary>
    public float GetCreateCirclrProbability(int boatIndex = 0)
    {
        return createCirclrProbabilityArray[Mathf.Clamp(boatIndex - 1, 0, createCirclrProbabilityArray.Length - 1)];
    }
    public float GetCreateFlyItemProbability(int boatIndex = 0)
    {
        return createFlyItemProbabilityArray[Mathf.Clamp(boatIndex - 1, 0, createFlyItemProbabilityArray.Length - 1)];
    }
    /// <summary>
    /// The extra time added to every level: levelAdjustTime plus actionTimeAdded, for example 5 +
    /// 10 = 15.
    /// </summary>
    public float actionTimeAddedGet
    {
        get
        {
            return (levelAdjustTime + actionTimeAdded);
        }
    }
    /// <summary>
    /// The total for level i is its base time plus its addition time, each looked up 1-based and
    /// clamped on its own, plus actionTimeAddedGet. With base 60, addition 5, levelAdjustTime 0 and
    /// actionTimeAdded 10, level 1 gives 75.
    /// </summary>
    public float GetGameTime(int i = 0)
    {
        return gameTimeArray[Mathf.Clamp(i - 1, 0, gameTimeArray.Length - 1)] + gameAdditionTimeArray[Mathf.Clamp(i - 1, 0, gameAdditionTimeArray.Length - 1)] + actionTimeAddedGet;
    }
    public float GetGameLeftTimeRatioArray(int i = 0)
    {
        return gameLeftTimeRatioArray[Mathf.Clamp(i - 1, 0, gameLeftTimeRatioArray.Length - 1)];
    }
    public int GetGameWinGoldCoin(int i = 0)
    {
        return gameWinGoldCoinArray[Mathf.Clamp(i - 1, 0, gameWinGoldCoinArray.Length - 1)];
    }
    public int GetGameWinGilverCoin(int i = 0)
    {
        return gameWinGilverCoinArray[Mathf.Clamp(i - 1, 0, gameWinGilverCoinArray.Length - 1)];
    }
    public int GetGameWinCopperCoin(int i = 0)
    {
        return gameWinCopperCoinArrary[Mathf.Clamp(i - 1, 0, gameWinCopperCoinArrary.Length - 1)];
    }

    void Update()
    {
        currentLevel = Main.GetSingle().nowlevel;
    }

    /// <summary>
    /// This and the three Adjust tools below add the truncated levelAdjustTime to every element, so
    /// running one twice adds it twice, and 2.7 adds 2.
    /// </summary>
    [ContextMenu("gameTimeArray")]
    public void AdjustGameTimeArray()
    {
        for (int i = 0; i < gameTimeArray.Length; i++)
        {
            gameTimeArray[i] += (int)levelAdjustTime;
        }
    }
    [ContextMenu("AdjustGoldTimeArray")]
    public void AdjustGoldTimeArray()
    {
        for (int i = 0; i < gameWinGoldCoinArray.Length; i++)
        {
            gameWinGoldCoinArray[i] += (int)levelAdjustTime;
        }
    }
    [ContextMenu("AdjustGilverTimeArray")]
    public void AdjustGilverTimeArray()
    {
        for (int i = 0; i < gameWinGilverCoinArray.Length; i++)
        {
            gameWinGilverCoinArray[i] += (int)levelAdjustTime;
        }
    }
    [ContextMenu("AdjustCopperTimeArray")]
    public void AdjustCopperTimeArray()
    {
        for (int i = 0; i < gameWinCopperCoinArrary.Length; i++)
        {
            gameWinCopperCoinArrary[i] += (int)levelAdjustTime;
        }
    }
    /// <summary>
    /// Debug shortcuts that mark the running game as won or lost on GameRunCtrl.
    /// </summary>
    [ContextMenu("SetGameWin")]
    public void SetGameWin()
    {
        GameRunCtrl.GetSingle().iswin = true;
    }
    [ContextMenu("SetGameOver")]
    public void SetGameOver()
    {
        GameRunCtrl.GetSingle().isLose = true;
    }

    /// <summary>
    /// Replaces gameTimeArray with only the even-numbered or only the odd-numbered levels
    /// (1-based), always keeping levels listed in specialLevelIndex. With 6 levels,
    /// needEvenLevelNumber true and special {1}, levels 1, 2, 4 and 6 remain. The other per-level
    /// arrays are not cut, so their indices no longer line up with this one.
    /// </summary>
    [ContextMenu("CutoffLevelTime")]
    public void CutoffLevelTime()
    {
        List<float> temp = new List<float>();

        if (needEvenLevelNumber)
        {
            for (int i = 0; i < gameTimeArray.Length; i++)
            {
                if ((i + 1) % 2 == 0 || specialLevelIndex.Contains(i + 1))
                {
                    temp.Add(gameTimeArray[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < gameTimeArray.Length; i++)
            {
                if ((i + 1) % 2 == 1 || specialLevelIndex.Contains(i + 1))
                {
                    temp.Add(gameTimeArray[i]);
                }
            }
        }
        gameTimeArray = temp.ToArray();
    }
}
