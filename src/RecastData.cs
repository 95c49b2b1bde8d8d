/// <summary>
/// Reads per-id values from the Remove_JY table through the shared QpDBProxy connection, one column
/// per call. The stats come in Max/One pairs for Mana, HP, MP, Attack, Defense, Speed and Qipo, and
/// GeNature reads a single Nature byte. Each getter parses the first cell inside the callback and
/// returns the captured value. A failed query never runs the callback, so the default 0 comes back.
/// </summary>
public class RecastData
{
    static RecastData instance;
    public static RecastData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new RecastData();
            }

            return instance;
        }
    }


    /// <summary>
    /// byte.Parse accepts 0..255. A larger or negative Nature value throws OverflowException inside
    /// the callback, and that exception leaves ExecuteSyncQuery before it returns.
    /// </summary>
    public byte GeNature(short id)
    {
        byte Nature = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [Nature] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            Nature = byte.Parse(dbResult[0, 0]);
        });
        return Nature;
    }




    public short GetManaMax(short id)
    {
        short RemoveMax = 0;
        // An id with no row hands the callback the empty placeholder cell, and short.Parse throws
        // FormatException on it rather than leaving 0. Only a failed query yields 0.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ManaRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }



    /// <summary>
    /// Each One getter reads the companion column of its Max getter for the same id. The two values
    /// come from separate queries, so each one makes its own sqlite3_get_table call.
    /// </summary>
    public short GetManaOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ManaRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }






    public short GetHPMax(short id)
    {
        short RemoveMax = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [HPRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;


    }

    public short GetHPOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [HPRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }








    public short GetMPMax(short id)
    {
        short RemoveMax = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [MPRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }



    public short GetMPOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [MPRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }


    public short GetAttackMax(short id)
    {
        short RemoveMax = 0;
        // Column prefixes do not always match the method names: the Attack getters read Atk
        // columns and the Defense getters read Def columns.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [AtkRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }


    public short GetAttackOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [AtkRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }



    public short GetDefenseMax(short id)
    {
        short RemoveMax = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [DefRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }

    public short GetDefenseOne(short id)
    {
        short Removeone = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [DefRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            Removeone = short.Parse(dbResult[0, 0]);
        });
        return Removeone;
    }





    public short GetSpeedMax(short id)
    {
        short RemoveMax = 0;
        // Speed values go through short.Parse, so anything outside -32768..32767 throws
        // OverflowException.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [SpeedRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }


    public short GetSpeedOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [SpeedRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }


    public short GetQipoMax(short id)
    {
        short RemoveMax = 0;
        // The id is formatted straight into the SQL text, e.g. id 7 gives SELECT [QipoRemoveMax]
        // FROM Remove_JY WHERE [ID] =7.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [QipoRemoveMax] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveMax = short.Parse(dbResult[0, 0]);
        });
        return RemoveMax;
    }

    public short GetQipoOne(short id)
    {
        short RemoveOne = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [QipoRemoveOne] FROM Remove_JY WHERE [ID] ={0}", id), (dbResult, nRows, nColoms) =>
        {
            RemoveOne = short.Parse(dbResult[0, 0]);
        });
        return RemoveOne;
    }

}
