/*
 * Loads a binary table of T records and offers lookup by position or by id. Load reads a UInt32
 * row count, then lets each new T read its own row from the shared reader and return its id. Every
 * row goes into mItemList in file order. GetRecord and FindRecord return default(T) when nothing
 * matches, and FindRecord also logs an error with a stack trace.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class RecordTable<T> where T : table_csharp_interface, new()
{
    /// <summary>
    /// Load appends to any earlier data. Truncated bytes make the reader throw, which leaves the
    /// rows read so far in place.
    /// </summary>
    public bool Load(Byte[] bytes)
    {
        MemoryStream stream = new MemoryStream(bytes);

        using (BinaryReader reader = new BinaryReader(stream))
        {
            UInt32 rowcnt = reader.ReadUInt32();

            for (int i = 0; i < rowcnt; i++)
            {
                T iteminfo = new T();

                UInt32 id = iteminfo.Load(reader);

                // For a duplicate id only the first row enters mItemMap, so FindRecord returns
                // that row while Count still includes both.
                if (mItemMap.ContainsKey(id))
                {
                    UnityEngine.Debug.LogWarning(string.Format("表{0}中有重复id{1}", typeof(T), id));
                }
                else
                {
                    mItemMap.Add(id, iteminfo);
                }

                mItemList.Add(iteminfo);
            }

            reader.Close();

            stream.Dispose();
            stream.Close();
        }

        return true;
    }

    public int Count
    {
        get
        {
            return mItemList.Count;
        }
    }

    public T GetRecord(int idx)
    {
        if (idx >= 0 && idx < mItemList.Count)
        {
            return mItemList[idx];
        }

        return default(T);
    }

    public T FindRecord(UInt32 id)
    {
        if (mItemMap.ContainsKey(id))
        {
            return (T)mItemMap[id];
        }
        else
        {
            string errMsg = typeof(T) + id.ToString() + " not find, count: " + mItemMap.Count + "\n" + new System.Diagnostics.StackTrace(true);
            UnityEngine.Debug.LogError(errMsg);
            UnityEngine.Debug.Assert(false, errMsg);
        }

        return default(T);
    }

    private Hashtable mItemMap = new Hashtable();

    /*
     * 因为要对table中数据按顺序进行遍历，所以需要遍历结构。
     */
    public List<T> mItemList = new List<T>();
}
