/*
 * Holds string keys for saved settings and progress in one place, so code that writes a value and
 * code that reads it spell the key the same way. Most keys are constants; a few are static
 * properties that return the same literal each time, and HighScore builds one key for each rank.
 */
using UnityEngine;

public class PlayPrefKeys : MonoBehaviour
{
    public PlayPrefKeys()
    { }

    public const string soundValue = "SoundValue";
    public const string soundOn = "SoundOn";

    /// <summary>
    /// A property, unlike a const, cannot be used where C# requires a constant, such as a switch
    /// case label.
    /// </summary>
    public static string defaultPlayerName
    {
        get { return "DefaultPlayerName"; }
    }

    public const string musicValue = "MusicValue";
    public const string musicOn = "MusicOn";

    public static string defaultTrafficDensity
    {
        get { return "DefaultTrafficDensity"; }
    }

    public const string controlType = "ControlType";

    public const string gameCoins = "GameCoins";

    public const string currentRacerIndex = "CurrentRacerIndex";
    public const string currentRoadType = "CurrentRoadType";
    public const string currentGameMode = "CurrentGameMode";

    public const string currentSceneType = "CurrentSceneType";

    public const string currentTimeType = "CurrentTimeType";

    public const string racerUnlock = "RacerUnlock";

    public const string engineCurrentLevel = "EngineCurrentLevel";

    /// <summary>
    /// These names end with a colon, unlike the level keys beside them, so the exact text including
    /// the colon must be used wherever they are read or written.
    /// </summary>
    public const string engineUnlockFlagArray = "EngineUnlockFlagArray:";

    public const string handlingCurrentLevel = "HandlingCurrentLevel";

    public const string handlingUnlockFlagArray = "HandlingUnlockFlagArray:";

    public const string brakingCurrentLevel = "BrakingCurrentLevel";

    public const string brakingUnlockFlagArray = "BrakingUnlockFlagArray:";

    public const string frameCurrentLevel = "FrameCurrentLevel";

    public const string frameUnlockFlagArray = "FrameUnlockFlagArray:";

    public const string bodyColorCurrentIndex = "BodyColorCurrentIndex";

    public const string bodyColorUnlockFlagArray = "BodyColorUnlockFlagArray:";

    public const string wheelCurrentIndex = "WheelCurrentIndex";

    public const string wheelUnlockFlagArray = "WheelUnlockFlagArray:";
    
    public static string BestScore
    {
        get { return "BestScore"; }
    }

    /// <summary>
    /// The rank is appended with no separator, so rank 3 gives "HighScore3".
    /// </summary>
    public static string HighScore(int rankId)
    {
        return "HighScore" + rankId;
    }

    public const string newRecordCount = "NewRecordCount";

    public const string newRecordIndex = "NewRecordIndex";

    public const string roundIndex = "RoundIndex";

    /// <summary>
    /// Position and rotation are kept under two separate keys.
    /// </summary>
    public const string boatLoaderPosition = "BoatLoaderPosition";
    public const string boatLoaderRotation = "BoatLoaderRotation";

    public static string RateGame
    {
        get { return "RateGame"; }
    }
}
