/// <summary>
/// Reads set-upgrade requirements from EquipSet_JY, keyed by set level, and an effect type and
/// value from Item_JY, keyed by item id. Each read is one synchronous QpDBProxy query whose
/// callback writes cell [0,0] into a local that is then returned. A single shared instance is
/// created the first time GetInstance is accessed.
/// </summary>
public class EquipSetData
{
    static EquipSetData instance;
    public static EquipSetData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new EquipSetData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns SetNumber for the given set level as a short. SetMoney below reads the coin amount
    /// from the same row.
    /// </summary>
    public short GetSetNumber(byte setLv)
    {
        short setNumber = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SetNumber] FROM EquipSet_JY WHERE [EquipSetLv] ={0}", setLv), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            setNumber = short.Parse(dbResult[0, 0]);
        });
        return setNumber;
    }

    public int GetSetMoney(byte setLv)
    {
        int setMoney = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SetMoney] FROM EquipSet_JY WHERE [EquipSetLv] ={0}", setLv), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            setMoney = int.Parse(dbResult[0, 0]);
        });
        return setMoney;
    }

    /// <summary>
    /// Although the class is about equipment sets, this getter and the next query Item_JY by
    /// ItemId. Both parse with byte.Parse, so stored values must fall within 0–255.
    /// </summary>
    public byte GetSetValueType(int id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EffectType] FROM Item_JY WHERE [ItemId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            type = byte.Parse(dbResult[0, 0]);
        });
        return type;
    }

    public byte GetSetValue(int id)
    {
        byte value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EffectValue] FROM Item_JY WHERE [ItemId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = byte.Parse(dbResult[0, 0]);
        });
        return value;
    }
}
