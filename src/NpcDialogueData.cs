/*
 * Holds NPC dialogue lines loaded from a binary table and answers lookups on them, either by
 * record id or by school id. NpcDialogueDataCell.Load fills one cell per record and picks English
 * or default role and dialogue text at load time. NpcDialogueData then reads the cells through
 * GameEnvironment's table and record accessors. Lookups by school id scan the table and use the
 * first cell whose schoolId matches.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class NpcDialogueDataCell : table_csharp_interface
{
    public ushort id;
    public ushort schoolId;
    public string role;
    public string dialogue;
    public string voiceBoy;
    public string voiceGirl;
    public byte reverb;


    /// <summary>
    /// Fields are read in the exact order they sit in the binary record, with the English role and
    /// dialogue after reverb, so reordering any read shifts every later field. Both language
    /// variants are always read to keep the stream aligned, only one is kept, and the id is
    /// returned widened to uint.
    /// </summary>
    public uint Load(BinaryReader br)
    {
        id = br.ReadUInt16();
        schoolId = br.ReadUInt16();
        string _role = br.ReadString();
        string _dialogue = br.ReadString();
        voiceBoy = br.ReadString();
        voiceGirl = br.ReadString();
        reverb = br.ReadByte();
        string _role_En = br.ReadString();
        string _dialogue_En= br.ReadString();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            role = _role_En;
            dialogue = _dialogue_En;
        }
        else
        {
            role = _role;
            dialogue = _dialogue;
        }
        return id;
    }
}


public class NpcDialogueData
{
    /// <summary>
    /// Feature bits in the low four bits of a dungeon NPC's Type (FubenDec.OnCreateNpc).
    /// </summary>
    public enum MessageLayout : byte
    {
        CaptionChat = 1,
        TaskNpc = 2,
        CommonNpc = 4,
    }

    /// <summary>
    /// How a dungeon NPC's talk is shown (FubenDec TalkType); 0 is an ordinary dialog.
    /// </summary>
    public enum NpcTalkType : byte
    {
        VoiceQuestion = 1,
        ClassQuestion = 2,
        NpcVoice = 3,
        NoClicNpcTalk = 4,
    }

    /// <summary>
    /// State of a dungeon NPC in the server's list; 1 shows it, as MapDec reads it too.
    /// </summary>
    public enum NpcState : byte
    {
        Hide = 0,
        Display = 1,
        Delete = 2,
    }

    private static NpcDialogueData instance;
    public static NpcDialogueData GetInstance
    {
        get
        {
            if (instance == null)
            {

                instance = new NpcDialogueData();
            }

            return instance;
        }
    }

    /// <summary>
    /// Collects the ids of all cells with the given schoolId in table order; a schoolId that
    /// matches nothing yields an empty list.
    /// </summary>
    public List<int> GetIdList(int schoolId)
    {
        List<int> idList = new List<int>();
        List<NpcDialogueDataCell> list = GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList;
        List<NpcDialogueDataCell> listSchool = list.FindAll(x => x.schoolId == schoolId);
        for (int i = 0; i < listSchool.Count; i++)
        {
            idList.Add((int)listSchool[i].id);
        }
        return idList;
    }
    
    public string GetRole(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<NpcDialogueDataCell>(id).role;
    }
    
    public string GetDialogue(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<NpcDialogueDataCell>(id).dialogue;
    }
    
    
    /// <summary>
    /// talkid is matched against schoolId, not id. Find returns the first match, and when nothing
    /// matches it returns null, so reading the field then throws NullReferenceException.
    /// </summary>
    public string GetSchoolDialogue(int talkid)
    {
        List<NpcDialogueDataCell> list = GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList;

        NpcDialogueDataCell value = list.Find(x => x.schoolId == talkid);
        return value.dialogue;
    }
    public string GetSchoolRole(int talkid)
    {
        List<NpcDialogueDataCell> list = GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList;

        NpcDialogueDataCell value = list.Find(x => x.schoolId == talkid);
        return value.role;
    }
    
    
    public string GetVoiceBoy(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<NpcDialogueDataCell>(id).voiceBoy;
    }

    public string GetSchoolVoiceBoy(int id)
    {
        NpcDialogueDataCell r =GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList.Find(x => x.schoolId == id);
        return r.voiceBoy;
    }

    public string GetVoiceGirl(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<NpcDialogueDataCell>(id).voiceGirl;
    }

    public string GetSchoolVoiceGirl(int id)
    {
        NpcDialogueDataCell r = GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList.Find(x => x.schoolId == id);
        return r.voiceGirl;
    }
    /// <summary>
    /// True only when the first matching cell's reverb byte is exactly 1; 0, 2 or more give false.
    /// </summary>
    public bool GetReverb(int id)
    {
        return GameEnvironment.GetInstance.GetTable<NpcDialogueDataCell>().mItemList.Find(x => x.schoolId == id).reverb == 1;
    }
}
