/*
 * Wraps a native SQLite library through P/Invoke and reads question and riddle text from one
 * shared database connection. QpDBProxy is a lazily created singleton. Its constructor initializes
 * SQLite, opens the database file under GameEnvironment.DataPath and applies a key.
 * ExecuteSyncQuery then runs a query with sqlite3_get_table, copies every cell into a managed
 * string grid and passes that grid to a callback before it returns. Each QuestionData getter
 * builds a SELECT, assigns a captured local inside that callback and returns it afterwards. Clear
 * closes the handle and shuts SQLite down, and the same instance then answers no further queries.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Random = UnityEngine.Random;

public class QpDBProxy
{
    private const string strSqliteLib = "sqlite3";
    [DllImport(strSqliteLib, EntryPoint = "sqlite3_open", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_open([MarshalAs(UnmanagedType.LPStr)] string filename, ref IntPtr ppDb);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_initialize", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_initialize();

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_shutdown", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_shutdown();

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_key", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_key(IntPtr db, [MarshalAs(UnmanagedType.LPStr)] string key, int nkeyLen);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_close", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_close(IntPtr db);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_get_table", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern int sqlite3_get_table(IntPtr db, [MarshalAs(UnmanagedType.LPStr)] string sql, ref IntPtr data, ref int row, ref int Column, ref IntPtr error);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_free_table", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern void sqlite3_free_table(IntPtr data);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_errmsg", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern System.IntPtr sqlite3_errmsg(System.IntPtr db);

    [DllImport(strSqliteLib, EntryPoint = "sqlite3_free", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
    static extern void sqlite3_free(System.IntPtr err);

    /// <summary>
    /// Set on the first GetInstance read and never reset, not even by Clear.
    /// </summary>
    static QpDBProxy      instance;

    public static QpDBProxy GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new QpDBProxy();
            }
            return instance;
        }
    }

    /// <summary>
    /// IntPtr.Zero means there is no connection, and ExecuteSyncQuery then returns false without
    /// calling the callback.
    /// </summary>
    IntPtr  hDb = IntPtr.Zero;

    QpDBProxy()
    {
        int nRet = QpDBProxy.sqlite3_initialize();
        Debug.Log("sqlite3_initialize() ret " + nRet.ToString());

        string filename = null;

        filename = GameEnvironment.DataPath + "Fairyland.db";

        OpenSqliteDb(filename);
    }

    public void Clear()
    {
        if (hDb != IntPtr.Zero)
        {
            int nRet = QpDBProxy.sqlite3_close(hDb);
        }
        // GetInstance never builds a second instance, so after this line every later
        // ExecuteSyncQuery on the singleton returns false at once.
        hDb = IntPtr.Zero;

        QpDBProxy.sqlite3_shutdown();
    }

    void OpenSqliteDb(string filename)
    {
        // sqlite3_open writes the handle straight into hDb through the ref parameter. Whatever it
        // writes, even on failure, stays there, and LogDbError reads the error message from it.
        int nRet = QpDBProxy.sqlite3_open(filename, ref hDb);
        if (nRet != 0)
        {
            LogDbError("sqlite3_open " + filename);
            return;
        }

        string key = "<database-key>";
        // The key is applied right after opening and before any query, with key.Length (the
        // character count) as its length. A failure here is only logged and hDb stays set, so
        // queries are still attempted later.
        nRet = QpDBProxy.sqlite3_key(hDb, key, key.Length);
        if (nRet != 0)
        {
            LogDbError("sqlite3_key");
            return;
        }
    }

    void LogDbError(string funname)
    {
        if (hDb != IntPtr.Zero)
        {
            string reason = Marshal.PtrToStringAnsi(sqlite3_errmsg(hDb));
            Debug.LogError(funname + " : " + reason);
        }
        else
        {
            Debug.LogError(funname + " : hDb == IntPtr.Zero");
        }
    }

    /// <summary>
    /// Runs sql synchronously and invokes cb on the calling thread before returning, which is why
    /// callers can assign captured locals inside cb and read them right after. It returns true only
    /// when sqlite3_get_table succeeded. On failure cb is never called, and callers keep whatever
    /// default they set.
    /// </summary>
    public bool ExecuteSyncQuery(string sql, DBResultCallBack cb)
    {
        bool res = false;
        if (hDb == IntPtr.Zero)
        {
            return res;
        }

        IntPtr pError = IntPtr.Zero;
        IntPtr itPtr = IntPtr.Zero;

        int nColoms = 0;
        int nRows = 0;

        int nRet = QpDBProxy.sqlite3_get_table(hDb, sql, ref itPtr, ref nRows, ref nColoms, ref pError);
        // On error SQLite supplies its own message string in pError, which is copied and then
        // released with sqlite3_free.
        if (nRet != 0)
        {
            string pMsg = Marshal.PtrToStringAnsi(pError);
            Debug.LogWarning(string.Format("ExecuteQuery error {0}, {1}", nRet, pMsg));
            QpDBProxy.sqlite3_free(pError);
            Debug.LogWarning("sqlite3_get_table ret " + nRet.ToString() + ",\tSql:" + sql);
            return res;
        }

        // When both counts are zero, cb still runs, with a 1x1 grid holding an empty string and
        // nRows set to 0. Callers that read dbResult[0, 0] therefore get "" instead of an index
        // error.
        if (nRows == 0 && nColoms == 0)
        {
            Debug.LogError("sqlite3_get_table nRows == 0 && nColoms == 0 " + nRet.ToString() + ",\tSql:" + sql);

            string[,] strArr2 = new string[1, 1];
            strArr2[0, 0] = "";
            cb(strArr2, nRows, nColoms);
        }
        else
        {
            string[,] strArr = new string[nRows, nColoms];
            IntPtr ptr = IntPtr.Zero;

            // sqlite3_get_table returns a flat array of char pointers whose first nColoms entries
            // are column names, so copying starts at index nColoms. Example with 2 rows and 3
            // columns: i = 3 fills row 0 from entries 3..5, i = 6 fills row 1 from entries 6..8,
            // then i = 9 exceeds 2 * 3 = 6 and the loop ends.
            int i = nColoms;
            int nRow = 0;
            while (nRows != 0 && nColoms != 0 && i <= nRows * nColoms)
            {
                int nIndex = i;
                for (int j = 0; j < nColoms; j++)
                {
                    // Each entry is read as a pointer at byte offset IntPtr.Size * nIndex from the
                    // start of the table. A SQL NULL cell is a null pointer, which PtrToStringAnsi
                    // turns into null.
                    ptr = (IntPtr)Marshal.PtrToStructure(new IntPtr(itPtr.ToInt64() + IntPtr.Size * nIndex++), typeof(IntPtr));
                    strArr[nRow, j] = Marshal.PtrToStringAnsi(ptr);
                }
                i = i + nColoms;
                nRow++;
            }
            cb(strArr, nRows, nColoms);
            strArr = null;
        }

        res = true;
        // The native table is freed only after cb has returned, and cb works on managed string
        // copies.
        QpDBProxy.sqlite3_free_table(itPtr);
        return res;
    }

    public delegate void DBResultCallBack(string[,] dbResult, int nRows, int nColoms);
}

public class QuestionData
{
    static QuestionData instance;
    public static QuestionData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new QuestionData();
            }

            return instance;
        }
    }

    public int GetRandomId(int type)
    {
        // A negative type drops the filter because the null argument formats as nothing, giving
        // SELECT [ID] FROM Question_JY. A type of 3 gives SELECT [ID] FROM Question_JY WHERE
        // QuestionType=3.
        string sql = string.Format(@"SELECT [ID] FROM Question_JY{0}", type >= 0 ? " WHERE QuestionType=" + type : null);
        int id = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(sql, (dbResult, nRows, nColoms) =>
        {
            // The int overload of Random.Range excludes the upper bound, so index falls in
            // 0..nRows-1. When the query fails or finds no row, id stays 0.
            int index = Random.Range(0, nRows);
            if (nRows > 0) id = int.Parse(dbResult[index, 0]);
        });

        return id;
    }
    public string GetQuestion(short id)
    {
        string data = string.Empty;
        // The column depends on UseEnglish at call time, e.g. id 12 with English gives SELECT
        // [Question_En] FROM Question_JY WHERE[ID] = 12. A failed query and an id with no row both
        // return an empty string.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Question_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Question_En" : "Question"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }
    public string GetAnswer(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Question_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Answer_En" : "Answer"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }
    public string GetOption1(short id)
    {
        string data = string.Empty;
        // GetOption1 to GetOption3 and GetAnswer differ from GetQuestion only in the column pair
        // they choose between.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Question_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Option1_En" : "Option1"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }
    public string GetOption2(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Question_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Option2_En" : "Option2"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }
    public string GetOption3(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Question_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Option3_En" : "Option3"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }

    public string GetRiddle(byte id)
    {
        string data = string.Empty;
        // Riddles are read from Riddle_JY with a byte id, so only ids 0 to 255 can be requested.
        // The column choice mirrors GetQuestion.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Riddle_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Question_En" : "Question"), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }

}
