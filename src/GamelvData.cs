/// <summary>
/// Answers player-level questions from PlayerLv_JY: the experience needed at a level, the level cap
/// for a given open-time day, the open-time thresholds around a day, and the overall top level. The
/// day-threshold methods scan OpenTime in the order rows are returned, so their results are
/// meaningful only when OpenTime never decreases from row to row. GetMaxLv calls GetISMaxLv for
/// each level row, which issues a further query inside its own query's callback until it finds a
/// flagged level.
/// </summary>
public class GamelvData
{
    static GamelvData instance;
    public static GamelvData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamelvData();
            }
            return instance;
        }
    }

    private GamelvData() { }

    public int GetUpgradeExp(int id)
    {
        int upgradeExp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerUpExp] FROM PlayerLv_JY WHERE [PlayerLv] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
       {
           upgradeExp = int.Parse(dbResult[0, 0]);
       });
        return upgradeExp;
    }

    /// <summary>
    /// Needs an exact OpenTime match and takes PlayerLv from the last matching row. At least one
    /// row must match, because index nRows - 1 is read. The default of 1 remains only if the
    /// callback never assigns.
    /// </summary>
    public int GetMaxPlayerLv(int day)
    {
        int value = 1;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerLv] FROM PlayerLv_JY WHERE [OpenTime] = {0}", day), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = int.Parse(dbResult[nRows - 1, 0]);
        });
        return value;
    }

    /// <summary>
    /// Keeps the last OpenTime that is not above nowday. For example, rows 0, 0, 7, 14 with nowday
    /// 10 give 7, and nowday 14 gives 14. If the first row is already above nowday, the result
    /// stays 1.
    /// </summary>
    public int GetNowLimitDay(int nowday)
    {
        int value = 1;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [OpenTime] FROM PlayerLv_JY"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            for (int i = 0; i < nRows; i++)
            {
                int time = int.Parse(dbResult[i, 0]);
                if (nowday < time)
                {
                    break;
                }
                value = time;
            }
        });
        return value;
    }

    /// <summary>
    /// Uses the same scan but returns the first OpenTime strictly above nowday. For example, rows
    /// 0, 0, 7, 14 with nowday 10 give 14. If no row is above nowday, 1 is returned.
    /// </summary>
    public int GetNextLimitDay(int nowday)
    {
        int value = 1;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [OpenTime] FROM PlayerLv_JY"), delegate (string[,] dbResult, int nRows, int nColoms)
          {
              for (int i = 0; i < nRows; i++)
              {
                  int time = int.Parse(dbResult[i, 0]);
                  if (nowday < time)
                  {
                      value = time;
                      break;
                  }
              }
          });
        return value;
    }

    public int GetMaxLv()
    {
        // 200 is returned when no row has its MaxLv flag set.
        int value = 200;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerLv] FROM PlayerLv_JY"), delegate (string[,] dbResult, int nRows, int nColoms)
         {
             for (int i = 0; i < nRows; i++)
             {
                 int level = int.Parse(dbResult[i, 0]);
                 bool _isMaxLv = GetISMaxLv(level);
                 if (_isMaxLv == true)
                 {
                     value = level;
                     break;
                 }
             }
         });
        return value;
    }


    public bool GetISMaxLv(int level)
    {
        bool value = false;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MaxLv] FROM PlayerLv_JY WHERE [PlayerLv] = {0}", level), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            // Only a stored 1 counts as the top level; any other integer counts as false.
            value = int.Parse(dbResult[0, 0]) == 1 ? true : false;
        });
        return value;
    }
}
