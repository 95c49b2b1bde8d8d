/*
 * Reads pet level rows from PetLv_JY by level through a lazily created shared instance, with one
 * synchronous query per getter.
 */
using UnityEngine;

public class PetLevelData
{
    private static PetLevelData instance;
    public static PetLevelData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new PetLevelData();
            }

            return instance;
        }
    }

    private PetLevelData() { }

    public int GetUpExp(int Lv)
    {
        
        int exp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpExp] FROM PetLv_JY WHERE [PetLv] = {0}", Lv), delegate (string[,] dbResult, int nRows, int nColoms) {
            exp = int.Parse(dbResult[0, 0]);
            
        });
        return exp;
    }
    /// <summary>
    /// id is matched against PetLv. The result is true only when MaxLv parses to exactly 1, so "0"
    /// or "2" give false and non-numeric text throws.
    /// </summary>
    public bool GetMaxLv(int id)
    {
        bool ismaxLv = false;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MaxLv] FROM PetLv_JY WHERE [PetLv] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            ismaxLv = int.Parse(dbResult[0, 0])==1? true : false;

        });
        return ismaxLv;
    }

}
