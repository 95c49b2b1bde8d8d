/// <summary>
/// Ids of the home (JiaYuan).
/// </summary>
public static class HomeEnumDef
{
    /// <summary>
    /// Home building ids (HomeBuilding_JY) that JiaYuanLayer treats specially: the guard dog,
    /// which barks at visitors, and the zither.
    /// </summary>
    public enum BuildingType : byte
    {
        Nokidi = 5,
        GuZheng = 8,
    }
}

/// <summary>
/// Map ids with a meaning of their own; the player's home is map 255.
/// </summary>
public enum GameMapId : ushort
{
    MYHOME = 255,
}

/// <summary>
/// Audio ids (AudioManager.PlayAudio audioId) of voices that must stop one another; KEEP is the
/// home housekeeper.
/// </summary>
public enum SystemAudioType : ushort
{
    KEEP = 100,
}
