/*
 * Looks up mount level experience from the MountUpLv_JY table through one shared instance that
 * GetInstance creates on first use.
 */
using UnityEngine;

public class MountUpLvData {
    private static MountUpLvData instance;
    public static MountUpLvData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new MountUpLvData();
            }

            return instance;
        }
    }

    private MountUpLvData() { }

    public int GetUpExp(int id)
    {
        
        int exp = 0;
        // id is matched against Lv, and the first result cell goes through int.Parse, so
        // non-numeric text throws.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Exp] FROM MountUpLv_JY WHERE [Lv] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            exp = int.Parse(dbResult[0, 0]);

        });
        return exp;
    }



}
