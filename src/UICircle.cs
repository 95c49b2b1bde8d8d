using UnityEngine.UI;

/// <summary>
/// Raw image shown as a round picture (the mini-map and the role icons of the role list). Screens
/// set its texture and switch it on and off like any RawImage.
/// </summary>
public class UICircle : RawImage
{
}
