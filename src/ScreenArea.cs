/// <summary>
/// Screen region an element is registered in. The values index FingerGestures.screenList directly,
/// so Screen_PartI is the first region and Screen_PartII the second.
/// </summary>
public enum ScreenArea
{
    Screen_PartI = 0,
    Screen_PartII = 1,
}

/// <summary>
/// How many regions a screen's navigator is split into (FingerGestures constructor).
/// </summary>
public enum ScreenAreaSpiltType
{
    SAAT_One = 1,
    SAAT_Two = 2,
}
