/// <summary>
/// Sends lian-dan and pengren production requests: two list queries with an empty ActionParam that
/// share ProductDec.OnGetProductItemList, and two crafting calls that send an item id and a count
/// to their own ProductDec handlers.
/// </summary>
public class ProductEnc
{
    //get lian-dan equipment
    public static void GetLiandanItemList()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PRODUCT_LIANDAN_ITEMLIST,
                        ProductDec.OnGetProductItemList,
                        param);
    }

    //get pengren equipment list
    public static void GetPengrenItemList()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PRODUCT_PENGREN_ITEMLIST,
                        ProductDec.OnGetProductItemList,
                        param);
    }

    public static void Liandan(int itemId, byte num)
    {
        ActionParam param = new ActionParam();
        param["itemId"] = itemId;
        // num is a byte, so the count in one request ranges from 0 to 255.
        param["num"] = num;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PRODUCT_LIANDAN,
                        ProductDec.OnGetLianDan,
                        param);
    }

    public static void Pengren(int itemId, byte num)
    {
        ActionParam param = new ActionParam();
        param["itemId"] = itemId;
        param["num"] = num;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PRODUCT_PENGREN,
                        ProductDec.OnGetPengRen,
                        param);
    }
}
