/// <summary>
/// Reads food item settings from GuildFood_JY by row ID through a single lazily created instance.
/// Each getter runs one query via QpDBProxy.ExecuteSyncQuery and parses the first returned cell as
/// a short.
/// </summary>
public class GuildFoodData  
{
     private static GuildFoodData instance;
    public static GuildFoodData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildFoodData();
            }
            return instance;
        }
    }
    //物品ID
    public short GetItemID(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [ItemID] FROM GuildFood_JY WHERE" + "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }

    //生活度
    public short GetGuildMoney(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [GuildMoney] FROM GuildFood_JY WHERE" + "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // The column is GuildMoney but it is parsed as a short, so a stored value above 32767
        // throws OverflowException.
        return short.Parse(result);
    }
   

}
