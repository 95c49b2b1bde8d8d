/// <summary>
/// Screen half a touch gesture started in; TouchInput packs it as area * 1000, so 0 stays "no
/// gesture".
/// </summary>
public enum ScreenSplit
{
    Top = 1,
    Bottom = 2,
}

/// <summary>
/// Number of fingers in a gesture; packed as count * 100.
/// </summary>
public enum FingerCount
{
    One = 1,
    Two = 2,
    Three = 3,
}

/// <summary>
/// Gesture kinds, packed as the last two digits of TouchInput's code. The hold values are the
/// numbers TouchInput writes directly: 34/36 a hold and its end, 37/39 after a single tap, 40/42
/// after a double tap. HoldCancel marks "no gesture" in the classifiers.
/// </summary>
public enum GestureType
{
    SlideLeft = 1,
    SlideRight = 2,
    SlideUp = 3,
    SlideDown = 4,
    SlideLeftRight = 5,
    SlideLeftUp = 6,
    SlideLeftDown = 7,
    SlideRightLeft = 8,
    SlideRightUp = 9,
    SlideRightDown = 10,
    SlideUpLeft = 11,
    SlideUpRight = 12,
    SlideUpDown = 13,
    SlideDownLeft = 14,
    SlideDownRight = 15,
    SlideDownUp = 16,
    SlideLeftHold = 17,
    SlideRightHold = 18,
    SlideUpHold = 19,
    SlideDownHold = 20,
    SlideLeftRightHold = 21,
    SlideLeftUpHold = 22,
    SlideLeftDownHold = 23,
    SlideRightLeftHold = 24,
    SlideRightUpHold = 25,
    SlideRightDownHold = 26,
    SlideUpLeftHold = 27,
    SlideUpRightHold = 28,
    SlideUpDownHold = 29,
    SlideDownLeftHold = 30,
    SlideDownRightHold = 31,
    SlideDownUpHold = 32,
    HoldCancel = 35,
    HoldEnd = 36,
    HoldTwoEnd = 39,
    HoldThreeEnd = 42,
    ClickTwo = 43,
    ClickTwoEnd = 44,
    ClickThree = 45,
}

/// <summary>
/// State of the first finger on the screen (TouchInput.FingerState).
/// </summary>
public enum TouchType
{
    NONE,
    BEGIN,
    SLIDE,
    SLIDEEND,
    TOUCH,
}
