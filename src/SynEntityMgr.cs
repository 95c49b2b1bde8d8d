/*
 * Keeps every nearby player's SynEntity in step with the server on a 20 ms frame clock.
 * SendConfirmFairyland pauses updates and asks for the server time, and RecvConfirm aligns the
 * local frame counter to it and resumes. Update then runs UpdateFrame once per elapsed frame:
 * every fifth frame the local role's position is sent if it drifted, and each frame all other
 * entities are forecast and moved. Incoming SynFrame packets are unpacked into server positions,
 * mounts and battle markers, and players missing from a packet are hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.Events;


public class SynEntityMgr
{
	static SynEntityMgr _Instance;
	public const int Frame_Delay = 20;//毫秒，20毫秒为一帧

	DateTime _timeBase; //客户端基础时间
	/// <summary>
	/// Server clock in milliseconds at the moment _timeBase was taken; Current adds the locally
	/// elapsed time to it.
	/// </summary>
	Int64 _ServerTime; //服务器时钟，毫秒

	ulong	_Frame;
	/// <summary>
	/// Server time in ms when the next frame is due; after confirmation it stays a multiple of
	/// Frame_Delay.
	/// </summary>
	ulong	_Frameslap;

	/// <summary>
	/// User ids seen in the latest SynFrame packet; it is cleared at the start of each unpack and
	/// used to show or hide players.
	/// </summary>
	HashSet<Int32> playerIdList;
	Dictionary<uint, SynEntity> _EntityDict;
	public bool _Confirm;
    
	public static SynEntityMgr GetInstance
	{
		get{ return _Instance; }
		set{ _Instance = value; }
	}    
	
	public static void Confirm(bool confirm)
	{
		if(null == _Instance) return;
		_Instance._Confirm = confirm;
	}

    public Dictionary<uint, SynEntity> EntityDict
    {
        get { return _EntityDict; }
    }

   
	public SynEntity SelfEntity{ get; set; }
	public int TeamGroup{ get; set; }

    public SynEntityMgr()
    {
        _Instance = this;
        _ServerTime = 0;
        _Frameslap = 0;
        _Frame = 0;
        _timeBase = DateTime.UtcNow;
        _EntityDict = new Dictionary<uint, SynEntity>();
        SelfEntity = new SynEntity();
		TeamGroup = 0;
        _Confirm = false;
		playerIdList = new HashSet<Int32>();
    }

    /// <summary>
    /// 将speed和dir合并为一个short
    /// </summary>
    public static Int16 SpeedDir(Byte speed , Int16 dir)
    {
        // Packs speed above the low 9 bits, which hold the heading; for example, speed 3 and dir
        // 90 give 1536 | 90 = 1626, and Speed and Dir recover 3 and 90.
        return (Int16)((speed << 9) | (dir & 0x01FF));
    }

    // 1001   10_1000_1001  9 bit dir
    // 1100   10_1001_1100  4 bit speed
    // 1      1            1 bit BATTLE
    //11 0010 1001 1100
    public static byte Speed(Int16 VDir)
	{
        // Reads only bits 9–12, so only speeds 0–15 survive a round trip through SpeedDir.
        return (byte)(VDir >> 9 & 0x0F);
	}
	
	public static Int16 Dir(Int16 VDir)
	{
        return (Int16)(VDir & 0x01FF);
	}

    public static bool IsBattle(Int16 VDir)
    {
        // Bit 13 carries the battle flag used for other players' name-plate markers.
        return ((VDir >> 13) & 0x1) != 0;
    }

	/// <summary>
	/// Returns the existing entity for the id or creates and stores one, so repeated calls with the
	/// same id share one object.
	/// </summary>
	public SynEntity Add(uint UserId)
	{
		if(false == _EntityDict.ContainsKey(UserId))
		{
			_EntityDict[UserId] = new SynEntity();
		}
		
		return _EntityDict[UserId];
	}
	
	private ulong Current()
	{
		return (ulong)(_ServerTime + (DateTime.UtcNow - _timeBase).TotalMilliseconds);
	}	
	
	public void Update()
	{
		if (!GameEnvironment.GetInstance.isLoadend)
		{
			return;
		}

		if(false == _Confirm)return;

		ulong now = Current();
		// Catches up on every frame that is due: with _Frameslap at 1000 and now at 1065, frames
		// run for 1000, 1020, 1040 and 1060, leaving _Frameslap at 1080.
		while(now >= _Frameslap)
		{
			_Frameslap += Frame_Delay;
			++_Frame;
			UpdateFrame();
		}
	}

	private void UpdateFrame()
	{
		//每100ms发送一次位置
		if (_Frame % 5 == 0 )
        {
            // This block runs on every fifth 20 ms frame, i.e. once per 100 ms. A drift of 100
            // fixed-point units (0.01 world units) on either axis, or a change in the rounded
            // speed, triggers a send, and y is checked only when x has not triggered it.
            var role = RoleController.GetInstance;
            bool NeedSyn = false;

            var dif_x = SelfEntity._x - (int)(role.PosX * 10000.0f);
            if(dif_x >= 100 || dif_x <= -100)
            {
                NeedSyn = true;
            }
            else 
            {
                var dif_y = SelfEntity._y - (int)(role.PosY * 10000.0f);
                if(dif_y >= 100 || dif_y <= -100)
                {
                    NeedSyn = true;
                }
                else if (SelfEntity._v !=  (byte)Math.Round(role.MoveSpeed))
                {
                    NeedSyn = true;
                }
            }

            if (NeedSyn)
            {
                SelfEntity.RefreshEntity();

                _actionParam["x"] = SelfEntity._x;
                _actionParam["y"] = SelfEntity._y;


                _actionParam["vdir"] = SpeedDir(SelfEntity._v, SelfEntity._dir);

                if (Global.GetInstance.Fairyland.IsFollowTeam == false && GameEnvironment.GetInstance.isLoadend)
                {
                    // Request 2500 carries the packed position, and SynFrame handles its reply; it
                    // is skipped while following a team.
                    Global.GetInstance.FairylandNet.SendReplyAsync(2500, SynFrame, _actionParam);
                }
            }
        }
		//更新移动坐标（这个不受服务器影响，只受自己控制）
		foreach(var item in _EntityDict)
		{
			// Both loops skip the entry whose id matches the self entity, which UnpackSynFrame
			// stores in the same dictionary. Every other entity is forecast before any of them is
			// synced toward its server position.
			if(item.Value._UserId != SelfEntity._UserId)
			{
				item.Value.Forecast_Move(1);
			}
		}
		//更新移动坐标（更新自己坐标）
		foreach(var item in _EntityDict)
		{
			if(item.Value._UserId != SelfEntity._UserId)
			{
				item.Value.Syn_Move(1);
			}
		}        
	}
	
	private void XY_MountId(ulong XYMountId, ref Int32 x, ref Int32 y, ref byte MountId)
	{
		// Takes the low 28 bits as x, the next 28 bits as y and the top 8 bits as the mount id.
		x = (int)(XYMountId & 0x0FFFFFFF);
	    y = (int)(XYMountId >> 28 & 0x0FFFFFFF);
		MountId = (byte)(XYMountId >> 56);
	}

	private void UnpackSynFrame(BinaryReader br)
	{
		playerIdList.Clear();
		var PacketHead = br.ReadByte();
		// A non-zero first byte marks a correction of the local role's own position: time, x and y
		// are read, the role is placed there and unpacking ends. Otherwise a second byte decides
		// whether a player list follows.
		if (PacketHead != 0)
		{
			var time = br.ReadInt32();
			Int32 x = br.ReadInt32();
			Int32 y = br.ReadInt32();
			RoleController.GetInstance.SetRolePos((float)x * SynEntity.narrow_ForFloat, 0, (float)y * SynEntity.narrow_ForFloat, false, true);
			return;
		}
		else
		{
			PacketHead = br.ReadByte();
		}

		if (PacketHead != 0)
		{
			var time = br.ReadInt32();
			UInt64 now = (UInt64)br.ReadInt64();
			// Each record holds a 4-byte time, a 4-byte user id, 2 bytes of packed speed and
			// direction, and 8 bytes of packed x, y and mount.
			var count = br.ReadUInt16();
			for(int i=0; i<count; i++)
			{
				var idxtime = br.ReadInt32();
				uint UserId = br.ReadUInt32();
				var VDir = br.ReadInt16();
				UInt64 XYMount = br.ReadUInt64();
				Int32 x = 0;
			    Int32 y = 0;
				byte MountId = 0;
				playerIdList.Add((Int32)UserId);
				XY_MountId(XYMount, ref x, ref y, ref MountId);

				Transform playerTran;

				if (Global.GetInstance.Fairyland.playerList.TryGetValue((int)UserId, out playerTran)
					&& playerTran != null)
				{
					OtherPlayer player = playerTran.GetComponent<OtherPlayer>();
					player.SetHorse(MountId);
					if (player.roleName != null)
					{
						player.roleName.transform.Find("battle").gameObject.SetActive(IsBattle(VDir));
					}
				}

				// On an id's first sighting, the self id maps to SelfEntity and other ids get a
				// new entity whose client and server state both start at the received values.
				if(false == _EntityDict.ContainsKey(UserId))
				{
                    if (SelfEntity._UserId != UserId)
                    {
                        SynEntity entity = new SynEntity();
                        _EntityDict[UserId] = entity;
                        entity._UserId = (int)UserId;
                        entity.InitPos(x, y, Speed(VDir), Dir(VDir));
                    }
                    else 
                    {
                        _EntityDict[UserId] = SelfEntity;
                        SelfEntity.InitPos(x, y, Speed(VDir), Dir(VDir));
                    }
				}

                // For other players only the server copy is replaced; the client copy keeps its
                // place and is then advanced by the difference between the local frame counter and
                // the packet's value.
                if (SelfEntity._UserId != UserId)
                {
                    SynEntity entity = _EntityDict[UserId];
                    entity._sx = x;
                    entity._sy = y;
                    entity._sv = Speed(VDir);
                    entity._sdir = Dir(VDir);
                    entity._refreshTime = DateTime.Now;
                   
                    // 上一次发包的时间与本次发包的时间差
                    entity.Forecast_Move((int)(_Frame - now));//有误差显示
                }
			}
		}
	}
	
	private void _SynFrame(ActionResult actionResult)
	{
		if (!_Confirm)
		{
			return;
		}

        using(MemoryStream ms = new MemoryStream(actionResult.reader.Buffer))
        {
            using(BinaryReader br = new BinaryReader(ms))
            {
                UnpackSynFrame(br);
            }
        }

        GlobalHome Fairyland = Global.GetInstance.Fairyland;
		Int32 pid = 0;
		// Players the Fairyland scene knows about but this packet does not list are hidden, and
		// listed players are shown.
		foreach (var item in Fairyland.playerList)
		{
			pid = item.Key;
			if (!playerIdList.Contains(pid))
			{
                Fairyland.HidePlayer(pid);
            }
			else
			{
				Fairyland.ShowPlayer(pid);
			}
		}
    }

	private void _RecvConfirm(ActionResult actionResult)
	{
		_ServerTime = Convert.ToInt64(actionResult["serverTime"]);
		_timeBase = DateTime.UtcNow;

		// Aligns frames to server time: with Current() at 1,000,010 ms, _Frame becomes 50,000 and
		// the next frame is due at 1,000,020.
		_Frame = Current() / Frame_Delay;
		_Frameslap = (_Frame + 1) * Frame_Delay;
		_Confirm = true;
	}
	
	private void _Leave(ActionResult actionResult)
	{
		uint UserId = Convert.ToUInt32(actionResult["UserId"]);		
		_EntityDict.Remove(UserId);
		Global.GetInstance.Fairyland.DelPlayer((int)UserId);
    }
	
	public void SendConfirmFairyland()
	{
		// Clearing _Confirm first stops Update and _SynFrame until the reply reaches RecvConfirm.
		Confirm(false);
		ActionParam actionParam = new ActionParam();
		actionParam["x"] = SelfEntity._x;
		actionParam["y"] = SelfEntity._y;
		actionParam["vdir"] = SpeedDir(SelfEntity._v, SelfEntity._dir);
		actionParam["teamGroup"] = TeamGroup;
        Global.GetInstance.FairylandNet.SendReplyAsync(2501,RecvConfirm, actionParam);
    }

    /// <summary>
    /// One parameter object is reused for every position send from UpdateFrame, and its keys are
    /// overwritten each time.
    /// </summary>
    ActionParam _actionParam = new ActionParam();
	/// <summary>
	/// These static callbacks forward to the current instance and do nothing when none exists.
	/// </summary>
	public static void RecvConfirm(ActionResult actionResult)
	{
		if(null == GetInstance) return;
		GetInstance._RecvConfirm(actionResult);
    }
	public static void SynFrame(ActionResult actionResult)
	{
		if (GetInstance == null)
			return;
		if (!GameEnvironment.GetInstance.isLoadend)
			return;

		GetInstance._SynFrame(actionResult);
        actionResult = null;
	}
	public static void Leave(ActionResult actionResult)
	{
		if(null == GetInstance) return;
		GetInstance._Leave(actionResult);
    }
	
	public static void SetPlayerList(ActionResult actionResult)
	{
		if (actionResult != null)
		{
			GlobalHome Fairyland = Global.GetInstance.Fairyland;
			ActionResult[] playerList = (ActionResult[])actionResult["UserDataList"];
			for (int i = 0; i < playerList.Length; i++)
			{
				Int32 pid = Convert.ToInt32(playerList[i]["UserId"]);
				string roleName = Convert.ToString(playerList[i]["RoleName"]);
				// A known player only gets its name set, and only when no player in MyWorldLayer
				// already has that role name. An unknown player is created at the received
				// fixed-point position scaled back by 10000.
				if (Fairyland.playerList.ContainsKey(pid))
				{
					if (!MyWorldLayer.GetInstance.playerList.Exists(player => player.roleName == roleName))
						Fairyland.SetPlayerName(pid, roleName);
				}
				else
				{
					UInt16 modleId = Convert.ToUInt16(playerList[i]["ModeId"]);
					var x = Convert.ToInt32(playerList[i]["X"]);
					var y = Convert.ToInt32(playerList[i]["Y"]);
					var mountid = Convert.ToUInt16(playerList[i]["MountsId"]);
					Fairyland.CreatePlayer(pid, roleName, modleId, (float)x * SynEntity.narrow_ForFloat, (float)y * SynEntity.narrow_ForFloat, (byte)mountid);
				}
			}
		}
        actionResult = null;
	}

	public static void GetIsHidePlayer(byte screen, byte mapType)
	{
		ActionParam para = new ActionParam();
		para["Screen"] = screen;
		para["MapType"] = mapType;
		Global.GetInstance.FairylandNet.Send(2599, OnGetIsHidePlayer, para, true);
	}

	public static void OnGetIsHidePlayer(ActionResult actionResult)
	{
		if (Global.GetInstance != null && Global.GetInstance.Fairyland != null)
		{
			// The reply content is not read; the stored preference decides. A non-zero value hides
			// all players after 0.5 s, while the setting layer gets the value right away.
			int isHide = GamePrefs.IsHidePlayer;
			if (isHide != 0)
			{
				AnimationMethod.GetInstance.DoInTime(() =>
				{
					Global.GetInstance.Fairyland.HideAllPlayer();
				}, 0.5f);
            }
			SettingLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
			if (layer != null)
			{
				layer.OnSetHidePlayer(isHide);
			}
		}
    }
}
