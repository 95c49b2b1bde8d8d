/// <summary>
/// Map ids the client names in code.
/// </summary>
public static class ConfMap
{
    /// <summary>
    /// Key of Fairyland.CheckList for the country-war NPCs 2001 to 2080 (check type 1 of
    /// MapDec.OnChangeNpc).
    /// </summary>
    public const byte FairylandMapId = 1;

    /// <summary>
    /// Capture-the-flag arena, entered through CS_CMD_FACTIONLAND with ActivityMap 2, as the faction
    /// land 101 is with ActivityMap 1.
    /// </summary>
    public const byte JJCMapId = 102;
}
