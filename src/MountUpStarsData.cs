/*
 * Reads the UpStarsNumbers value for a star count from MountUpStars_JY, through a shared instance
 * that GetInstance creates on first use.
 */
using UnityEngine;


public class MountUpStarsData {

    private static MountUpStarsData instance;
    public static MountUpStarsData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new MountUpStarsData();
            }

            return instance;
        }
    }
    public int GetUpStarItem(int id)
    {
        int school = 0;
        // id is matched against Stars; only the first result cell is read, and int.Parse throws if
        // its text is not numeric.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpStarsNumbers] FROM MountUpStars_JY WHERE [Stars] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = int.Parse(dbResult[0, 0]);

        });
        return school;

    }
  
}
