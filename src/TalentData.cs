/*
 * Reads talent rows from the Talent_JY table through the DbDataBase field helpers, each getter
 * selecting one column by talent id. Name and description switch to the _En columns when the
 * platform uses English. GetSchoolIdList filters the table's byte ids down to ordinary talents
 * usable by a school, while GetSpecialTalentList runs a direct query for the id band 101 to 199.
 */
using System;
using System.Collections.Generic;

public class TalentData:DbDataBase<TalentData>
{
    protected override string getTableName()
    {
        // Base-class lookups resolve their columns against this table name.
        return "Talent_JY";
    }

    public string GetName(int id)
    {
        return GetFieldString(PlatformAdaptManage.GetInstance.UseEnglish?"Name_En":"Name", id);
    }

    internal byte GetLevel(int id)
    {
        return GetFieldByte("Level", id);
    }

    internal int GetIcon(int id)
    {
        return GetFieldInt("Icon", id);
    }

    internal int GetPropLearnNum(int id)
    {
        return GetFieldInt("LearnNum1", id);
    }

    internal int GetPropSwitchNum(int id)
    {
        return GetFieldInt("SwitchNum1", id);
    }
    internal int GetPropLearnNum2(int id)
    {
        return GetFieldInt("LearnNum2", id);
    }

    internal int GetPropSwitchNum2(int id)
    {
        return GetFieldInt("SwitchNum2", id);
    }


    internal string GetDesc(int id)
    {
        return GetFieldString(PlatformAdaptManage.GetInstance.UseEnglish ? "Desc_En" : "Desc", id);
    }

    internal Byte GetSchool(int id)
    {
        return GetFieldByte("School", id);
    }

    internal List<byte> GetSchoolIdList(Byte school)
    {
        List<Byte> list = new List<byte>();
        foreach (byte talentId in this.GetIdListByte())
        {
            //筛掉特技技能。
            if(talentId > 100)
            {
                continue;
            }
            // Ids above 100 were skipped above; a school of 0 is treated as open to every school,
            // so such talents join every list. Example: school 2 keeps talents whose school is 0
            // or 2 and drops those with 1 or 3.
            byte talentSchool = GetSchool(talentId);
            if (talentSchool == 0 || talentSchool == school)
            {
                list.Add(talentId);
            }
        }
        return list;
    }

    internal List<byte> GetSpecialTalentList()
    {
        List<byte> list = new List<byte>();
        // The bounds are exclusive, so ids 101 through 199 are returned; the synchronous callback
        // fills the list before it is returned, parsing each ID cell as a byte.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT ID FROM " + getTableName() + " WHERE ID>100 and ID<200"), delegate (string[,] dbResult, int nRows, int nColoms) {
            for (int row = 0; row < nRows; ++row)
            {
                list.Add(Byte.Parse(dbResult[row, 0]));
            }
        });
        return list;
    }
}
