/// <summary>
/// Looks up schedule values for one row of GuildBattle_JY by its ID, through a single lazily
/// created instance. Each getter formats a one-column SELECT with the id and runs it through
/// QpDBProxy.ExecuteSyncQuery. It copies the first cell out of the callback and parses it as a
/// short.
/// </summary>
public class GuildBattleData
{
    private static GuildBattleData instance;
    /// <summary>
    /// Created on the first read; every later read returns that same object.
    /// </summary>
    public static GuildBattleData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildBattleData();
            }
            return instance;
        }
    }

    //开始天
    public short GetStartDay(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [StartDay] FROM GuildBattle_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // If the callback never runs, result is still empty and short.Parse throws FormatException
        // rather than returning 0.
        return short.Parse(result);
    }

    //开始时间
    public short GetStartTime(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [StartTime] FROM GuildBattle_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }

    //持续时间
    public short GetDuration(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Duration] FROM GuildBattle_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }

}
