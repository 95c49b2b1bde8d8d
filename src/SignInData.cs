/*
 * Reads sign-in entries from the SignIn_JY table through the shared QpDBProxy, using a lazily
 * created shared instance. The getters fetch one column of a row by its short ID and parse it
 * where it is numeric. GetIDListByType lets the database filter rows by Type and returns their IDs
 * in result order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignInData {
    private static SignInData instance;
    public static SignInData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new SignInData();
            }
            return instance;
        }
    }
    /// <summary>
    /// 签到类型
    /// </summary>
    /// <param name="id">Identifier.</param>
    public short GetType(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM SignIn_JY WHERE[ID] = {0}",
          id), (string[,] dbResult, int nRows, int nColoms) =>

          {
              data = dbResult[0, 0];
          });
        return short.Parse(data);
    }

    public short GetSignInDays(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SignInDays] FROM SignIn_JY WHERE[ID] = {0}",
          id), (string[,] dbResult, int nRows, int nColoms) =>

          {
              data = dbResult[0, 0];
          });
        return short.Parse(data);
    }
    public string GetRewardDes(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardDes] FROM SignIn_JY WHERE[ID] = {0}",
          id), (string[,] dbResult, int nRows, int nColoms) =>

          {
              data = dbResult[0, 0];
          });
        return data;
    }

    /// <summary>
    /// 根据签到类型获取签到ID列表
    /// </summary>
    /// <param name="type">Type.</param>
    public List<byte> GetIDListByType(byte type)
    {

        List<byte> idList = new List<byte>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ID] FROM SignIn_JY WHERE[Type] = {0}",
             type), (string[,] dbResult, int nRows, int nColoms) =>
             {
                 for (int n = 0; n < nRows; n++)
                 {
                     // Each ID must fit in a byte: a value above 255 makes byte.Parse throw
                     // OverflowException, and no list is returned.
                     idList.Add(byte.Parse(dbResult[n, 0]));
                 }

             });
        return idList;
    }
}
