/*
 * Reads map settings from Map_JY by MapID through a lazily created shared instance with a private
 * constructor, with one ExecuteSyncQuery call per getter that reads cell [0,0]. The name follows
 * UseEnglish. Music and scene file come back as raw text, width and length are parsed as int, and
 * the NPC list is split into ids.
 */
using System;

public class MapData
{
	private static MapData instance;
	public static MapData GetInstance
	{
		get
		{
			if (MapData.instance == null)
			{
				MapData.instance = new MapData();
			}
			return MapData.instance;
		}
	}
	private MapData()
	{
	}
	public string GetMapName(byte id)
	{
		string result = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Map_JY WHERE [MapID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public string GetMapMusic(byte id)
	{
		string result = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Music] FROM Map_JY WHERE [MapID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public string GetMapFile(byte id)
	{
		string result = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FileScenes] FROM Map_JY WHERE [MapID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public ushort[] GetNpcIdList(byte id)
	{
		string npcList = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [NpcList] FROM Map_JY WHERE [MapID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			npcList = dbResult[0, 0];
		});
		// The text "0" marks a map without NPCs and gives null rather than an empty array, so
		// callers must check for null.
		if (npcList == "0")
		{
			return null;
		}
		// Entries are separated by ';', so "12;305" becomes {12, 305}. An empty entry, such as one
		// from an empty cell or a trailing ';', makes ushort.Parse throw FormatException.
		string[] strSpt = npcList.Split(new char[]
		{
			';'
		});
		ushort[] npcIds = new ushort[strSpt.Length];
		for (byte i = 0; i < strSpt.Length; i += 1)
		{
			npcIds[(int)i] = ushort.Parse(strSpt[(int)i]);
		}
		return npcIds;
	}
	public int GetMapWidth(byte id)
	{
		int width = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MapWidth] FROM Map_JY WHERE [MapID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			width = int.Parse(dbResult[0, 0]);
		});
		return width;
	}
	public int GetMapLength(byte id)
	{
		int length = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MapLength] FROM Map_JY WHERE [MapID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			length = int.Parse(dbResult[0, 0]);
		});
		return length;
	}
}
