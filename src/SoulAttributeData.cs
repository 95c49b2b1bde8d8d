/// <summary>
/// 元神属性数据
/// </summary>
public class SoulAttributeData
{
    /// <summary>
    /// Holds the object handed out by GetInstance; the public constructor still allows separate
    /// instances.
    /// </summary>
    private static SoulAttributeData instance;

    public SoulAttributeData()
    {
    }

    /// <summary>
    /// 获取元神ID
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public int GetSoulId(int id)
    {
        // The text is parsed after the query, outside the callback, so if nothing is written the
        // parse sees string.Empty and int.Parse throws a FormatException instead of returning 0.
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SoulID] FROM SoulAttribute_JY WHERE[CorrespondItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return int.Parse(data);
    }

    /// <summary>
    /// 获取物品ID
    /// </summary>
    /// <param name="id">元神ID</param>
    /// <returns></returns>
    public int GetSoulItemId(int id)
    {
        // The reverse of GetSoulId: it filters by SoulID and returns CorrespondItemID, so feeding
        // it GetSoulId's result maps back to an item ID when the pairing is one-to-one.
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [CorrespondItemID] FROM SoulAttribute_JY WHERE[SoulID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return int.Parse(data);
    }

    /// <summary>
    /// 获取元神描述
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public string GetSoulDec(int id)
    {
        string data = string.Empty;
        // The English flag picks SoulDec_En instead of SoulDec; the text is returned unparsed, so
        // an unset value comes back as an empty string.
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}] FROM SoulAttribute_JY WHERE[CorrespondItemID] = {0}", id,
                PlatformAdaptManage.GetInstance.UseEnglish == false ? "SoulDec" : "SoulDec_En"),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return data;
    }

    /// <summary>
    /// 获取元神属性类型
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public short GetAttributeType(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [AttributeType] FROM SoulAttribute_JY WHERE[CorrespondItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return short.Parse(data);
    }

    /// <summary>
    /// 获取元神属性数值
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public ushort GetAttributeValue(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [AttributeValue] FROM SoulAttribute_JY WHERE[CorrespondItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        // AttributeValue is parsed as unsigned, so a negative stored value makes ushort.Parse
        // throw.
        return ushort.Parse(data);
    }

    /// <summary>
    /// 获取元神道术等级显示
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public short GetTaoismLv(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [TaoismLv] FROM SoulAttribute_JY WHERE[CorrespondItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return short.Parse(data);
    }

    public static SoulAttributeData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new SoulAttributeData();
            return instance;
        }
    }
}
