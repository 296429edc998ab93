/// <summary>
/// The kind of menu a GameUImenuAdjust lays out.
/// </summary>
public enum MenuType
{
    Normal
}
