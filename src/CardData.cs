/// <summary>
/// Singleton whose getters each run one synchronous query against Card_JY for a single column of
/// the card with the given ID, and copy the first cell of the result out through the callback. Text
/// columns are returned as read, while numeric columns go through byte.Parse. Nothing is kept
/// between calls, so every call queries again.
/// </summary>
public class CardData
{
    private static CardData instance;
    public static CardData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new CardData();
            }
            return instance;
        }
    }

    public string GetName(short id)
    {
        string data = string.Empty;
        // For id 12 the query is "SELECT [Name] FROM Card_JY WHERE[ID] = 12". The callback reads
        // only cell [0, 0], and data stays empty unless the callback assigns it.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Name] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return data;
    }

    public byte GetType(short id)
    {
        byte data = 0;
        // byte.Parse throws FormatException on non-numeric text and OverflowException above 255;
        // data stays 0 if the callback never runs.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = byte.Parse(dbResult[0, 0]);
            });

        return data;
    }

    public byte GetCost(short id)
    {
        byte data = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Cost] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = byte.Parse(dbResult[0, 0]);
            });

        return data;
    }

    public byte GetAtk(short id)
    {
        byte data = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Atk] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = byte.Parse(dbResult[0, 0]);
            });

        return data;
    }

    public byte GetHp(short id)
    {
        byte data = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Hp] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = byte.Parse(dbResult[0, 0]);
            });

        return data;
    }

    public string GetSound(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Sound] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return data;
    }

    public string GetDes(short id)
    {
        string data = string.Empty;
        // Only the Des column is read; unlike EnvironmentData, no column is chosen by language
        // here.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Des] FROM Card_JY WHERE[ID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return data;
    }
}
