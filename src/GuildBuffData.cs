/// <summary>
/// Reads buff settings from GuildBuff_JY by row ID through a single lazily created instance. Each
/// getter runs one query via QpDBProxy.ExecuteSyncQuery and takes the first cell of the result.
/// </summary>
public class GuildBuffData
{
    private static GuildBuffData instance;
    public static GuildBuffData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildBuffData();
            }
            return instance;
        }
    }

    //Buff ID
    public int GetBuffID(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [BuffID] FROM GuildBuff_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return int.Parse(result);
    }

    //Buff描述
    public string GetDescribe(short id)
    {
        string result = string.Empty;

        // The column is picked at run time: {1} becomes Describe_En when UseEnglish is set and
        // Describe otherwise.
        string cmd = string.Format("SELECT [{1}] FROM GuildBuff_JY WHERE" + "[ID] = {0}", id,
            PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe");
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result =dbResult[0, 0];
        });

        // Returned without parsing, so it stays an empty string if the callback never runs.
        return result;
    }
}
