/*
 * Controls the local player character. Each frame it reads keyboard, mouse and axis input, or a
 * Win32 key hook, to move or rotate the transform. It also drives a NavMeshAgent toward trace
 * destinations and runs a callback on arrival, and speaks region, position, facing and what lies
 * ahead through text-to-speech. Awake records a static instance and the static Destroy tears it
 * down. Update handles input, team following and arrival; LateUpdate compares the position with
 * lastPos to choose idle or run animations and to stop stalled auto-moves; FixedUpdate raycasts
 * downward to detect region changes. Start launches a coroutine that polls a guest book endpoint,
 * and horse and pet models load through asynchronous callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

/// <summary>
/// horse, horseId and HorseId are used throughout but are not declared here, so they come from the
/// FootSound base.
/// </summary>
public class RoleController : FootSound
{
	/// <summary>
	/// JsonUtility needs [Serializable] and public fields to fill this from the poll response.
	/// CountState1 feeds countNeedReply and CountState2 feeds countNewReply.
	/// </summary>
	[Serializable]
	public class GuestBooCountRet
	{
		public int CountState1;

		public int CountState2;

		public int CountState3;
	}

	/// <summary>
	/// Backing field for isGame. While it is true, Update skips RoleControl, so player input is
	/// ignored.
	/// </summary>
	private bool isgame;

	private bool isGes = true;

	/// <summary>
	/// Configured speed in units per second for manual movement. The MoveSpeed setter also copies
	/// it into agent.speed, and PlayIdleOrFootSound compares the measured speed against it to
	/// detect being blocked.
	/// </summary>
	public float moveSpeed = 8f;

	/// <summary>
	/// Captain position recorded in LateUpdate on moving frames. Update uses it to decide whether
	/// to stop the agent, and idle announcements during team follow are spoken only while the
	/// captain has not moved.
	/// </summary>
	private Vector3 lastCaptainPos;

	[HideInInspector]
	public bool onlyMoveForward = true;

	/// <summary>
	/// Current step of the key guide, advanced W→S→A→D→Q→E and then back to W by RoleControl.
	/// </summary>
	private GuideDir dir;

	private static RoleController instance;

	private Transform body;

	/// <summary>
	/// Index (0–7) of the last announced principal direction, so GetDirectionTts speaks a sector
	/// only on entering it unless the call is direct. It starts at 4, so a role that starts facing
	/// that sector is not announced.
	/// </summary>
	private ushort roleAngle = 4;

	[HideInInspector]
	public string curRegion;

	[HideInInspector]
	public bool lockDir;

	/// <summary>
	/// Guide prompt timer. At 0 the prompt is spoken; it then counts up and returns to 0 after 30
	/// seconds, so the prompt repeats. Setting it to 27 after a step makes the next prompt follow
	/// about 3 seconds later.
	/// </summary>
	private float Speaktime;

	private string str;

	/// <summary>
	/// Seconds the expected guide key has been held; more than 3 advances the guide. It only grows
	/// on frames where that key is down and is reset when a step completes.
	/// </summary>
	private float DirTime;

	/// <summary>
	/// Transform followed by Update while IsFollowTeam is set.
	/// </summary>
	public Transform captain;

	[HideInInspector]
	public Camera roleCamera;

	/// <summary>
	/// Position saved at the end of each moving LateUpdate. It is the baseline for the MoveSpeed
	/// getter, RY and the standing-still test.
	/// </summary>
	private Vector3 lastPos;

	/// <summary>
	/// Arrival callback, run once by DoMoveEndAction and cleared by StopAutomove.
	/// </summary>
	private UnityAction action;

	private NavMeshAgent agent;

	private Animator animator;

	/// <summary>
	/// True while manual input moves the character. It makes StartAutomove ignore requests and ends
	/// AutoFollow.
	/// </summary>
	private bool isUnautoMoving;

	/// <summary>
	/// True while the agent is walking toward a destination applied by StartAutomove.
	/// </summary>
	private bool isAutoMoving;

	/// <summary>
	/// Time of the last auto-move request; autoMovingProtectionTime counts down 0.2 seconds from
	/// it.
	/// </summary>
	private float lastAutomoveTime;

	public int countNewReply;

	/// <summary>
	/// Starts at 1 so the first poll queries the server. Once the server returns 0, the poll only
	/// waits in 60-second steps until this public field is set nonzero again.
	/// </summary>
	public int countNeedReply = 1;

	public GameObject followPet;

	private Coroutine autoFollowTask;

	/// <summary>
	/// Non-English direction names, indexed like endDirStrs and chosen by dirStrs when UseEnglish
	/// is false.
	/// </summary>
	private readonly string[] cndDirStrs = new string[16]
	{
		"\u5317", "\u4e1c\u5317", "\u4e1c", "\u4e1c\u5357", "\u5357", "\u897f\u5357", "\u897f", "\u897f\u5317", "\u5317\u504f\u4e1c", "\u4e1c\u504f\u5317",
		"\u4e1c\u504f\u5357", "\u5357\u504f\u4e1c", "\u5357\u504f\u897f", "\u897f\u504f\u5357", "\u897f\u504f\u5317", "\u5317\u504f\u897f"
	};

	/// <summary>
	/// Indices 0–7 are the eight principal headings in 45-degree steps clockwise from north.
	/// Indices 8–15 name the ranges between them and are returned only for direct queries.
	/// </summary>
	private readonly string[] endDirStrs = new string[16]
	{
		"North", "Northeast", "East", "Southeast", "South", "Southwest", "West", "Northwest", "North by East", "East by North",
		"East by South", "South by East", "South by West", "West by South", "West by North", "North by West"
	};

	/// <summary>
	/// The eight snap headings used by TurnLeft and TurnRight; entry i is a yaw of i×45 degrees.
	/// </summary>
	private readonly Vector3[] eulerAngles = new Vector3[8]
	{
		Vector3.zero,
		new Vector3(0f, 45f),
		new Vector3(0f, 90f),
		new Vector3(0f, 135f),
		new Vector3(0f, 180f),
		new Vector3(0f, 225f),
		new Vector3(0f, 270f),
		new Vector3(0f, 315f)
	};

	/// <summary>
	/// Last time the blocked-edge sound played, used to rate-limit it in PlayIdleOrFootSound.
	/// </summary>
	private float playTime;

	/// <summary>
	/// Whether look input was active on the previous frame. It makes a lock-dir snap happen once
	/// per press and triggers PlayForwardName when the input is released.
	/// </summary>
	private bool isLooking;

	public bool isGame
	{
		get
		{
			return isgame;
		}
		set
		{
			isgame = value;
		}
	}

	/// <summary>
	/// The instance recorded by the first Awake; it is null after Destroy.
	/// </summary>
	public static RoleController GetInstance => instance;

	[HideInInspector]
	public bool AlwaysUpdate { get; set; }

	public bool IsRide => horse != null;

	/// <summary>
	/// The getter measures horizontal speed since lastPos, capped at agent.speed. For example, 0.2
	/// units in a 0.02-second frame gives 10, which is returned as 8 if agent.speed is 8. The
	/// setter writes both the configured speed and the agent speed.
	/// </summary>
	public float MoveSpeed
	{
		get
		{
			float magnitude = Vector3.ProjectOnPlane(base.transform.position - lastPos, Vector3.up).magnitude;
			float num = magnitude / Time.deltaTime;
			if (num > agent.speed)
			{
				return agent.speed;
			}
			return num;
		}
		set
		{
			moveSpeed = value;
			agent.speed = value;
		}
	}

	public float PosX => base.transform.position.x;

	/// <summary>
	/// Map Y is world z; the map plane is world x and z.
	/// </summary>
	public float PosY => base.transform.position.z;

	/// <summary>
	/// Heading of the last displacement in degrees, clockwise from +z. Atan2(dx, dz) with dx=-1 and
	/// dz=0 gives -90, which becomes 270. With no displacement Atan2(0,0) returns 0.
	/// </summary>
	public float RY
	{
		get
		{
			float num = base.transform.position.x - lastPos.x;
			float num2 = base.transform.position.z - lastPos.z;
			float num3 = Mathf.Atan2(num, num2) * 180f / (float)Math.PI;
			if (num3 < 0f)
			{
				num3 += 360f;
			}
			return num3;
		}
	}

	/// <summary>
	/// Positive for 0.2 seconds after an auto-move request. A request at t=10 gives 0.15 at t=10.05
	/// and -0.1 at t=10.3.
	/// </summary>
	public float autoMovingProtectionTime => lastAutomoveTime + 0.2f - Time.time;

	private string[] dirStrs
	{
		get
		{
			if (!PlatformAdaptManage.GetInstance.UseEnglish)
			{
				return cndDirStrs;
			}
			return endDirStrs;
		}
	}

	/// <summary>
	/// Does nothing when there is no instance. Otherwise it clears NPCs and players and reactivates
	/// their containers, reactivating other players only when they are not hidden. It then destroys
	/// the follow pet (which survives scene loads, so it must go explicitly) and the role object,
	/// re-enables the global audio listener, clears the instance and empties the sync entity
	/// dictionary.
	/// </summary>
	public static void Destroy()
	{
		if (!(instance == null))
		{
			GlobalHome fairyland = Global.GetInstance.Fairyland;
			fairyland.DelAllNpc();
			fairyland.DelAllPlayer();
			fairyland.NpcListTransform.gameObject.SetActive(value: true);
			if (!fairyland.isHideAllPlayer)
			{
				fairyland.OhterTransform.gameObject.SetActive(value: true);
			}
			instance.DestroyFollowPet();
			UnityEngine.Object.Destroy(instance.gameObject);
			AudioManager.EnableAudioListener(isEnabled: true);
			instance = null;
			GameEnvironment.GetInstance.synMgr.EntityDict.Clear();
		}
	}

	private void Awake()
	{
		// Only the first instance is kept; a later one still fetches its own agent but is not
		// reachable through GetInstance.
		if (instance == null)
		{
			instance = this;
		}
		agent = GetComponent<NavMeshAgent>();
	}

	private void Start()
	{
		// Requires child objects named "Camera" and "Body", plus "MipCamera" when graphics are
		// disabled.
		roleCamera = base.transform.Find("Camera").GetComponent<Camera>();
		if (!GamePrefs.GraphicsEnable)
		{
			roleCamera.enabled = false;
			base.transform.Find("MipCamera").GetComponent<Camera>().enabled = false;
		}
		animator = GetComponent<Animator>();
		animator.Play("idle1");
		lastPos = base.transform.localPosition;
		agent.speed = moveSpeed;
		body = base.transform.Find("Body");
		// Replaces the inspector moveSpeed with the Fairyland speed and applies it to the agent
		// through the setter.
		MoveSpeed = Global.GetInstance.Fairyland.MoveSpeed;
		if (horseId == 0)
		{
			HorseId = 0;
		}
		lockDir = GamePrefs.IsLockDir;
		onlyMoveForward = GamePrefs.IsOnlyMoveForward;
		if (GamePrefs.IsFarCamera)
		{
			base.transform.Find("Camera").GetComponent<MouseLook>().distance = 6.5f;
		}
		StartCoroutine(GetGuestBookCountIEnumerator());
	}

	/// <summary>
	/// Polls forever. It waits 60 seconds while no reply is needed, 30 seconds after a request
	/// error and 300 seconds after a successful read. Each request posts UserId, RoleId and GMode=5
	/// as a form, with headers added by Global.CheckAddHostOpen.
	/// </summary>
	private IEnumerator GetGuestBookCountIEnumerator()
	{
		while (true)
		{
			if (countNeedReply == 0)
			{
				yield return new WaitForSeconds(60f);
				continue;
			}
			WWWForm wWWForm = new WWWForm();
			wWWForm.AddField("UserId", Global.GetInstance.UserID.ToString());
			wWWForm.AddField("RoleId", Global.GetInstance.Fairyland.RoleId.ToString());
			wWWForm.AddField("GMode", 5);
			Dictionary<string, string> header = new Dictionary<string, string>();
			Global.CheckAddHostOpen(header);
			WWW www = new WWW(Global.official_website + "game/GuestBook/GetGuestBookCount", wWWForm.data, header);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning(www.error);
				yield return new WaitForSeconds(30f);
				continue;
			}
			GuestBooCountRet guestBooCountRet = JsonUtility.FromJson<GuestBooCountRet>(www.text);
			// The message appears only when the reply count is positive and differs from the last
			// one: going from 2 to 3 shows "3 new", while 3 to 3, or any change to 0, stays
			// silent.
			if (countNewReply != guestBooCountRet.CountState2 && 0 < guestBooCountRet.CountState2)
			{
				GameBase.Msg("您有" + guestBooCountRet.CountState2 + "条新的意见反馈回复", "You have " + guestBooCountRet.CountState2 + " new feedback replies");
			}
			countNeedReply = guestBooCountRet.CountState1;
			countNewReply = guestBooCountRet.CountState2;
			yield return new WaitForSeconds(300f);
		}
	}

	/// <summary>
	/// Registers the local entity for sync. Positions are scaled by 10000 and truncated to ints, so
	/// PosX 123.4567 becomes 1234567. Speed is the measured MoveSpeed getter value truncated to a
	/// byte. The Fairyland confirmation is sent only for that map type.
	/// </summary>
	public void CreateSelfEntity(ScreenMapType maptype)
	{
		SynEntityMgr synMgr = GameEnvironment.GetInstance.synMgr;
		synMgr.SelfEntity._UserId = Global.GetInstance.Fairyland.RoleId;
		synMgr.SelfEntity.InitPos((int)(PosX * 10000f), (int)(PosY * 10000f), (byte)MoveSpeed);
		if (maptype == ScreenMapType.SMT_Fairyland)
		{
			synMgr.SendConfirmFairyland();
		}
	}

	/// <summary>
	/// Turns the global listener switch off and this object's listener on so audio is heard at the
	/// character, and shows the pet. OnDisable reverses all three.
	/// </summary>
	private void OnEnable()
	{
		AudioManager.EnableAudioListener(isEnabled: false);
		GetComponent<AudioListener>().enabled = true;
		if (followPet != null)
		{
			followPet.gameObject.SetActive(value: true);
		}
	}

	private void OnDisable()
	{
		AudioManager.EnableAudioListener(isEnabled: true);
		GetComponent<AudioListener>().enabled = false;
		if (followPet != null)
		{
			followPet.gameObject.SetActive(value: false);
		}
	}

	private void FixedUpdate()
	{
		// Casts straight down with no distance limit, using a fixed layer mask. A hit without a
		// Region component leaves curRegion unchanged.
		if (Physics.Raycast(base.transform.position, Vector3.down, out var hitInfo, float.PositiveInfinity, 4096))
		{
			Region component = hitInfo.collider.GetComponent<Region>();
			if (component == null)
			{
				return;
			}
			if (!component.GetRegionName().Equals(curRegion))
			{
				curRegion = component.GetRegionName();
				if (Global.GetInstance.Fairyland.IsSpeakRegion)
				{
                    PlatformAdaptManage.GetInstance.PlayQuqueTextSound(curRegion, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT);
					GameBase.ShowRegionName(curRegion);
				}
				// A region with music starts it. A region without music stops the background music
				// only when the map id is 6; otherwise the current music keeps playing.
				if (!string.IsNullOrEmpty(component.music))
				{
					AudioManager.PlayBgMusic(component.music);
				}
				else if (Global.GetInstance.Fairyland.CurMapId == 6)
				{
					AudioManager.StopBgMusic();
				}
			}
		}
	}

	/// <summary>
	/// In the sync path, with measured speed up to 14, only the transform is moved. Otherwise the
	/// agent is disabled while the transform is set, so the new position is taken as is, and then
	/// re-enabled at that spot.
	/// </summary>
	public void SetRolePos(float x, float y, float z, bool faceNorth = false, bool isSyn = false)
	{
		if (agent.destination != null && isSyn && MoveSpeed <= 14f)
		{
			base.transform.position = new Vector3(x, y, z);
			if (faceNorth)
			{
				base.transform.eulerAngles = Vector3.zero;
			}
			return;
		}
		// Destination and whether a path was running are captured before disabling the agent, so a
		// synced move can resume the same path afterward.
		Vector3 destination = agent.destination;
		bool flag = agent.isOnNavMesh && !agent.isStopped;
		agent.enabled = false;
		Vector3 position = new Vector3(x, y, z);
		base.transform.position = position;
		if (faceNorth)
		{
			base.transform.eulerAngles = Vector3.zero;
		}
		agent.enabled = true;
		if (isSyn && flag)
		{
			agent.SetDestination(destination);
			agent.isStopped = false;
		}
	}

	public void SetRoleRotation(float x, float y, float z)
	{
		base.transform.eulerAngles = new Vector3(x, y, z);
	}

	/// <summary>
	/// HorseId is assigned even when unchanged, but the same id returns early with no reload. A
	/// different id cancels auto-move and destroys the old horse. An id of 0 puts the rider's
	/// "Body/body" back at the origin.
	/// </summary>
	public void SetHorse(byte horseId)
	{
		bool num = horseId == this.horseId;
		HorseId = horseId;
		if (num)
		{
			return;
		}
		StopAutomove();
		if (horse != null)
		{
			UnityEngine.Object.Destroy(horse);
			horse = null;
		}
		if (horseId > 0)
		{
			GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(horseId), delegate(UnityEngine.Object obj)
			{
				// Runs later, when the asset has loaded. The horse goes under "Body", and both the
				// horse and the rider's inner body are offset by HorseData values for this id.
				horse = UnityEngine.Object.Instantiate(obj, base.transform.Find("Body")) as GameObject;
				horse.transform.localPosition = new Vector3(HorseData.GetInstance.GetHorseX(horseId), HorseData.GetInstance.GetHorseY(horseId), HorseData.GetInstance.GetHorseZ(horseId));
				Vector3 localPosition = base.transform.Find("Body/body").localPosition;
				localPosition.y = HorseData.GetInstance.GetPlayerY(horseId);
				base.transform.Find("Body/body").localPosition = localPosition;
				horse.GetComponent<FootSound>().HorseId = horseId;
				// The cry sound is skipped while the LoadLayer object is active.
				if (!GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.activeSelf)
				{
					AudioManager.PlayAudio("Sound/Surround/" + HorseData.GetInstance.GetCrySound(horseId));
				}
			});
		}
		else
		{
			base.transform.Find("Body/body").localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Nothing is created when FindBattlePet returns null.
	/// </summary>
	public void CreateFollowPet()
	{
		HomePet homePet = Global.GetInstance.Fairyland.FindBattlePet();
		if (homePet != null)
		{
			CreateFollowPet(homePet.id);
		}
	}

	/// <summary>
	/// Loads only when IsPetFollow is on. The callback destroys any existing pet first, so repeated
	/// calls leave one pet. DontDestroyOnLoad keeps it across scenes, and its footstep id comes
	/// from the PetDataCell record.
	/// </summary>
	public void CreateFollowPet(int petId)
	{
		if (GamePrefs.IsPetFollow)
		{
			GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", PetData.GetInstance.GetModel(petId), delegate(UnityEngine.Object obj)
			{
				DestroyFollowPet();
				followPet = UnityEngine.Object.Instantiate(obj as GameObject);
				UnityEngine.Object.DontDestroyOnLoad(followPet);
				followPet.AddComponent<FollowPet>().HorseId = GameEnvironment.GetInstance.GetTable<PetDataCell>().FindRecord((uint)petId).footSteps;
			});
		}
	}

	public void DestroyFollowPet()
	{
		if (followPet != null)
		{
			UnityEngine.Object.Destroy(followPet);
			followPet = null;
		}
	}

	public void FollowPlayer(int roleId)
	{
		// An existing follow coroutine is stopped before a new one starts, so at most one runs. A
		// role id missing from playerList shows the too-far message.
		if (Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out Transform value))
		{
			if (autoFollowTask != null)
			{
				StopCoroutine(autoFollowTask);
			}
			autoFollowTask = StartCoroutine(AutoFollow(value));
		}
		else
		{
			GameBase.Msg("\u4f60\u8ddd\u79bb\u76ee\u6807\u592a\u8fdc\u4e86", "You are too far away from the target");
		}
	}

	/// <summary>
	/// Each frame, if the target is more than 2 units away, it issues a type-2 move, which keeps
	/// this coroutine and only clears TraceNpcData. The loop ends when the target is destroyed or
	/// manual movement begins, and then the agent is stopped.
	/// </summary>
	private IEnumerator AutoFollow(Transform player)
	{
		while (player != null && !isUnautoMoving)
		{
			if (Vector3.Distance(base.transform.position, player.position) > 2f)
			{
				StartAutomove(player.position, null, 2);
			}
			yield return null;
		}
		StopAutomove();
	}

	/// <summary>
	/// Ignored in battle. The first and last characters of dest are dropped and the rest is split
	/// on commas: "[3,120,45]" gives map 3, x 120, y 45. Non-numeric parts or a map id above 255
	/// make Parse throw, and fewer than three parts throws an index error.
	/// </summary>
	public void StartTraceNpc(string dest, UnityAction action = null)
	{
		if (GameEnvironment.GetInstance.isInBattle)
		{
			return;
		}
		lastAutomoveTime = Time.time;
		string[] array = dest.Remove(dest.Length - 1).Remove(0, 1).Split(',');
		byte b = byte.Parse(array[0]);
		int x = int.Parse(array[1]);
		int y = int.Parse(array[2]);
		byte curMapId = Global.GetInstance.Fairyland.CurMapId;
		// Map 255: the trace is stored and the player is sent home.
		if (curMapId == byte.MaxValue)
		{
			Global.GetInstance.Fairyland.TraceNpcData = dest;
			Global.GetInstance.Fairyland.TraceAction = action;
			MyWorldLayer.GetInstance.OnHomeBtn(forceHome: false);
		}
		else if (curMapId > 100 || curMapId == 11)
		{
			if (b == 254 && curMapId == 254)
			{
				// A destination starting with "[" defaults the arrival callback to
				// OnDialogBtnFromServerNav, and any other to OnDialogBtn. An explicit action
				// overrides both. The target y becomes world z.
				if (dest.StartsWith("["))
				{
					StartAutomove(new Vector3(x, 0f, y), (action != null) ? action : ((UnityAction)MyWorldLayer.GetInstance.OnDialogBtnFromServerNav));
				}
				else
				{
					StartAutomove(new Vector3(x, 0f, y), (action != null) ? action : ((UnityAction)MyWorldLayer.GetInstance.OnDialogBtn));
				}
			}
			else
			{
				GameBase.Msg("\u5f53\u524d\u5730\u56fe\u4e0d\u652f\u6301\u4efb\u52a1\u8ffd\u8e2a", "The current scene does not support task tracking");
			}
		}
		else if (b == curMapId || b == 0)
		{
			if (dest.StartsWith("["))
			{
				StartAutomove(new Vector3(x, 0f, y), (action != null) ? action : ((UnityAction)MyWorldLayer.GetInstance.OnDialogBtnFromServerNav));
			}
			else
			{
				StartAutomove(new Vector3(x, 0f, y), (action != null) ? action : ((UnityAction)MyWorldLayer.GetInstance.OnDialogBtn));
			}
		}
		else
		{
			// Picks a fly target for another map. Maps 1–5 map to id+9 (2→11). Map 6 uses the
			// nearest of five fixed points. Maps 7–10 map to 16−id (7→9, 10→6). Map 11 and above
			// show an unsupported message and return without storing the trace.
			int num = 0;
			if (b < 6)
			{
				num = b + 9;
			}
			else if (b == 6)
			{
				Dictionary<int, Vector3> dictionary = new Dictionary<int, Vector3>();
				dictionary[2] = new Vector3(529f, 300f);
				dictionary[3] = new Vector3(298f, 62f);
				dictionary[4] = new Vector3(65f, 306f);
				dictionary[5] = new Vector3(298f, 537f);
				dictionary[15] = new Vector3(350f, 245f);
				Dictionary<int, Vector3> dictionary2 = dictionary;
				float num2 = float.MaxValue;
				// Target (300,70) is about 8.2 from (298,62) and farther from the other points, so
				// key 3 is chosen.
				foreach (KeyValuePair<int, Vector3> item in dictionary2)
				{
					float num3 = Vector2.Distance(new Vector2(x, y), item.Value);
					if (num3 < num2)
					{
						num = item.Key;
						num2 = num3;
					}
				}
			}
			else if (b < 11)
			{
				num = 16 - b;
			}
			else
			{
				GameBase.Msg("\u76ee\u6807\u5730\u56fe\u4e0d\u652f\u6301\u4efb\u52a1\u8ffd\u8e2a", "The target scene does not support task tracking");
				return;
			}
			// The trace is stored before flying.
			Global.GetInstance.Fairyland.TraceNpcData = dest;
			Global.GetInstance.Fairyland.TraceAction = action;
			MapEnc.GoFly(num);
		}
	}

	/// <summary>
	/// Ignored during manual movement or team follow. Type 0 is a new trace: it cancels following
	/// and records destination and callback, setting TraceNpcData to the string "null". Type 1
	/// cancels following and updates only TraceDest. Type 2 comes from AutoFollow and only resets
	/// TraceNpcData. Other types do no bookkeeping.
	/// </summary>
	public void StartAutomove(Vector3 dest, UnityAction action = null, byte type = 0)
	{
		if (isUnautoMoving || Global.GetInstance.Fairyland.IsFollowTeam)
		{
			return;
		}
		lastAutomoveTime = Time.time;
		switch (type)
		{
		case 0:
			if (autoFollowTask != null)
			{
				StopCoroutine(autoFollowTask);
			}
			Global.GetInstance.Fairyland.TraceNpcData = "null";
			Global.GetInstance.Fairyland.TraceDest = dest;
			Global.GetInstance.Fairyland.TraceAction = action;
			break;
		case 1:
			if (autoFollowTask != null)
			{
				StopCoroutine(autoFollowTask);
			}
			Global.GetInstance.Fairyland.TraceDest = dest;
			break;
		case 2:
			Global.GetInstance.Fairyland.TraceNpcData = "null";
			break;
		}
		// During the task guide step, a type-0 request records the trace but does not move until
		// OverGuide2 reports the guide finished.
		if (MyWorldLayer.GetInstance.Process == GuideProcess.task && type == 0 && !MyWorldLayer.GetInstance.OverGuide2())
		{
			return;
		}
		// The lambda applies destination, flag and callback only when the agent is on the NavMesh,
		// returning false otherwise. The arrival callback is therefore armed only once movement
		// really starts.
		GameEnvironment.GetInstance.AddFuncLoop(() =>
		{
			if (agent.isOnNavMesh)
			{
				agent.SetDestination(dest);
				agent.isStopped = false;
				isAutoMoving = true;
				this.action = action;
				return true;
			}
			return false;
		}, 10f);
	}

	/// <summary>
	/// The callback is always cleared. The path and isAutoMoving are reset only when the agent is
	/// on the NavMesh.
	/// </summary>
	public void StopAutomove()
	{
		action = null;
		if (agent.isOnNavMesh)
		{
			agent.ResetPath();
			agent.isStopped = true;
			isAutoMoving = false;
		}
	}

	/// <summary>
	/// Casts 50 units forward with a fixed layer mask. It names an NpcTrigger first, then a
	/// RegionName on the collider or a parent (skipped when it equals curRegion, leaving no text),
	/// then an object name starting "_" with the underscore removed, and otherwise a generic
	/// obstacle. Distance is truncated to whole meters.
	/// </summary>
	public void PlayForwardName()
	{
		string text = null;
		if (Global.GetInstance.Fairyland.IsSpeakForward && Physics.Raycast(base.transform.position, base.transform.forward, out var hitInfo, 50f, 6656))
		{
			NpcTrigger component = hitInfo.collider.GetComponent<NpcTrigger>();
			RegionName component2 = null;
			if (hitInfo.collider.GetComponent<RegionName>() == null)
			{
				if (hitInfo.collider.GetComponentInParent<RegionName>() != null)
				{
					component2 = hitInfo.collider.GetComponentInParent<RegionName>();
				}
			}
			else
			{
				component2 = hitInfo.collider.GetComponent<RegionName>();
			}
			if (component != null)
			{
				text = ((!PlatformAdaptManage.GetInstance.UseEnglish) ? $"{component.npcName}{(int)hitInfo.distance}\u7c73" : string.Format("{0}, {1} meters", component.npcName, (int)hitInfo.distance));
			}
			else if (component2 != null)
			{
				if (!component2.GetRegionName().Equals(curRegion))
				{
					text = ((!PlatformAdaptManage.GetInstance.UseEnglish) ? $"{component2.GetRegionName()}{(int)hitInfo.distance}\u7c73" : string.Format("{0}, {1} meters", component2.GetRegionName(), (int)hitInfo.distance));
				}
			}
			else if (hitInfo.collider.gameObject.name.StartsWith("_"))
			{
				text = ((!PlatformAdaptManage.GetInstance.UseEnglish) ? $"{hitInfo.collider.gameObject.name.Remove(0, 1)}{(int)hitInfo.distance}\u7c73" : string.Format("{0}, {1} meters", hitInfo.collider.gameObject.name.Remove(0, 1), (int)hitInfo.distance));
			}
			else
			{
				text = ((!PlatformAdaptManage.GetInstance.UseEnglish) ? $"\u969c\u788d\u7269{(int)hitInfo.distance}\u7c73" : $"Obstacle, {(int)hitInfo.distance} meters");
			}
		}
		// The direct direction is always appended. The ", " separator is added only in English and
		// only when there is text, e.g. "X, 12 meters, North".
		PlatformAdaptManage.GetInstance.PlayTextSound(text + ((!string.IsNullOrEmpty(text) && PlatformAdaptManage.GetInstance.UseEnglish) ? ", " : null) + GetDirectionTts(isDirect: true), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
	}

	/// <summary>
	/// In GPS edit mode the GPS object moves 20 units per second in its local space instead of the
	/// character, and an out-of-bounds attempt plays the edge sound. Otherwise it flags manual
	/// movement, plays the run clip (riding: the horse runs at moveSpeed/7.8 playback, ≈1.03 at
	/// speed 8), and translates locally: at speed 8 and a 0.02-second frame, 0.16 units.
	/// </summary>
	private void MoveForward()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z > 600f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(0f, 0f, 20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			// While riding, Body turns toward the movement direction, here straight ahead; the
			// other Move methods use their own angle.
			body.localRotation = Quaternion.identity;
		}
		else
		{
			animator.Play("run1");
		}
		base.transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Same pattern as MoveForward, backward. The GPS lower bound is z&lt;1, and a riding Body
	/// faces 180 degrees.
	/// </summary>
	private void MoveBack()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z < 1f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(0f, 0f, -20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, 180f, 0f);
		}
		else
		{
			animator.Play("run2");
		}
		base.transform.Translate(Vector3.back * moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Same pattern toward +x, with the GPS bound x&gt;600.
	/// </summary>
	private void MoveRight()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.x > 600f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(20f * Time.deltaTime, 0f, 0f);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, 90f, 0f);
		}
		else
		{
			animator.Play("run3");
		}
		base.transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Same pattern toward -x, with the GPS bound x&lt;1.
	/// </summary>
	private void MoveLeft()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.x < 1f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(-20f * Time.deltaTime, 0f, 0f);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, -90f, 0f);
		}
		else
		{
			animator.Play("run4");
		}
		base.transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
	}

	private void MoveRightForward()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z > 600f || MyWorldLayer.GetInstance.gpsObject.transform.position.x > 600f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(20f * Time.deltaTime, 0f, 20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, 45f, 0f);
		}
		else
		{
			animator.Play("run5");
		}
		// sin and cos of π/4 are both about 0.707, so diagonal speed equals moveSpeed: at 8, about
		// 5.66 units per second on each axis.
		base.transform.Translate(Mathf.Sin((float)Math.PI / 4f) * moveSpeed * Time.deltaTime, 0f, Mathf.Cos((float)Math.PI / 4f) * moveSpeed * Time.deltaTime);
	}

	private void MoveLeftForward()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z > 600f || MyWorldLayer.GetInstance.gpsObject.transform.position.x < 1f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(-20f * Time.deltaTime, 0f, 20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, -45f, 0f);
		}
		else
		{
			animator.Play("run6");
		}
		// 5.49778748 rad is 315 degrees: sin ≈ -0.707 and cos ≈ 0.707 give a left-forward move.
		base.transform.Translate(Mathf.Sin(5.49778748f) * moveSpeed * Time.deltaTime, 0f, Mathf.Cos(5.49778748f) * moveSpeed * Time.deltaTime);
	}

	private void MoveRightBack()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z < 1f || MyWorldLayer.GetInstance.gpsObject.transform.position.x > 600f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(20f * Time.deltaTime, 0f, -20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, 135f, 0f);
		}
		else
		{
			animator.Play("run7");
		}
		// 2.35619449 rad is 135 degrees: +0.707 x and -0.707 z give a right-back move.
		base.transform.Translate(Mathf.Sin(2.35619449f) * moveSpeed * Time.deltaTime, 0f, Mathf.Cos(2.35619449f) * moveSpeed * Time.deltaTime);
	}

	private void MoveLeftBack()
	{
		if (MyWorldLayer.GetInstance.EditGps && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (MyWorldLayer.GetInstance.gpsObject.transform.position.z < 1f || MyWorldLayer.GetInstance.gpsObject.transform.position.x < 1f)
			{
				AudioManager.PlayAudio("Sound/System/edge");
			}
			else
			{
				MyWorldLayer.GetInstance.gpsObject.transform.Translate(-20f * Time.deltaTime, 0f, -20f * Time.deltaTime);
			}
			return;
		}
		isUnautoMoving = true;
		if (horse != null)
		{
			animator.Play("riderun");
			horse.GetComponent<Animator>().Play("run");
			horse.GetComponent<Animator>().speed = moveSpeed / 7.8f;
			body.localRotation = Quaternion.Euler(0f, -135f, 0f);
		}
		else
		{
			animator.Play("run8");
		}
		// 3.92699099 rad is 225 degrees: -0.707 on both axes gives a left-back move.
		base.transform.Translate(Mathf.Sin(3.92699099f) * moveSpeed * Time.deltaTime, 0f, Mathf.Cos(3.92699099f) * moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Runs in LateUpdate after Update's movement. Standing means no manual input and an unchanged
	/// position; any other frame, including a blocked manual move, takes the moving branch.
	/// </summary>
	private void PlayIdleOrFootSound()
	{
		if (!isUnautoMoving && base.transform.position == lastPos)
		{
			if (horse != null)
			{
				body.localRotation = Quaternion.identity;
				horse.GetComponent<Animator>().speed = 1f;
				horse.GetComponent<Animator>().Play("idle");
			}
			// The animator not yet being in an idle state marks the first still frame after
			// moving, so the position is spoken once per stop. During team follow it is spoken
			// only if the captain also stayed put.
			if (Global.GetInstance.Fairyland.IsSpeakPos && !animator.GetCurrentAnimatorStateInfo(0).IsName("idle1") && !animator.GetCurrentAnimatorStateInfo(0).IsName("idle2") && !animator.GetCurrentAnimatorStateInfo(0).IsName("rideidle"))
			{
				if (Global.GetInstance.Fairyland.IsFollowTeam)
				{
					if (captain != null && captain.position == lastCaptainPos)
					{
						PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1} \uff0c {2}", curRegion, (int)base.transform.position.x, (int)base.transform.position.z), string.Format("{0}, {1}, {2}", curRegion, (int)base.transform.position.x, (int)base.transform.position.z));
					}
				}
				else
				{
					PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1} \uff0c {2}", curRegion, (int)base.transform.position.x, (int)base.transform.position.z), string.Format("{0}, {1}, {2}", curRegion, (int)base.transform.position.x, (int)base.transform.position.z));
				}
			}
			if (horse != null)
			{
				animator.Play("rideidle");
			}
			else if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idle2"))
			{
				// Random.Range(0, 300) yields 0–299, so each still frame has a 1-in-300 chance of
				// idle2.
				if (UnityEngine.Random.Range(0, 300) == 0)
				{
					animator.Play("idle2");
				}
				else
				{
					animator.Play("idle1");
				}
			}
		}
		else
		{
			// Auto-move and team follow move the transform without calling a Move method, so the
			// run animation is forced here.
			if ((isAutoMoving || Global.GetInstance.Fairyland.IsFollowTeam) && !animator.GetCurrentAnimatorStateInfo(0).IsName("run1"))
			{
				if (horse == null)
				{
					animator.Play("run1");
				}
				else
				{
					animator.Play("riderun");
					horse.GetComponent<Animator>().speed = this.moveSpeed / 7.8f;
					horse.GetComponent<Animator>().Play("run");
				}
			}
			float moveSpeed = MoveSpeed;
			if (isUnautoMoving)
			{
				// Manual movement slower than the configured speed means blocked: the edge sound
				// plays at most every measured/configured+0.2 seconds. At speed 8, standing still
				// gives 0.2 seconds and 4 units per second gives 0.7 seconds.
				if (moveSpeed < this.moveSpeed - 0.1f && (Time.time - playTime > moveSpeed / this.moveSpeed + 0.2f))
				{
					AudioManager.PlayAudio("Sound/System/edge");
					playTime = Time.time;
				}
			}
			else if (moveSpeed > 0f && moveSpeed < 0.5f)
			{
				StopAutomove();
			}
			// lastPos is updated only on moving frames, so on still frames it already equals the
			// position.
			lastPos = base.transform.position;
			if (captain != null)
			{
				lastCaptainPos = captain.position;
			}
		}
	}

	/// <summary>
	/// Returns null when direction speech is off. A yaw within ±5 degrees of a multiple of 45 gives
	/// that principal name, but without isDirect only when it differs from roleAngle. Between
	/// sectors, only direct calls get an intermediate name: y=40 is not inside (40,50) and gives
	/// index 8, while y=42 not direct gives the name only on entry.
	/// </summary>
	private string GetDirectionTts(bool isDirect = false)
	{
		if (!Global.GetInstance.Fairyland.IsSpeakDir)
		{
			return null;
		}
		float y = base.transform.eulerAngles.y;
		if ((y < 5f || y > 355f) && (isDirect || roleAngle != 0))
		{
			roleAngle = 0;
			return dirStrs[roleAngle];
		}
		if (y > 40f && y < 50f && (isDirect || roleAngle != 1))
		{
			roleAngle = 1;
			return dirStrs[roleAngle];
		}
		if (y > 85f && y < 95f && (isDirect || roleAngle != 2))
		{
			roleAngle = 2;
			return dirStrs[roleAngle];
		}
		if (y > 130f && y < 140f && (isDirect || roleAngle != 3))
		{
			roleAngle = 3;
			return dirStrs[roleAngle];
		}
		if (y > 175f && y < 185f && (isDirect || roleAngle != 4))
		{
			roleAngle = 4;
			return dirStrs[roleAngle];
		}
		if (y > 220f && y < 230f && (isDirect || roleAngle != 5))
		{
			roleAngle = 5;
			return dirStrs[roleAngle];
		}
		if (y > 265f && y < 275f && (isDirect || roleAngle != 6))
		{
			roleAngle = 6;
			return dirStrs[roleAngle];
		}
		if (y > 310f && y < 320f && (isDirect || roleAngle != 7))
		{
			roleAngle = 7;
			return dirStrs[roleAngle];
		}
		if (isDirect)
		{
			if (y >= 5f && y <= 40f)
			{
				return dirStrs[8];
			}
			if (y >= 50f && y <= 85f)
			{
				return dirStrs[9];
			}
			if (y >= 95f && y <= 130f)
			{
				return dirStrs[10];
			}
			if (y >= 140f && y <= 175f)
			{
				return dirStrs[11];
			}
			if (y >= 185f && y <= 220f)
			{
				return dirStrs[12];
			}
			if (y >= 230f && y <= 265f)
			{
				return dirStrs[13];
			}
			if (y >= 275f && y <= 310f)
			{
				return dirStrs[14];
			}
			if (y >= 320f && y <= 355f)
			{
				return dirStrs[15];
			}
		}
		return null;
	}

	/// <summary>
	/// Order per frame: guide steps, key hook update, right-mouse turning, look turning, one-key
	/// snap turns, then translation. Both mouse buttons held, or Ctrl/Alt, skip translation.
	/// </summary>
	private void RoleControl()
	{
		if (MyWorldLayer.GetInstance.IsGuide)
		{
			switch (dir)
			{
			case GuideDir.W:
				str = "\u8bf7\u6309W\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u5411\u524d\u79fb\u52a8";
				break;
			case GuideDir.S:
				str = "\u8bf7\u6309S\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u5411\u540e\u79fb\u52a8";
				break;
			case GuideDir.A:
				str = "\u8bf7\u6309A\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u5411\u5de6\u79fb\u52a8";
				break;
			case GuideDir.D:
				str = "\u8bf7\u6309D\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u5411\u53f3\u79fb\u52a8";
				break;
			case GuideDir.Q:
				str = "\u8bf7\u6309Q\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u89c6\u89d2\u65b9\u5411\u8fdb\u884c\u5411\u5de6\u65cb\u8f6c";
				break;
			case GuideDir.E:
				str = "\u8bf7\u6309E\u952e\u8ba9\u60a8\u7684\u4e3b\u89d2\u89c6\u89d2\u65b9\u5411\u8fdb\u884c\u5411\u53f3\u65cb\u8f6c";
				break;
			}
			// Speaks the prompt on the first frame and starts the timer, so the count-up below
			// begins.
			if (Speaktime == 0f)
			{
				PlatformAdaptManage.GetInstance.PlayTextSound(str, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
				Speaktime += Time.deltaTime;
			}
			if (Speaktime > 0f)
			{
				Speaktime += Time.deltaTime;
				if (Speaktime > 30f)
				{
					Speaktime = 0f;
				}
			}
			// Only the key matching the current step advances it. Completing E calls OverGuide and
			// wraps back to W without the cheer sound.
			if (GetKey(KeyCode.W) && dir == GuideDir.W)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.S;
					DirTime = 0f;
					AudioManager.PlayAudio("Voice/Wine/guli");
					Speaktime = 27f;
				}
			}
			else if (GetKey(KeyCode.S) && dir == GuideDir.S)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.A;
					DirTime = 0f;
					AudioManager.PlayAudio("Voice/Wine/guli");
					Speaktime = 27f;
				}
			}
			else if (GetKey(KeyCode.A) && dir == GuideDir.A)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.D;
					DirTime = 0f;
					AudioManager.PlayAudio("Voice/Wine/guli");
					Speaktime = 27f;
				}
			}
			else if (GetKey(KeyCode.D) && dir == GuideDir.D)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.Q;
					DirTime = 0f;
					AudioManager.PlayAudio("Voice/Wine/guli");
					Speaktime = 27f;
				}
			}
			else if (GetKey(KeyCode.Q) && dir == GuideDir.Q)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.E;
					DirTime = 0f;
					AudioManager.PlayAudio("Voice/Wine/guli");
					Speaktime = 27f;
				}
			}
			else if (GetKey(KeyCode.E) && dir == GuideDir.E)
			{
				DirTime += Time.deltaTime;
				if (DirTime > 3f)
				{
					dir = GuideDir.W;
					MyWorldLayer.GetInstance.OverGuide();
					DirTime = 0f;
					Speaktime = 27f;
				}
			}
		}
		if (!GameEnvironment.GetInstance.isInBattle)
		{
			UpdateSetHook();
		}
		// Right-button press cancels tracing and locks the cursor. Release announces what is ahead
		// and unlocks it. While held, Mouse X ×3 yaws the character, and left button with it runs
		// forward.
		if (Input.GetMouseButtonDown(1))
		{
			StopAutomove();
			Global.GetInstance.Fairyland.TraceNpcData = null;
			Cursor.lockState = CursorLockMode.Locked;
		}
		else if (Input.GetMouseButtonUp(1))
		{
			PlayForwardName();
			Cursor.lockState = CursorLockMode.None;
		}
		else if (Input.GetMouseButton(1))
		{
			float num = Input.GetAxis("Mouse X") * 3f;
			base.transform.Rotate(new Vector3(0f, num, 0f));
			if (Input.GetMouseButton(0))
			{
				MoveForward();
			}
		}
		else
		{
			float axis = Input.GetAxis("Look");
			// Axis values within ±0.01 are treated as no input.
			if (Mathf.Abs(axis) > 0.01f || GetKey(KeyCode.Q) || GetKey(KeyCode.E))
			{
				// Only the first frame of a look press cancels tracing and, with lockDir, performs
				// the single 45-degree snap.
				if (!isLooking)
				{
					StopAutomove();
					Global.GetInstance.Fairyland.TraceNpcData = null;
					if (lockDir)
					{
						if (axis < -0.01f || GetKey(KeyCode.Q))
						{
							TurnLeft();
						}
						else
						{
							TurnRight();
						}
					}
				}
				// Free turning rotates 3 degrees per frame, not scaled by deltaTime.
				if (!lockDir)
				{
					if (axis < -0.01f || GetKey(KeyCode.Q))
					{
						base.transform.Rotate(Vector3.down * 3f);
					}
					else
					{
						base.transform.Rotate(Vector3.up * 3f);
					}
				}
				isLooking = true;
			}
			else if (isLooking)
			{
				PlayForwardName();
				isLooking = false;
			}
			if (onlyMoveForward)
			{
				if (GetKeyDown(KeyCode.A))
				{
					base.transform.RotateAround(base.transform.position, Vector3.up, -90f);
					PlayForwardName();
				}
				else if (GetKeyDown(KeyCode.D))
				{
					base.transform.RotateAround(base.transform.position, Vector3.up, 90f);
					PlayForwardName();
				}
				else if (GetKeyDown(KeyCode.S))
				{
					base.transform.RotateAround(base.transform.position, Vector3.up, 180f);
					PlayForwardName();
				}
			}
		}
		if (Input.GetMouseButton(0) && Input.GetMouseButton(1))
		{
			return;
		}
		if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
		{
			return;
		}
		// Shift with a GPS object moves that object at 20 units per second along a direction from
		// the character's forward or right. A position outside 0–600 on x or z is snapped to the
		// edge with a sound instead of moving that frame.
		if (Input.GetKey(KeyCode.LeftShift) && MyWorldLayer.GetInstance.gpsObject != null)
		{
			if (GetKey(KeyCode.W))
			{
				Vector3 position = MyWorldLayer.GetInstance.gpsObject.transform.position;
				if (position.x < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(0f, position.y, position.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position.x > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(600f, position.y, position.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position.z < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position.x, position.y, 0f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position.z > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position.x, position.y, 600f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else
				{
					MyWorldLayer.GetInstance.gpsObject.transform.Translate(base.transform.forward * 20f * Time.deltaTime);
				}
			}
			else if (GetKey(KeyCode.A))
			{
				Vector3 position2 = MyWorldLayer.GetInstance.gpsObject.transform.position;
				if (position2.x < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(0f, position2.y, position2.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position2.x > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(600f, position2.y, position2.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position2.z < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position2.x, position2.y, 0f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position2.z > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position2.x, position2.y, 600f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else
				{
					MyWorldLayer.GetInstance.gpsObject.transform.Translate(-base.transform.right * 20f * Time.deltaTime, Space.Self);
				}
			}
			else if (GetKey(KeyCode.D))
			{
				Vector3 position3 = MyWorldLayer.GetInstance.gpsObject.transform.position;
				if (position3.x < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(0f, position3.y, position3.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position3.x > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(600f, position3.y, position3.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position3.z < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position3.x, position3.y, 0f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position3.z > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position3.x, position3.y, 600f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else
				{
					MyWorldLayer.GetInstance.gpsObject.transform.Translate(base.transform.right * 20f * Time.deltaTime);
				}
			}
			else
			{
				// With no W, A, D or S held, nothing moves.
				if (!GetKey(KeyCode.S))
				{
					return;
				}
				Vector3 position4 = MyWorldLayer.GetInstance.gpsObject.transform.position;
				if (position4.x < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(0f, position4.y, position4.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position4.x > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(600f, position4.y, position4.z);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position4.z < 0f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position4.x, position4.y, 0f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else if (position4.z > 600f)
				{
					MyWorldLayer.GetInstance.gpsObject.transform.position = new Vector3(position4.x, position4.y, 600f);
					AudioManager.PlayAudio("Sound/System/edge");
				}
				else
				{
					MyWorldLayer.GetInstance.gpsObject.transform.Translate(-base.transform.forward * 20f * Time.deltaTime);
				}
			}
		}
		else
		{
			// Analog input cancels tracing only on the first manual frame; a fresh W, A, S or D
			// press always cancels.
			if ((!isUnautoMoving && (Mathf.Abs(Input.GetAxis("VRun")) > 0.01f || Mathf.Abs(Input.GetAxis("HRun")) > 0.01f)) || GetKeyDown(KeyCode.W) || GetKeyDown(KeyCode.A) || GetKeyDown(KeyCode.S) || GetKeyDown(KeyCode.D))
			{
				StopAutomove();
				Global.GetInstance.Fairyland.TraceNpcData = null;
			}
			// Forward and back take priority over pure strafing, and A or D combine into diagonals
			// only through analog input or when onlyMoveForward is off.
			if (Input.GetAxis("VRun") > 0.01f || GetKey(KeyCode.W))
			{
				if (Input.GetAxis("HRun") < -0.01f || (GetKey(KeyCode.A) && !onlyMoveForward))
				{
					MoveLeftForward();
				}
				else if (Input.GetAxis("HRun") > 0.01f || (GetKey(KeyCode.D) && !onlyMoveForward))
				{
					MoveRightForward();
				}
				else
				{
					MoveForward();
				}
			}
			else if (Input.GetAxis("VRun") < -0.01f || (GetKey(KeyCode.S) && !onlyMoveForward))
			{
				if (Input.GetAxis("HRun") < -0.01f || (GetKey(KeyCode.A) && !onlyMoveForward))
				{
					MoveLeftBack();
				}
				else if (Input.GetAxis("HRun") > 0.01f || (GetKey(KeyCode.D) && !onlyMoveForward))
				{
					MoveRightBack();
				}
				else
				{
					MoveBack();
				}
			}
			else if (Input.GetAxis("HRun") < -0.01f || (GetKey(KeyCode.A) && !onlyMoveForward))
			{
				MoveLeft();
			}
			else if (Input.GetAxis("HRun") > 0.01f || (GetKey(KeyCode.D) && !onlyMoveForward))
			{
				MoveRight();
			}
			else
			{
				// No movement input clears the manual flag, letting auto-moves start and idle
				// detection resume.
				isUnautoMoving = false;
			}
		}
	}

	/// <summary>
	/// Snaps to the 45-degree heading below the rounded yaw, so an exact heading steps back one:
	/// 90→45, 100→90, and 0 (or 360 from rounding) wraps to 315.
	/// </summary>
	private void TurnLeft()
	{
		int num = Mathf.RoundToInt(base.transform.eulerAngles.y);
		if (num == 0)
		{
			base.transform.eulerAngles = eulerAngles[7];
		}
		else if (num <= 45)
		{
			base.transform.eulerAngles = eulerAngles[0];
		}
		else if (num <= 90)
		{
			base.transform.eulerAngles = eulerAngles[1];
		}
		else if (num <= 135)
		{
			base.transform.eulerAngles = eulerAngles[2];
		}
		else if (num <= 180)
		{
			base.transform.eulerAngles = eulerAngles[3];
		}
		else if (num <= 225)
		{
			base.transform.eulerAngles = eulerAngles[4];
		}
		else if (num <= 270)
		{
			base.transform.eulerAngles = eulerAngles[5];
		}
		else if (num <= 315)
		{
			base.transform.eulerAngles = eulerAngles[6];
		}
		else
		{
			base.transform.eulerAngles = eulerAngles[7];
		}
	}

	/// <summary>
	/// Snaps to the next 45-degree heading above the rounded yaw: 45→90, 10→45, and anything from
	/// 315 wraps to 0.
	/// </summary>
	private void TurnRight()
	{
		int num = Mathf.RoundToInt(base.transform.eulerAngles.y);
		if (num < 45)
		{
			base.transform.eulerAngles = eulerAngles[1];
		}
		else if (num < 90)
		{
			base.transform.eulerAngles = eulerAngles[2];
		}
		else if (num < 135)
		{
			base.transform.eulerAngles = eulerAngles[3];
		}
		else if (num < 180)
		{
			base.transform.eulerAngles = eulerAngles[4];
		}
		else if (num < 225)
		{
			base.transform.eulerAngles = eulerAngles[5];
		}
		else if (num < 270)
		{
			base.transform.eulerAngles = eulerAngles[6];
		}
		else if (num < 315)
		{
			base.transform.eulerAngles = eulerAngles[7];
		}
		else
		{
			base.transform.eulerAngles = eulerAngles[0];
		}
	}

	/// <summary>
	/// Arrival requires both the agent's remaining path and the straight distance to TraceDest to
	/// be under 2 units. It then clears the trace, stops the agent and runs the callback once.
	/// </summary>
	private void DoMoveEndAction()
	{
		if (!agent.isOnNavMesh || !isAutoMoving)
		{
			return;
		}
		float num = Vector3.Distance(Global.GetInstance.Fairyland.TraceDest, base.transform.position);
		if (agent.remainingDistance >= 0f && agent.remainingDistance < 2f && num >= 0f && num < 2f)
		{
			Global.GetInstance.Fairyland.TraceDest = Vector3.zero;
			Global.GetInstance.Fairyland.TraceAction = null;
			if (agent.isOnNavMesh)
			{
				agent.ResetPath();
				agent.isStopped = true;
				isAutoMoving = false;
			}
			if (action != null)
			{
				action();
				action = null;
			}
		}
	}

	/// <summary>
	/// Does nothing until loading ends. Team follow replaces all input handling: it teleports to
	/// the captain beyond 10 units (agent disabled around the move), paths toward them beyond 2,
	/// and within 2 stops a running agent once the captain has moved from the recorded spot.
	/// </summary>
	private void Update()
	{
		if (!GameEnvironment.GetInstance.isLoadend)
		{
			return;
		}
		if (Global.GetInstance.Fairyland.IsFollowTeam)
		{
			if (captain != null && captain.gameObject.activeSelf)
			{
				float num = Vector3.Distance(base.transform.position, captain.position);
				if (num > 10f)
				{
					agent.enabled = false;
					base.transform.position = captain.position;
					agent.enabled = true;
				}
				else if (num > 2f && agent.isOnNavMesh)
				{
					agent.SetDestination(captain.position);
					agent.isStopped = false;
				}
				else if (captain.position != lastCaptainPos && agent.isOnNavMesh && !agent.isStopped)
				{
					agent.isStopped = true;
				}
			}
			return;
		}
		// Input is handled only when the TTS layer is on top or AlwaysUpdate is set, not in the
		// nav guide step, and not in game mode. When this layer loses focus, the manual flag is
		// cleared so idle handling resumes.
		if (GameBase.IsTtsTop(MyWorldLayer.GetInstance) || AlwaysUpdate)
		{
			if (MyWorldLayer.GetInstance.Process != GuideProcess.nav && !isGame)
			{
				RoleControl();
			}
			if (!lockDir || isAutoMoving)
			{
				string directionTts = GetDirectionTts();
				if (directionTts != null)
				{
					PlatformAdaptManage.GetInstance.PlayTextSound(directionTts, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
				}
			}
		}
		else if (isUnautoMoving)
		{
			isUnautoMoving = false;
		}
		// Runs every frame, so arrival is detected even while input is not processed.
		DoMoveEndAction();
	}

	private void LateUpdate()
	{
		if (GameEnvironment.GetInstance == null || !GameEnvironment.GetInstance.isLoadend)
		{
			return;
		}
		PlayIdleOrFootSound();
	}

	/// <summary>
	/// While the Win32 hook is active, key state comes from the hook instead of Unity Input;
	/// GetKeyDown does the same.
	/// </summary>
	private bool GetKey(KeyCode kc)
	{
		if (WindowPlatformAdaptManage.Win32Help.UseHook())
		{
			return WindowPlatformAdaptManage.Win32Help.GetKey(kc);
		}
		if (!Input.GetKey(kc))
		{
			return false;
		}
		return true;
	}

	public bool GetKeyDown(KeyCode kc)
	{
		if (WindowPlatformAdaptManage.Win32Help.UseHook())
		{
			return WindowPlatformAdaptManage.Win32Help.GetKeyDown(kc);
		}
		if (!Input.GetKeyDown(kc))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Calls DelayUnhook every frame, then hooks at most one key pressed this frame, checked in
	/// order W, S, A, D, Q, E, X. Ctrl or Alt skips hooking.
	/// </summary>
	private void UpdateSetHook()
	{
		WindowPlatformAdaptManage.Win32Help.DelayUnhook();
		if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
		{
			return;
		}
		if (SetHook(KeyCode.W))
		{
			return;
		}
		if (SetHook(KeyCode.S))
		{
			return;
		}
		if (SetHook(KeyCode.A))
		{
			return;
		}
		if (SetHook(KeyCode.D))
		{
			return;
		}
		if (SetHook(KeyCode.Q))
		{
			return;
		}
		if (!SetHook(KeyCode.E))
		{
			SetHook(KeyCode.X);
		}
	}

	private bool SetHook(KeyCode kc)
	{
		if (!Input.GetKeyDown(kc))
		{
			return false;
		}
		WindowPlatformAdaptManage.Win32Help.SetHook(kc);
		return true;
	}

	/// <summary>
	/// 1 turns right and 2 turns left. Any value cancels tracing and announces what is ahead.
	/// </summary>
	public void TouchCtrlTurn(int turnType)
	{
		StopAutomove();
		Global.GetInstance.Fairyland.TraceNpcData = null;
		switch (turnType)
		{
		case 1:
			TurnRight();
			break;
		case 2:
			TurnLeft();
			break;
		}
		PlayForwardName();
	}
}
