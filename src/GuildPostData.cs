/// <summary>
/// Reads permission settings from GuildPost_JY, one column per getter, for the row whose ID is
/// given, through a single lazily created instance. Every getter follows the same steps: it formats
/// a one-column SELECT with the id and runs it through QpDBProxy.ExecuteSyncQuery. It copies cell
/// [0, 0] out of the callback and parses it as a short once the call returns. Nothing is cached, so
/// checking several permissions for one row runs one query per check.
/// </summary>
public class GuildPostData
{
    private static GuildPostData instance;
    /// <summary>
    /// Created on the first read; every later read returns that same object.
    /// </summary>
    public static GuildPostData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildPostData();
            }
            return instance;
        }
    }
    //：创建者/长老设置职位权限
    public short GetSetJob(short id)
    {
        // result must be set by the callback before the return line reads it, so the method relies
        // on ExecuteSyncQuery having run the callback before it returns.
        string result = string.Empty;

        // The id is written into the command as decimal text, so id 3 yields [ID] = 3.
        string cmd = string.Format("SELECT [SetJob] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            // Only the first cell is taken; extra rows or columns are ignored.
            result = dbResult[0, 0];
        });

        // An empty or non-numeric cell makes short.Parse throw FormatException; values outside
        // -32768 to 32767 throw OverflowException.
        return short.Parse(result);
    }
    //：入会审批
    public short GetRecruit(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Recruit] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //：驱逐成员
    public short GetExpel(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Expel] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //：发布公会公告
    public short GetNotice(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Notice] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //：发布公会宣言
    public short GetMail(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Mail] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //：解散公会
    public short GetDissolution(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Dissolution] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // The stored value is returned unchanged; nothing here compares it with a threshold or a
        // post.
        return short.Parse(result);
    }
    //：外出
    public short GetOutgoing(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Outgoing] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // This is the same single-cell lookup as the other getters, reading the Outgoing column.
        return short.Parse(result);
    }
    //：辞去职位
    public short GetResignation(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Resignation] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //：开启公会活动
    public short GetOpenActivity(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [OpenActivity] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // OpenActivity and OpenWarfare are separate columns of the row, fetched by two separate
        // queries.
        return short.Parse(result);
    }
    //：开启公会战争
    public short GetOpenWarfare(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [OpenWarfare] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // The same empty-result rule holds: if the callback never runs, parsing the empty result
        // throws instead of returning 0.
        return short.Parse(result);
    }
    //：建设公会建筑
    public short GetUpBuilding(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [UpBuilding] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        return short.Parse(result);
    }
    //分配资源：创建者/长老/分配专属（或者所有人）
    public short GetAllocateResources(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [AllocateResources] FROM GuildPost_JY WHERE" +
                                "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });

        // Like the other permission columns this parses to short, so a blank cell in the table
        // makes the call throw rather than return 0.
        return short.Parse(result);
    }



}
