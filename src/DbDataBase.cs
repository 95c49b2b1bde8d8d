/*
 * Base for per-table lookup singletons: a subclass names its table through getTableName, and the
 * helpers build SQL against that table, run it through QpDBProxy and read the result cells;
 * GetIdListByte keeps the IDs below 100 as bytes after its first call.
 */
using System;
using System.Collections.Generic;

public abstract class DbDataBase<T> where T : new()
{
    private static T instance;
    /// <summary>
    /// Static, so the cache is held once per closed type DbDataBase&lt;T&gt; and is filled once,
    /// never refreshed.
    /// </summary>
    private static byte[] _listId;

    protected abstract string getTableName();

    public static T GetInstance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }

    public string GetFieldString(string strFieldName, int id)
    {
        string name = "";
        // Closing brackets are stripped so the field name cannot end the bracketed identifier
        // early; null becomes an empty name.
        string safeFieldName = (strFieldName ?? "").Replace("]", "");
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [" + safeFieldName + "] FROM " + getTableName() + " WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { name = dbResult[0, 0]; });

        return name;
    }

    internal int GetFieldInt(string strFieldName, int id)
    {
        return int.Parse(GetFieldString(strFieldName, id));
    }

    internal byte GetFieldByte(string strFieldName, int id)
    {
        return byte.Parse(GetFieldString(strFieldName, id));
    }


    /// <summary>
    /// 获取表中全部ID（ID小于100）
    /// </summary>
    /// <returns></returns>
    protected List<int> GetIdList()
    {
        List<int> skillsList = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT ID FROM " + getTableName() + " WHERE ID<100"),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                for (int i = 0; i < nRows; i++)
                {
                    skillsList.Add(int.Parse(dbResult[i, 0]));
                }
            });
        return skillsList;
    }

    /// <summary>
    /// 获取表中全部ID（字节数组，缓存）
    /// </summary>
    /// <returns></returns>
    protected byte[] GetIdListByte()
    {
        if (_listId != null)
            return _listId;

        List<int> idList = GetIdList();
        _listId = new byte[idList.Count];
        int index = 0;
        foreach (int nId in idList)
        {
            // IDs come from a query limited to ID<100, so for example ID 42 is stored as byte 42.
            _listId[index++] = (byte)nId;
        }

        return _listId;
    }
}
