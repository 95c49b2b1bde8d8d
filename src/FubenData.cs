/// <summary>
/// Looks up FB_JY rows by ID for a name and a story text in the active language, a scene file name,
/// and a start position. Each value comes from its own synchronous QpDBProxy query, whose callback
/// writes cell [0,0] into the local that is returned.
/// </summary>
public class FubenData
{
    static FubenData instance;
    public static FubenData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new FubenData();
            }
            return instance;
        }
    }

    public string GetFubenName(short id)
    {
        string name = "";
        // Name_En or Name is chosen on each call from PlatformAdaptManage.UseEnglish, so a change
        // of language affects later calls without any reload.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM FB_JY WHERE [ID] ={0}",id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate (string[,] dbResult, int nRows, int nColoms)
         {
             name = dbResult[0, 0];
         });
        return name;
    }

    public string GetFubenFileName(short id)
    {
        string name = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FileScenes] FROM FB_JY WHERE [ID] ={0}",id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    /// <summary>
    /// Both start coordinates are whole numbers parsed with int.Parse, and each defaults to 0 when
    /// nothing is assigned.
    /// </summary>
    public int GetStartX(short id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CoordinateX] FROM FB_JY WHERE [ID] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = int.Parse(dbResult[0, 0]);
        });
        return result;
    }

    /// <summary>
    /// The Z start coordinate is read from the CoordinateY column, so the table's Y value becomes
    /// the Z position returned here.
    /// </summary>
    public int GetStartZ(short id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CoordinateY] FROM FB_JY WHERE [ID] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = int.Parse(dbResult[0, 0]);
        });
        return result;
    }

    public string GetFubenStory(short id)
    {
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM FB_JY WHERE [ID] ={0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Story_En" : "Story"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });
        return result;
    }
}
