/// <summary>
/// Sends action 3103 with the activity id and the first five entries of array, each cast to a byte
/// under Num0 to Num4. The array must hold at least five elements, and any value above 255 wraps
/// when cast to a byte.
/// </summary>
public class WineEnc
{
    /// <summary>
    /// 【3103】
    /// </summary>
    public static void GetWine(int type, int[] array)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["ActivityId"] = (int)type;
        dicAdd["Num0"] = (byte)array[0];
        dicAdd["Num1"] = (byte)array[1];
        dicAdd["Num2"] = (byte)array[2];
        dicAdd["Num3"] = (byte)array[3];
        dicAdd["Num4"] = (byte)array[4];
        Global.GetInstance.FairylandNet.Send(3103, WineDec.GetWineInfo, dicAdd);
    }
}
