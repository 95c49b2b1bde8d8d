/// <summary>
/// Looks up reward rows in QuestionReward_JY through the shared QpDBProxy connection, one column
/// per call. GetRewardId maps a score to a reward row id by scanning the FractionMax values and
/// then querying again by the matching value. The other getters read a single numeric column of
/// that row by id and parse it as an int.
/// </summary>
public class QuestionRewardData
{
    static QuestionRewardData instance;
    public static QuestionRewardData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new QuestionRewardData();
            }

            return instance;
        }
    }

    /// <summary>
    /// Rows are scanned in the order the query returns them, since there is no ORDER BY, and the
    /// first FractionMax at or above score wins. Example: maxima 60, 80 and 100 with score 75 skip
    /// 60 and pick 80. When no row qualifies or the table is empty, data stays "0" and the result
    /// is 0.
    /// </summary>
    public short GetRewardId(ushort score)
    {
        string data = "0";

        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [FractionMax] FROM QuestionReward_JY"), (dbResult, nRows, nColoms) =>
        {
            for (int i = 0; i < nRows; i++)
            {
                int max = int.Parse(dbResult[i, 0]);
                if (max >= score)
                {
                    // The second query runs inside the first callback, while the outer table is
                    // still allocated. It yields the ID from the first row returned with that
                    // FractionMax, so rows that share a maximum resolve to one of them.
                    data = GetIdByMax(dbResult[i, 0]);
                    return;
                }
            }
        });

        // An empty string from GetIdByMax makes short.Parse throw FormatException, and an ID
        // outside -32768..32767 throws OverflowException.
        return short.Parse(data);
    }

    string GetIdByMax(string max)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ID] FROM QuestionReward_JY WHERE[FractionMax] = {0}", max), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return data;
    }

    /// <summary>
    /// A failed query leaves data empty, and an id with no row yields the empty placeholder cell.
    /// Both end in int.Parse throwing FormatException rather than returning 0.
    /// </summary>
    public int GetFractionMin(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [FractionMin] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetFractionMax(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [FractionMax] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetMoney(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [Money] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetPlayerExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [PlayerExp] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetPetExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [PetExp] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetPracticeExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [PracticeExp] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    /// <summary>
    /// GetItemID1..3 and GetItemNumber1..3 pair up by suffix and share the same parse-or-throw
    /// behavior as GetFractionMin.
    /// </summary>
    public int GetItemID1(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemID1] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetItemNumber1(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemNumber1] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetItemID2(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemID2] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetItemNumber2(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemNumber2] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetItemID3(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemID3] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }

    public int GetItemNumber3(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ItemNumber3] FROM QuestionReward_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            data = dbResult[0, 0];
        });

        return int.Parse(data);
    }
}
