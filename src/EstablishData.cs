/*
 * Maps character-creation entries in Establish_JY to a school, gender, model and school
 * description. It also turns a school id into a display name taken from hard-coded English or
 * Chinese tables, chosen by PlatformAdaptManage.UseEnglish. GetSchoolNameByModelId joins the two
 * parts: it queries the School column for an Establish_JY ID, then passes that byte to
 * GetSchoolNameBySchoolId. The other getters each run one synchronous query and return the local
 * that the callback filled.
 */
using System;

public class EstablishData
{
    static EstablishData instance;
    public static EstablishData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new EstablishData();
            }
            return instance;
        }
    }

    /// <summary>
    /// The constructor is private, so GetInstance is the only way to get the object.
    /// </summary>
    private EstablishData() { }
    /// <summary>
    /// Only ids 1 to 5 have names. Any other id, including a 0 left by a failed lookup, falls
    /// through both switches and returns an empty string.
    /// </summary>
    public string GetSchoolNameBySchoolId(byte schoolId)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (schoolId)
            {
                case 1:
                    return "Yuxu Mountain";
                case 2:
                    return "Yuehua Forest";
                case 3:
                    return "Chaoyin Lake";
                case 4:
                    return "Huoyun Mountain";
                case 5:
                    return "Wuchen Cave";
            }
        }
        else
        {
            switch (schoolId)
            {
                case 1:
                    return "玉虚山";
                case 2:
                    return "月华林";
                case 3:
                    return "潮音湖";
                case 4:
                    return "火云山";
                case 5:
                    return "无尘洞";
            }
        }

        return "";
    }

    /// <summary>
    /// For example, if row ID 4 has School 3, the result is the third name in the active language,
    /// such as Chaoyin Lake in English.
    /// </summary>
    public string GetSchoolNameByModelId(byte roleId)
    {
        byte schoolId = GetSchool(roleId);
        return GetSchoolNameBySchoolId(schoolId);
    }

    public byte GetSchool(byte id)
    {
        byte school = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [School] FROM Establish_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            school = byte.Parse(dbResult[0, 0]);
        });
        return school;
    }

    public string GetSchoolDes(byte id)
    {
        string des = "";
        // The query doubles the argument before matching ID, so argument 3 reads row ID 6. The
        // byte is promoted to int, so 255 becomes 510 without overflowing.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Establish_JY WHERE [ID] = {0}", id * 2, PlatformAdaptManage.GetInstance.UseEnglish ? "SchoolDec_En" : "SchoolDec"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            des = dbResult[0, 0];
        });
        return des;
    }

    public byte GetGender(byte id)
    {
        byte gender = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Gender] FROM Establish_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            gender = byte.Parse(dbResult[0, 0]);
        });
        return gender;
    }

    /// <summary>
    /// Model is parsed as an unsigned 16-bit value, so it accepts 0–65535 and throws on negative
    /// text.
    /// </summary>
    public UInt16 GetModel(byte id)
    {
        UInt16 model = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Model] FROM Establish_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            model = UInt16.Parse(dbResult[0, 0]);
        });
        return model;
    }
}
