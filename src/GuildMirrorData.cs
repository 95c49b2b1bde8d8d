/// <summary>
/// Reads mirror activity rows from ActivityMirror_JY by ID through a single lazily created
/// instance. GetName returns the text for the current language, and GetBattleScore parses the
/// Fraction column as an int. Both getters query through QpDBProxy.ExecuteSyncQuery and take the
/// first cell of the result.
/// </summary>
public class GuildMirrorData
{
    private static GuildMirrorData instance;
    public static GuildMirrorData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildMirrorData();
            }
            return instance;
        }
    }

    //名称
    public string GetName(short id)
    {
        string result = string.Empty;
        
      
        // The column name is filled in at {1}: Nane_En when UseEnglish is set, Nane otherwise.
        string cmd = string.Format("SELECT [{1}] FROM ActivityMirror_JY WHERE" +
                                "[ID] = {0}", id,
            PlatformAdaptManage.GetInstance.UseEnglish ? "Nane_En" : "Nane");
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return result;
    }

    //战斗积分
    public int GetBattleScore(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Fraction] FROM ActivityMirror_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return int.Parse(result);
    }
}
