/// <summary>
/// The levels of a map, from the easiest.
/// </summary>
public enum EMapLevelName
{
    CASUAL,
    NORMAL,
    HARD,
    MEGA,
    GIGA
}
