/// <summary>
/// Reads two values from ExploreTitle_JY by TitleID, each through its own synchronous QpDBProxy
/// query: a localized Describe text and the NeedFraction score.
/// </summary>
public class ExploreTitleData
{
    static ExploreTitleData instance;
    public static ExploreTitleData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ExploreTitleData();
            }
            return instance;
        }
    }

    public string GetDescribe(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM ExploreTitle_JY WHERE[TitleID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return data;
    }
    /// <summary>
    /// The cell is held as a string and parsed only after the query returns. If the callback never
    /// assigns it, int.Parse receives string.Empty and throws FormatException instead of returning
    /// 0.
    /// </summary>
    public int GetNeedFraction(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [NeedFraction] FROM ExploreTitle_JY WHERE[TitleID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            data = dbResult[0, 0];
        });
        return int.Parse(data);
    }
}
