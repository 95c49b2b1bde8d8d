/*
 * Reads crafting recipe fields from the Product_JY row whose ID matches, with one synchronous
 * query per getter, through a shared instance that GetInstance creates on first use. A recipe
 * lists up to five materials as paired columns, MaterialN holding the material and NumN its count.
 * Reading a full recipe therefore takes ten separate queries, plus any cost, rate or fail lookups.
 * Each getter starts at 0, lets the callback overwrite it from the first result cell, and returns
 * it; Parse throws when the cell text does not fit the type.
 */
using UnityEngine;

public class ProductItemData
{
    private static ProductItemData instance;
    public static ProductItemData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ProductItemData();
            }
            return instance;
        }
    }

    private ProductItemData() { }
    public int GetItemType(int id)
    {
        
        int level = 0;
        // Type is parsed with int.Parse from the first result cell; nRows is not checked.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    /// <summary>
    /// The grade returned here is the ReqSkillLevel column of the row.
    /// </summary>
    public int GetItemGrade(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ReqSkillLevel] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    /// <summary>
    /// Material1 pairs with Num1 from GetItemMaterialNum1, so for a row with Material1 = 3005 and
    /// Num1 = 2 the two calls return 3005 and 2.
    /// </summary>
    public int GetItemMaterial1(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Material1] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterialNum1(int id)
    {

        int level = 0;
        // Counts come from the NumN columns of the same row, not from the material getters.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Num1] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterial2(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Material2] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterialNum2(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Num2] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    /// <summary>
    /// Slots 3 to 5 follow the same column pattern, so a caller that wants every material must call
    /// each Material and Num getter separately.
    /// </summary>
    public int GetItemMaterial3(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Material3] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterialNum3(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Num3] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterial4(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Material4] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterialNum4(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Num4] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }
    public int GetItemMaterial5(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Material5] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);

        });
        return level;
    }        

    public int GetItemMaterialNum5(int id)
    {

        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Num5] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            level = int.Parse(dbResult[0, 0]);
        });
        return level;
    }
    public int GetItemXianbi(int id)
    {

        int itemXianbi = 0;
        // CostXianbi is parsed as an int, so a cost above int.MaxValue throws OverflowException.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CostXianbi] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            itemXianbi = int.Parse(dbResult[0, 0]);

        });
        return itemXianbi;
    }
    /// <summary>
    /// SucessRate is parsed with float.Parse, which uses the current culture's number format; the
    /// column name must keep the spelling the table uses.
    /// </summary>
    public float GetItemSuccessRate(int id)
    {

        float sucessRate = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SucessRate] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            sucessRate = float.Parse(dbResult[0, 0]);
        });
        return sucessRate;
    }

    /// <summary>
    /// FailId is returned as an int from the same row, and 0 comes back only if the callback never
    /// runs.
    /// </summary>
    public int GetItemFailId(int id)
    {

        int itemId = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FailId] FROM Product_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            itemId = int.Parse(dbResult[0, 0]);
        });
        return itemId;
    }
}
