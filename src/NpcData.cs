/*
 * Reads single fields of an NPC row from the NPC_JY table, and each getter issues its own
 * synchronous query keyed by ID and keeps only the first result cell. GetInstance creates the
 * shared instance on first access, and the private constructor keeps callers from making others.
 * Every getter starts from a default, lets the query callback overwrite it, and returns it
 * afterwards, so the default comes back only if the callback never runs. Numeric fields go through
 * Parse, which throws on text that does not fit the target type.
 */
using UnityEngine;


public class NpcData
{
    private static NpcData instance;
    public static NpcData GetInstance {
        get {
            if(instance == null)
            {
                instance = new NpcData();
            }
            return instance;
        }
    }
    private NpcData()
    {
    }

    public string GetNpcName(ushort id)
    {
        string name = "";
        
        // The column depends on the language: with UseEnglish set, Name_En replaces Name;
        // placeholder {1} holds the column and {0} the id.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM NPC_JY WHERE [ID] = {0}",id,PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });
        return name;
    }

    public short GetModelId(ushort id)
    {
        short modelId = 0;
        
        // Model is parsed as a short to match the return type, so values outside -32768 to 32767
        // throw.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Model] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            modelId = short.Parse(dbResult[0, 0]);
        });
        return modelId;
    }

    public int GetNpcPosX(ushort id)
    {
        int posX = 0;
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CoordinateX] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            posX = int.Parse(dbResult[0, 0]);
        });
        return posX;
    }

    public int GetNpcPosZ(ushort id)
    {
        int posZ = 0;
        
        // The value this getter returns as Z is read from the CoordinateY column of the row.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CoordinateY] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            posZ = int.Parse(dbResult[0, 0]);
        });
        return posZ;
    }
    public short GetDirection(ushort id)
    {
        short dir = 0;
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Direction] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            dir = short.Parse(dbResult[0, 0]);
        });
        return dir;
    }

    public byte GetMapId(ushort id)
    {
      byte mapId = 0;
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MapID] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            // byte.Parse throws OverflowException for a MapID above 255 or below 0.
            mapId = byte.Parse(dbResult[0, 0]);
        });
        return mapId;
    }

    public string GetVoiceEnter(ushort id)
    {
        string name = "";
        
        // Voice fields are returned as raw text, with no language switch.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [VoiceEnter] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });

        return name;
    }

    public string GetVoiceClick1(ushort id)
    {
        string name = "";
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [VoiceClickOne] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });

        return name;
    }

    public string GetVoiceClick2(ushort id)
    {
        string name = "";
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [VoiceClickTwo] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });

        return name;
    }

    public string GetVoiceLeave1(ushort id)
    {
        string name = "";
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [VoiceLeaveOne] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });

        return name;
    }

    public string GetVoiceLeave2(ushort id)
    {
        string name = "";
        
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [VoiceLeaveTwo] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            name = dbResult[0, 0];
        });
        return name;
    }
    
    public bool GetIsShowName(ushort id)
    {
        bool isShow = true;
        
        // Only the exact text "0" turns this false; "1", an empty string or any other value keeps
        // the default true.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ShowName] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            if (dbResult[0, 0] == ("0"))
            {
                isShow = false;
            }
            
        });
        return isShow;
    }
    public bool GetIsShowNav(ushort id)
    {
        bool isShow = true;
        
        // Same rule as GetIsShowName, applied to the ShowNav column.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ShowNav] FROM NPC_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms) {
            if (dbResult[0, 0] == ("0"))
            {
                isShow = false;
            }
           
        });
        return isShow;
    }
    /// <summary>
    /// type 1, 2 or 3 selects ScriptOne, ScriptTwo or ScriptThree, and the result is true unless
    /// the cell is exactly "0". Here {0} is the column and {1} the id, the reverse of GetNpcName:
    /// type 2 with id 15 queries [ScriptTwo] where [ID] = 15.
    /// </summary>
    public bool GetScript(ushort id,byte type)
    {
        bool isShow = true;
        string typeName=null;
        if (type==1)
        {
            typeName = "ScriptOne";
        }
        else if (type == 2)
        {
            typeName = "ScriptTwo";
        }
        else if (type == 3)
        {
            typeName = "ScriptThree";
        }
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{0}] FROM NPC_JY WHERE [ID] = {1}", typeName,id), delegate (string[,] dbResult, int nRows, int nColoms) {
            if (dbResult[0, 0] == ("0"))
            {
                isShow = false;
            }
            
        });
        return isShow;
    }
}
