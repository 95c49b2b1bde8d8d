/*
 * Reads war spirit suit rows from WarSpiritSuit_JY through a lazily created shared instance, one
 * synchronous QpDBProxy query per value. Name and description use the _En columns when the
 * platform uses English, and the attribute type and value are parsed from the first result cell.
 * GetSuitCount issues several queries, one per member column.
 */
using System;

public class WarSpiritSuitData
{

    private static WarSpiritSuitData instance;

    public static WarSpiritSuitData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new WarSpiritSuitData();
            return instance;
        }
    }

    public string GetItemName(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM WarSpiritSuit_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return itemName;
    }
    public int GetSuitCount(int id)
    {
        string itemName = "";
        int count=0;
        // Checks the columns Spirit1 through Spirit6 in order and stops at the first whose text is
        // "0". Example: Spirit1 = 12, Spirit2 = 7, Spirit3 = 0 gives 2; six non-zero columns give
        // 6.
        for(int i=1;i<7;++i)//假设最大为6个
        {
            // Argument 0 is the column suffix and argument 1 the id; the local is shared across
            // iterations, so it holds whatever the last callback wrote.
            QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Spirit{0}] FROM WarSpiritSuit_JY WHERE [ID] = {1}",i, id), delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemName = dbResult[0, 0];
            });
            if (itemName == "0")
                break;
            count ++;
        }
        return count;
    }

    public byte GetSuitAttrType(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM WarSpiritSuit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        // The Type cell must parse as a byte or byte.Parse throws.
        return byte.Parse(itemName);
    }

    public ushort GetSuitAttrValue(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Value] FROM WarSpiritSuit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public string GetItemDec(int id)
    {
        string itemName = "";
        // The description columns are Des and Des_En.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM WarSpiritSuit_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Des_En" : "Des"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return itemName;
    }
}
