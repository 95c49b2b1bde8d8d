/*
 * Loads pet definitions from a binary table into PetDataCell records and serves single fields of
 * them through PetData's lazily created shared instance. Load chooses between the default and
 * English name and access-channel text once, at load time, so a later change of language does not
 * affect cells already loaded. PetData getters fetch the record by id from GameEnvironment and
 * return one field, converting it where the return type differs.
 */
using System;
using System.IO;
using UnityEngine;

public class PetDataCell : table_csharp_interface
{
    public ushort id;
    public string name;
    public ushort icon;
    public ushort model;
    public byte footSteps;
    public byte voiceType;
    public byte type;
    public ushort mana_Min;
    public ushort Hp_Min;
    public ushort speed_Min;
    public int[] skillIdList;
    public float scaleX;
    public float scaleY;
    public float scaleZ;
    public byte forever;

    public ushort mana_Max;
    public ushort Hp_Max;
    public ushort speed_Max;


    public string accessChannels;
    public uint Load(BinaryReader br)
    {
        id = br.ReadUInt16();
        string _name = br.ReadString();
        string _name_En = br.ReadString();
        icon = br.ReadUInt16();
        model = br.ReadUInt16();
        footSteps = br.ReadByte();
        voiceType = br.ReadByte();
        type = br.ReadByte();
        mana_Min = br.ReadUInt16();
        Hp_Min = br.ReadUInt16();
        speed_Min = br.ReadUInt16();
        // The skill list is a semicolon-separated string. The array gets one slot per piece, and
        // parsing stops at the first piece that is not an integer, which leaves that slot and all
        // later slots at 0. For example, "11;12;x;14" gives [11, 12, 0, 0], and an empty string
        // gives [0].
        string[] skillIdList_str = br.ReadString().Split(';');
        skillIdList = new int[skillIdList_str.Length];
        for (int i = 0; i < skillIdList.Length; i++)
        {
            int tempNum = 0;
            if (!int.TryParse(skillIdList_str[i], out tempNum))
            {
                break;
            }
            skillIdList[i] = tempNum;
        }
        // TryParse leaves the scale at 0 when the text does not parse.
        float.TryParse(br.ReadString(), out scaleX);
        float.TryParse(br.ReadString(), out scaleY);
        float.TryParse(br.ReadString(), out scaleZ);
        // The max values follow forever in the stream, apart from the min values read earlier, and
        // this order must be kept.
        forever = br.ReadByte();
        mana_Max = br.ReadUInt16();
        Hp_Max = br.ReadUInt16();
        speed_Max = br.ReadUInt16();
        string _accessChannels = br.ReadString();
        string _accessChannels_En = br.ReadString();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            name = _name_En;
            accessChannels = _accessChannels_En;
        }
        else
        {
            name = _name;
            accessChannels = _accessChannels;
        }


        return id;
    }
}

public class PetData
{
    private static PetData instance;
    public static PetData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new PetData();
            }

            return instance;
        }
    }
    
    public string GetName(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).name;   
    }
    public int GetIcon(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).icon;   
    }
    public string GetModel(int id)
    {
        // The numeric model id is returned as decimal text, so 1203 becomes "1203".
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).model.ToString();
    }
    public byte GetSkillVoiceType(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).voiceType;
    }
    public float GetScaleX(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).scaleX;
    }
    public float GetScaleY(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).scaleY;
    }
    public float GetScaleZ(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).scaleZ;
    }

    public bool GetIsForever(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<PetDataCell>(id).forever==1;
    }
  

}
