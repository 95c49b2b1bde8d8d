/// <summary>
/// Resolves release ids from ReleaseMountsPet_JY by RelationID and reads the ingot count for one
/// id, all through the shared QpDBProxy connection.
/// </summary>
public class ReleaseMountsPetData
{
    static ReleaseMountsPetData instance;
    public static ReleaseMountsPetData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ReleaseMountsPetData();
            }

            return instance;
        }
    }

    public short GetRestPetID(short id)
    {
        short data = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ID] FROM ReleaseMountsPet_JY WHERE[RelationID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            // The loop keeps the last parsed id when none falls in 1..1000, so rows 1500 and 2001
            // return 2001. Only an empty result leaves 0.
            for (int i = 0; i < nRows; i++)
            {
                data = short.Parse(dbResult[i, 0]);
                if (data > 0 && data <= 1000)
                    break;
            }
        });

        return data;
    }
    public short GetRestHorseID(short id)
    {
        short data = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ID] FROM ReleaseMountsPet_JY WHERE[RelationID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            // Same scan as GetRestPetID, with the range 1001..2000 instead.
            for (int i = 0; i < nRows; i++)
            {
                data = short.Parse(dbResult[i, 0]);
                if (data > 1000 && data <= 2000)
                    break;
            }
        });

        return data;
    }

    public int GetIngotNumber(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [IngotNumber] FROM ReleaseMountsPet_JY WHERE[ID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            // The nRows check skips the empty placeholder cell, and the empty-string test turns
            // both a missing row and a failed query into 0.
            if (nRows > 0)
                data = dbResult[0, 0];
        });

        return string.IsNullOrEmpty(data) ? 0 : int.Parse(data);
    }
}
