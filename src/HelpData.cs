/// <summary>
/// Serves help entries from GameHelp_JY, where each row links to a parent row through LastId.
/// GetChildIdList goes one level down and GetLastId one level up. GetTitle and the two content
/// getters choose the English or default column by UseEnglish. All lookups go through
/// QpDBProxy.ExecuteSyncQuery on one instance that only this class can construct.
/// </summary>
public class HelpData
{
    static private HelpData instance;
    static public  HelpData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new HelpData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Private, so the only instance comes from GetInstance.
    /// </summary>
    private HelpData()
    {
    }

    public System.Collections.Generic.List<int> GetChildIdList(int lastId)
    {
        System.Collections.Generic.List<int> idList = new System.Collections.Generic.List<int>();

        // Only rows with Type 0 or 1 are listed; rows of any other Type are left out even when
        // their LastId matches.
        string cmd = string.Format("SELECT [id] FROM GameHelp_JY WHERE [LastId] = {0}" +
            " AND ([Type] = 0 OR [Type] = 1)" , lastId);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            // Each row's first column is parsed as an int; no matching rows leaves the list empty
            // rather than null.
            for (ushort i = 0; i < nRows; i++)
            {
                idList.Add(int.Parse(dbResult[i,0]));
            }
         });
        return idList;
    }

    public int GetLastId(int id)
    {
        // Stays 0 if the query fails or finds no row, so a missing id looks the same as a parent of 0.
        int lastId = 0;
        string cmd = string.Format("SELECT [LastId] FROM GameHelp_JY WHERE [id] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            if (nRows > 0) lastId = int.Parse(dbResult[0,0]);
        });
        return lastId;
    }

    public string GetTitle(int id)
    {
        // Stays null if the callback never runs.
        string title = null;

        string cmd = string.Format("SELECT [{1}] FROM GameHelp_JY WHERE [id] = {0}",
            id, PlatformAdaptManage.GetInstance.UseEnglish ? "Title_En" : "Title");
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            title = dbResult[0, 0];
        });
        return title;
    }

    public string[] GetContent(int id)
    {
        string[] content = null;

        string cmd = string.Format("SELECT [{1}] FROM GameHelp_JY WHERE [id] = {0}"
            , id, PlatformAdaptManage.GetInstance.UseEnglish ? "Content_En" : "Content");
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            // A cell holding the text "0" counts as no content and leaves the result null. Any
            // other text is split on newlines, so "a\nb" yields two lines.
            if (dbResult[0, 0] != "0")
            {
                content = dbResult[0, 0].Split('\n');  
            }
        });
        return content;
    }

    public string GetContentTts(int id)
    {
        string content = null;

        string cmd = string.Format("SELECT [{1}] FROM GameHelp_JY WHERE [id] = {0}"
            , id, PlatformAdaptManage.GetInstance.UseEnglish ? "Content_En" : "Content");
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            if (dbResult[0, 0] != "0")
            {
                // This uses the same column and "0" rule as GetContent, but returns one string
                // passed through GlobalMethod.GetRichTextString instead of split lines.
                content = GlobalMethod.GetRichTextString(dbResult[0, 0]);
            }
        });
        return content;
    }
}
