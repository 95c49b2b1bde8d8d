/// <summary>
/// Reads guild-activity settings from GuildActivity_JY by ID: the required guild level, the start
/// day and start time as raw strings, the duration, the capital and the start post. Each getter
/// copies cell [0,0] into a string inside the query callback. The numeric getters parse that string
/// only after ExecuteSyncQuery returns.
/// </summary>
public class GuildActivityData
{
    static GuildActivityData instance;
    public static GuildActivityData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildActivityData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Parsing happens outside the callback, so an unassigned cell leaves string.Empty and
    /// short.Parse throws FormatException instead of returning 0. GetDuration, GetCapital and
    /// GetStartPost behave the same way.
    /// </summary>
    public short GetGuildLv(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [GuildLv] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return short.Parse(data);
    }

    /// <summary>
    /// StartDay and StartTime are returned unparsed, so any format they have is handled by callers.
    /// string.Empty means the callback stored nothing.
    /// </summary>
    public string GetStartDay(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [StartDay] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return data;
    }

    public string GetStartTime(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [StartTime] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return data;
    }
    public short GetDuration(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Duration] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return short.Parse(data);
    }

    /// <summary>
    /// Capital is parsed as int while the other numeric columns here use short, so only Capital may
    /// exceed 32767.
    /// </summary>
    public int GetCapital(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Capital] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return int.Parse(data);
    }

    public short GetStartPost(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [StartPost] FROM GuildActivity_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return short.Parse(data);
    }
}
