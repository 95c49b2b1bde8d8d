/*
 * Reads partner attributes from the Partner_JY row whose ID matches, with one synchronous query
 * per getter, through an instance that GetInstance creates lazily. Each getter seeds a default,
 * lets the query callback overwrite it from the first result cell, and returns it, so the default
 * survives only if the callback does not run. Numeric getters use Parse, which throws when the
 * cell does not fit the target type.
 */
using System.Collections.Generic;
using UnityEngine;


public class PartnerData {
    private static PartnerData instance;
    public static PartnerData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new PartnerData();
            }

            return instance;
        }
    }

    public string GetName(int id)
    {
        string name = "";
        // With UseEnglish set, the Name_En column is selected instead of Name; {1} fills the
        // column and {0} the id.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Partner_JY WHERE [ID] = {0}", id,PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En": "Name"), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];

        });
        return name;
    }
    public int GetIcon(int id)
    {
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Icon] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            icon = int.Parse(dbResult[0, 0]);

        });
        return icon;
    }
    public string GetModel(int id)
    {
        string model = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Model] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            // Model is kept as text rather than parsed, unlike the numeric fields.
            model =dbResult[0, 0];

        });
        return model;
    }
    public byte GetSchool(int id)
    {
        byte school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [School] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            // byte.Parse throws OverflowException for values outside 0 to 255.
            school = byte.Parse(dbResult[0, 0]);

        });
        return school;
    }

    public byte GetBuyType(int id)
    {
        byte school = 0;
        // BuyType is a byte while BuyPrice is an int; both come from the same row through separate
        // queries.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BuyType] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = byte.Parse(dbResult[0, 0]);

        });
        return school;
    }

    public int GetBuyPrice(int id)
    {
        int school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BuyPrice] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = int.Parse(dbResult[0, 0]);

        });
        return school;
    }
    /// <summary>
    /// SkillLine holds ids separated by semicolons, so "101;205;330" gives [101, 205, 330]. Each
    /// piece goes through int.Parse, so an empty piece, as from a trailing semicolon or an empty
    /// cell, throws FormatException. The list is empty only if the callback never runs.
    /// </summary>
    public List<int>GetSkillList(int id)
    {
        List<int> array = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillLine] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            for (int i = 0; i < dbResult[0, 0].Split(';').Length; i++)
            {
                array.Add(int.Parse(dbResult[0, 0].Split(';')[i]));
            }

        });
        return array;
    }
    /// <summary>
    /// Hurt, HP, MP and Speed are each read the same way, as one int column from the matching row.
    /// </summary>
    public int GetHurtGift(int id)
    {
        int schoolid = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Hurt] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            schoolid =int.Parse( dbResult[0, 0]);

        });
        return schoolid;
    }
    public int GetHPGift(int id)
    {
        int school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HP] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = int.Parse(dbResult[0, 0]);

        });
        return school;
    }
    public int GetMPGift(int id)
    {
        int school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MP] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = int.Parse(dbResult[0, 0]);

        });
        return school;
    }

    public int GetSpeedGift(int id)
    {
        int school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Speed] FROM Partner_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            school = int.Parse(dbResult[0, 0]);

        });
        return school;
    }
}
