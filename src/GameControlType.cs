/// <summary>
/// The values are those of the "CtrlType" setting that GameRunCtrl reads.
/// </summary>
public enum GameControlType
{
    ButtonControl = 0,
    TiltControl = 1
}
