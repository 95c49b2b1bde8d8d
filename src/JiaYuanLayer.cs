/*
 * Runs a home scene. It spawns buildings and kid NPCs from assets loaded by id, and keeps them in
 * dictionaries keyed by uuid so later removal can find them. It also wires click handlers on the
 * housekeeper, the fields and the kid NPCs to dialogs that send requests through HomeLogicEnc and
 * KidEnc. Field visuals come from the land data in Global.GetInstance.Fairyland: Start draws every
 * field once, and Update redraws only the land ids queued in NeedUpdateLandIDList, at most once
 * per second, then clears that list. Two GuZheng slots each play a score string through the Play
 * coroutine, and playTask1/playTask2 track the running coroutines so PlayGuZheng, StopGuZheng and
 * RemoveBuilding can coordinate them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JiaYuanLayer : MonoBehaviour
{
    /// <summary>
    /// Prefabs that SetFieldPlant puts under a field for model ids 1, 11, 12 and 13.
    /// </summary>
    [SerializeField] GameObject plant, fruit, flower, vegetable;
    /// <summary>
    /// The "Field" child found in Start; code here looks up its children by the names Field1 to
    /// Field16.
    /// </summary>
    Transform field;
    /// <summary>
    /// Next NPC id given to a kid by SetKidAciton, post-incremented per kid (1000, 1001, ...). It
    /// starts above the field ids 0..15 and the housekeeper id 90 registered in SetNpcAction.
    /// </summary>
    ushort kidNpcId = 1000;
    Dictionary<string, Transform> buildingDic = new Dictionary<string, Transform>();
    Dictionary<string, Transform> kidDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Kid uuid to the NPC id it was registered with, so RemoveBuilding can hand the same id to
    /// RemoveNpc.
    /// </summary>
    Dictionary<string, ushort> kidNpcIdDic = new Dictionary<string, ushort>();
    /// <summary>
    /// Time of the last field refresh in Update, used to limit refreshes to one per second.
    /// </summary>
    DateTime LastDateTime;
    List<Transform> dogList = new List<Transform>();
    /// <summary>
    /// Building used as the audio position for slot 1; guzhengBuilding2 serves slot 2.
    /// </summary>
    Transform guzhengBuilding;
    Transform guzhengBuilding2;
    /// <summary>
    /// Score strings read by Play for slots 1 and 2; a null or empty score means that slot never
    /// starts.
    /// </summary>
    public string GuZheng;
    public string GuZheng2;
    /// <summary>
    /// Building uuid to the belongid passed to AddBuilding; RemoveBuildingDialog uses it to filter
    /// which buildings the current player may retract.
    /// </summary>
    Dictionary<string, int> buildingBeDic = new Dictionary<string, int>();
    /// <summary>
    /// Non-null while a slot's coroutine has been started. Only StopGuZheng sets these back to
    /// null, so after a score ends PlayGuZheng will not restart that slot until StopGuZheng runs.
    /// </summary>
    Coroutine playTask1;
    Coroutine playTask2;
    /// <summary>
    /// Positions the building at world (x, 0, y). Registration happens inside the asset callback,
    /// so a RemoveBuilding for this uuid that arrives before the load finishes finds nothing.
    /// </summary>
    public void AddBuilding(string uuid, byte id, float x, float y, int belongid)
    {
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Building", id.ToString(), (obj) =>
        {
            var building = Instantiate(obj, transform) as GameObject;
            var build = building.transform;
            build.position = new Vector3(x, 0, y);
            build.name = HomeItemData.GetInstance.GetBuildingName(id);
            buildingDic[uuid] = build;
            buildingBeDic[uuid] = belongid;
            // Dog buildings are collected for PlayDogAudio.
            if (id == (byte)HomeEnumDef.BuildingType.Nokidi)
            {
                dogList.Add(build);
            }
            else if (id == (byte)HomeEnumDef.BuildingType.GuZheng)
            {
                // The slot is chosen by the uuid's first character: ":abc" goes to slot 2, and any
                // other uuid goes to slot 1.
                byte index = 1;
                if (uuid[0] == ':')
                    index = 2;
                build.GetComponent<GuZheng>().index = index;
                if (index == 2)
                    guzhengBuilding2 = build;
                else
                    guzhengBuilding = build;
                // Starts only this slot's score. It does nothing if that score is empty or the
                // slot is already playing.
                PlayGuZheng(index);
            }
            Debug.Log("生成建筑" + id);
            // Both the Chinese and English region names receive the same building name.
            if (build.TryGetComponent(out RegionName regionName))
            {
                regionName.regionName = build.name;
                regionName.regionNameEn = build.name;
            }

            if (build.TryGetComponent(out NpcTrigger npc))
            {
                npc.npcName = build.name;
            }
        });
    }

    /// <summary>
    /// Index 0 means both slots, and 1 or 2 means that slot alone; any other value starts nothing.
    /// </summary>
    public void PlayGuZheng(byte index = 0)
    {
        if (index == 0 || index == 1)
        {
            if (!string.IsNullOrEmpty(GuZheng) && playTask1 == null)
            {
                playTask1 = StartCoroutine(Play(GuZheng, guzhengBuilding));
            }
        }
        if (index == 0 || index == 2)
        {
            if (!string.IsNullOrEmpty(GuZheng2) && playTask2 == null)
            {
                playTask2 = StartCoroutine(Play(GuZheng2, guzhengBuilding2));
            }
        }
    }
    /// <summary>
    /// Uses the same index rule as PlayGuZheng. The handle is cleared even when nothing was
    /// running, so a later PlayGuZheng can start that slot again.
    /// </summary>
    public void StopGuZheng(int index = 0)
    {
        if (index == 0 || index == 1)
        {
            if (playTask1 != null)
                StopCoroutine(playTask1);
            playTask1 = null;
        }
        if (index == 0 || index == 2)
        {
            if (playTask2 != null)
                StopCoroutine(playTask2);
            playTask2 = null;
        }
    }

    /// <summary>
    /// Walks the score one character at a time. A character's position in the key string is its
    /// sound index. Indexes 0..20 (Z through 6) are notes played from the file named by that index,
    /// and the remaining characters act as modifiers or rests. Characters not in the key string are
    /// skipped.
    /// </summary>
    public IEnumerator Play(string score, Transform guzhengBuilding)
    {
        int octave = 1;
        byte wait = 0;
        int i;
        for (i = 0; i < score.Length; ++i)
        {
            int curSound = "ZXCVBASDFGQWERT123456_P0O+I".IndexOf(score[i]);
            // A '+' is never handled by itself; it is read back by the next note to raise that
            // note's pitch.
            if (curSound < 0 || score[i] == '+')
                continue;

            // Only at position 0, the characters '1' to '4' (indexes 15..18) set octave to 1..4
            // instead of sounding; elsewhere they are ordinary notes.
            if (i == 0 && curSound >= 15 && curSound <= 18)
            {
                octave = curSound - 14;
                continue;
            }

            if (curSound < 21)
            {
                // One preceding '+' raises the pitch by one equal-tempered semitone (ratio
                // 2^(1/12) ≈ 1.059463), and two preceding '+' raise it by two semitones (≈
                // 1.122462).
                if (i > 0 && score[i - 1] == '+')
                {
                    if (i > 1 && score[i - 2] == '+')
                        AudioManager.PlayAudio("Sound/GuZheng/" + curSound, false, guzhengBuilding, 0, null, (audio) =>
                    {
                        audio.pitch = 1.122462F;
                    });
                    else
                        AudioManager.PlayAudio("Sound/GuZheng/" + curSound, false, guzhengBuilding, 0, null, (audio) =>
                    {
                        audio.pitch = 1.059463F;
                    });
                }
                else
                    AudioManager.PlayAudio("Sound/GuZheng/" + curSound, false, guzhengBuilding);
            }

            // The base duration shrinks as octave grows. Octave 1 gives 0.5 s and octave 3 gives
            // 0.25 s. '0' and 'O' play no sound and so act as rests, with 'O' lasting four times
            // as long.
            var time = 0.625f - octave * 0.125f;
            if (score[i] == 'O')
                time *= 4;

            // Each following modifier is consumed by advancing i. Each '_' halves the time, so
            // "A__" under octave 1 waits 0.125 s, and 'P' divides it by 16. An 'I' sets the time
            // to zero so the next note sounds together with this one; after four such joins
            // without a real wait, a further 'I' leaves the time as it is.
            for (int j = i + 1; j < score.Length; ++j) //计算之后的时值
            {
                if (score[j] == '_')
                {
                    time /= 2;
                    ++i;
                }
                else if (score[j] == 'P')
                {
                    time /= 16;
                    ++i;
                }
                else if (score[j] == 'I')
                {
                    ++i;
                    if (wait < 4)
                    {
                        ++wait;
                        time = 0;
                    }
                    else
                        break;
                }
                else
                    break;
            }

            // A zero time means no wait, so the next note starts in the same frame. Only a real
            // wait resets the join counter.
            if (time > 0)
            {
                wait = 0;
                yield return new WaitForSeconds(time);
            }
        }
        // A 3-second tail after the last note before the coroutine ends.
        yield return new WaitForSeconds(3);
    }

    /// <summary>
    /// Loads and places the kid the same way AddBuilding does, then registers it as an NPC. The
    /// prefab must carry an NpcTrigger for SetKidAciton.
    /// </summary>
    public void AddKid(string uuid, byte id, float x, float y, string name)
    {
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Building", id.ToString(), (obj) =>
        {
            var building = Instantiate(obj, transform) as GameObject;
            var kid = building.transform;
            kid.position = new Vector3(x, 0, y);
            kid.name = name;
            kidDic[uuid] = kid;
            SetKidAciton(kid.GetComponent<NpcTrigger>(), uuid);
        });
    }

    /// <summary>
    /// Buildings are looked up before kids, and an unknown uuid does nothing. A GuZheng slot is
    /// stopped before its building is destroyed, so no further notes play at a destroyed transform.
    /// </summary>
    public void RemoveBuilding(string uuid)
    {
        Transform build = null;
        if (buildingDic.TryGetValue(uuid, out build))
        {
            if (dogList.Contains(build))
            {
                dogList.Remove(build);
            }
            buildingDic.Remove(uuid);
            buildingBeDic.Remove(uuid);
            if (build == guzhengBuilding)
            {
                StopGuZheng(1);
                guzhengBuilding = null;
            }
            else if (build == guzhengBuilding2)
            {
                StopGuZheng(2);
                guzhengBuilding2 = null;
            }
            Destroy(build.gameObject);
            // If readyToRemoveBuildingDialogTime is less than 2 seconds before Time.time, the
            // selection dialog is built again from the updated dictionaries.
            if (Time.time - readyToRemoveBuildingDialogTime < 2)
                RemoveBuildingDialog();
        }
        else if (kidDic.TryGetValue(uuid, out build))
        {
            // kidNpcIdDic gets its entry in the same load callback that fills kidDic, so this
            // lookup has a key for any uuid found in kidDic.
            Global.GetInstance.Fairyland.RemoveNpc(kidNpcIdDic[uuid]);
            kidNpcIdDic.Remove(uuid);
            kidDic.Remove(uuid);
            Destroy(build.gameObject);
        }
    }
    public float readyToRemoveBuildingDialogTime;
    /// <summary>
    /// Lists only the buildings the current player may retract. When ShareHome is 0, those are the
    /// ones with belongid 0; otherwise they are the ones whose belongid equals RoleId. If none
    /// match, the dialog says nothing is placed.
    /// </summary>
    public void RemoveBuildingDialog()
    {
        GameBase.CreateDialog((obj) =>
        {
            if (buildingDic.Count == 0 || (Global.GetInstance.Fairyland.ShareHome == 0 && !buildingBeDic.ContainsValue(0)) || (Global.GetInstance.Fairyland.ShareHome != 0 && !buildingBeDic.ContainsValue(Global.GetInstance.Fairyland.RoleId)))
            {
                obj.SetContent("管家", "你还没有放置任何元素。", isAutoSpeak: true, null, "Housekeeper", "You haven't placed any elements yet.");
                return;
            }
            obj.SetContent("管家", "请选择你要收起的元素。", isAutoSpeak: true, null, "Housekeeper", "Please select the element you want to retract.");
            foreach (var kv in buildingDic)
            {
                // Copied into locals that the option and confirmation callbacks capture for this
                // entry.
                var uuid = kv.Key;
                var buildName = kv.Value.name;
                if(Global.GetInstance.Fairyland.ShareHome != 0)
                {
                    if (buildingBeDic[uuid] != Global.GetInstance.Fairyland.RoleId)
                    {
                        continue;
                    }
                }
                else
                {
                    if(buildingBeDic[uuid] != 0)
                    {
                        continue;
                    }
                }
               
                // The label is the name plus the truncated x and z, so a building at (12.7, 0,
                // 3.2) shows "name 12-3".
                obj.AddOption($"{kv.Value.name} {(int)kv.Value.position.x}-{(int)kv.Value.position.z}", () =>
                {
                    GameBase.CreateMakeSure($"你确定要收起<color=yellow>{buildName}</color>吗？", () =>
                       {
                           // Only sends the removal request; nothing is removed from the scene in
                           // this method.
                           HomeLogicEnc.RemoveHomeBuilding(uuid);
                       }, null, $"Are you sure you want to retract <color=yellow>{buildName}</color>?");
                });
            }
        });
    }

    /// <summary>
    /// Sets the current map first, because SetFieldNum's delayed callbacks stop once CurMapId is no
    /// longer MYHOME. It then draws the cached lands: land index i maps to Field{i+1}, status 0
    /// gives model 0 (an empty field), 1 gives the planting model and any other status gives the
    /// mature model. Fresh land data is requested only in the player's own home.
    /// </summary>
    void Start()
    {
        Global.GetInstance.Fairyland.CurMapId = (byte)GameMapId.MYHOME;
        LastDateTime = DateTime.Now;
        field = transform.transform.Find("Field");
        GlobalHome home = Global.GetInstance.Fairyland;
        if (home.LandCount() > 0)
        {
            int num = home.LandCount();
            SetFieldNum((ushort)num);
            for (int i =0;i<num;i++)
            {
                int plantID = 0;
                LandInfoItem landInfoItem = home.FindLandByIndex(i);
                if(landInfoItem.Status == 0)
                {
                    plantID = 0;
                }else if(landInfoItem.Status == 1)
                {
                    plantID = HomeItemData.GetInstance.GetPlantingStatusModel(landInfoItem.SeedID);
                }else{
                    plantID = HomeItemData.GetInstance.GetMatureStatusModel(landInfoItem.SeedID);
                }
                SetFieldPlant((ushort)(i + 1), (ushort)plantID);
            }
        }
        if (Global.GetInstance.Fairyland.IsMyHome())
        {
            HomeLogicEnc.ReqLandInfoList();
        }

        MyWorldLayer.GetInstance.ChangeHomeBtn(true);
        SetNpcAction();
    }

    /// <summary>
    /// The housekeeper plays voices on enter, exit and click, and offers management options, only
    /// in the player's own home; visitors only get the option to go home. "Move house" is added
    /// only when a spouse id is set. It is registered as NPC 90, and the 16 field triggers as NPCs
    /// 0..15.
    /// </summary>
    void SetNpcAction()
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        MyWorldLayer.GetInstance.SetMapName(home.FriendHomeName);
        NpcTrigger npc = transform.Find("Manager").gameObject.GetComponent<NpcTrigger>();
        npc.npcName = PlatformAdaptManage.GetInstance.UseEnglish ? "Housekeeper" : "管家";
        if (home.IsMyHome())
        {
            npc.onEnter.AddListener(() =>
            {
                AudioManager.StopAudio((ushort)SystemAudioType.KEEP);
                AudioManager.PlayAudio("Voice/Npc/24000001", true, npc.transform, (ushort)SystemAudioType.KEEP);
            });

            npc.onExit.AddListener(() =>
            {
                AudioManager.StopAudio((ushort)SystemAudioType.KEEP);
                AudioManager.PlayAudio("Voice/Npc/24000004", true, npc.transform, (ushort)SystemAudioType.KEEP);
            });

            npc.onClick.AddListener(() =>
            {
                AudioManager.StopAudio((ushort)SystemAudioType.KEEP);
                // The upper bound of the integer Random.Range is exclusive, so index is 0 or 1 and
                // each voice has an even chance.
                var index = UnityEngine.Random.Range(0, 2);
                if (index == 0)
                    AudioManager.PlayAudio("Voice/Npc/24000002", true, npc.transform, (ushort)SystemAudioType.KEEP);
                else
                    AudioManager.PlayAudio("Voice/Npc/24000003", true, npc.transform, (ushort)SystemAudioType.KEEP);

                GameBase.CreateDialog((obj) =>
                {
                    obj.SetContent("管家", "一个人在这里好无聊啊，好想出去走走。", isAutoSpeak: false, null, "Housekeeper", "It's so boring to be alone here, I really want to go out for a walk.");
                    obj.AddOption("管理田园", () =>
                    {
                       GameEnvironment.GetInstance.LoadScene("ManagerJy");
                    }, "Manage fields");
                    obj.AddOption("购买种植道具", () =>
                    {
                        GameEnvironment.GetInstance.LoadScene("ShopJy");
                    }, "Purchase planting props");
                    obj.AddOption("收起家园元素", RemoveBuildingDialog, "Put away home elements");
                    obj.AddOption("修改家园名称", OnChangeHomeName, "Change home name");
                    obj.AddOption("更改家园风格", OnChangeJiaYuan, "Change home style");
                    if(Global.GetInstance.Fairyland._uSpouseRoleId != 0)
                    {
                        obj.AddOption("搬家", OnChangeHome, "Move house");
                    }
                });
            });
        }
        else
        {
            npc.onClick.AddListener(() =>
            {
                GameBase.CreateDialog((obj) =>
                {
                    obj.SetContent("管家", "欢迎来到我家。", isAutoSpeak: true, null, "Housekeeper", "Welcome to my home.");
                    obj.AddOption("送我回家", () =>
                    {
                        MyWorldLayer.GetInstance.OnHomeBtn(true);
                    }, "Take me home");
                });
            });
        }
        home.AddNpc(90, npc, true, true);

        for (byte i = 0; i < 16; ++i)
        {
            // A copy is needed because every lambda would otherwise capture the single shared loop
            // variable and see its final value, 16.
            byte id = i;
            NpcTrigger npc1 = null;
            npc1 = transform.Find($"Field/Field{i + 1}").GetComponent<NpcTrigger>();
            npc1.npcName = PlatformAdaptManage.GetInstance.UseEnglish ? $"Field {i + 1}" : $"{i + 1}号田园";
            npc1.onClick.AddListener(() =>
            {
                // A field counts as built when its "opened" child is active, which SetFieldNum
                // switches on.
                if (field.Find($"Field{id + 1}/opened").gameObject.activeInHierarchy)
                {
                    OpenFieldDetail(id);
                }
                else
                {
                    GameBase.CreateDialog((obj) =>
                    {
                        obj.SetContent(npc1.npcName, "此田园还未建设。", isAutoSpeak: true, null, null, "This field has not been cultivated yet.");
                    });
                }
            });
            home.AddNpc(id, npc1);
        }

    }

    /// <summary>
    /// fieldId is 1-based. Old models are found by the names Instantiate gives clones, so this
    /// depends on the prefabs being named Plant, Fruit, Flower and Vegetable. Any plantId other
    /// than 1, 11, 12 or 13, such as 0, leaves the field empty.
    /// </summary>
    public void SetFieldPlant(ushort fieldId, ushort plantId)
    {
        if (field.Find($"Field{fieldId}/Plant(Clone)") != null)
        {
            Destroy(field.Find($"Field{fieldId}/Plant(Clone)").gameObject);
        }
        if (field.Find($"Field{fieldId}/Fruit(Clone)") != null)
        {
            Destroy(field.Find($"Field{fieldId}/Fruit(Clone)").gameObject);
        }
        if (field.Find($"Field{fieldId}/Flower(Clone)") != null)
        {
            Destroy(field.Find($"Field{fieldId}/Flower(Clone)").gameObject);
        }
        if (field.Find($"Field{fieldId}/Vegetable(Clone)") != null)
        {
            Destroy(field.Find($"Field{fieldId}/Vegetable(Clone)").gameObject);
        }
        switch (plantId)
        {
            //树苗
            case 1:
                GameObject gameObject = Instantiate(plant, field.Find($"Field{fieldId}"));
                gameObject.transform.localPosition = Vector3.zero;
                break;
            //水果
            case 11:
                GameObject gameObject1 = Instantiate(fruit, field.Find($"Field{fieldId}"));
                gameObject1.transform.localPosition = Vector3.zero;
                break;
            //花卉
            case 12:
                GameObject gameObject2 = Instantiate(flower, field.Find($"Field{fieldId}"));
                gameObject2.transform.localPosition = Vector3.zero;
                break;
            //蔬菜
            case 13:
                GameObject gameObject3 = Instantiate(vegetable, field.Find($"Field{fieldId}"));
                gameObject3.transform.localPosition = Vector3.zero;
                break;


        }
    }

    /// <summary>
    /// landID is 0-based, so land 0 checks Field1. The id is handed to FieldDetailLayer once its
    /// scene has loaded.
    /// </summary>
    public void OpenFieldDetail(int landID)
    {
        if (field.Find($"Field{landID + 1}/opened").gameObject.activeInHierarchy)
        {
            GameEnvironment.GetInstance.LoadScene("FieldDetail", cb: (obj) =>
            {
                var curLayerScript = GameEnvironment.GetInstance.GetSceneLayerController<FieldDetailLayer>("FieldDetail");
                curLayerScript.curLandID = landID;
            });
        }
    }

    /// <summary>
    /// Marks fields 1..num as opened. Each field gets a delayed callback that returns true once it
    /// has swapped the opened and unopened children, or once the player has left the home map. It
    /// returns false while those children cannot be found.
    /// </summary>
    public void SetFieldNum(ushort num)
    {
        for (ushort i = 1; i <= num; i++)
        {
            // A per-iteration copy, so each callback keeps its own field number.
            var id = i;
            GameEnvironment.GetInstance.AddFuncLoop(() =>
            {
                if (Global.GetInstance.Fairyland.CurMapId != (ushort)GameMapId.MYHOME)
                {
                    return true;
                }
                var opened = field.Find($"Field{id}/opened");
                var unopened = field.Find($"Field{id}/unopened");
                if (opened != null && unopened != null)
                {
                    opened.gameObject.SetActive(true);
                    unopened.gameObject.SetActive(false);
                    return true;
                }
                return false;
            }, 10);
        }
    }

    /// <summary>
    /// Wall-clock time limits the work to once per second. Queued land ids are 0-based and drawn
    /// into Field{id+1}. Status 1 shows the planting model, 2 the mature model, and anything else
    /// empties the field. Ids with no land record are skipped but still cleared with the rest of
    /// the list.
    /// </summary>
    void Update()
    {
        DateTime nowDateTime = DateTime.Now;
        if (nowDateTime.Subtract(LastDateTime).TotalSeconds >= 1)
        {
            LastDateTime = nowDateTime;

            GlobalHome home = Global.GetInstance.Fairyland;
            int count = home.NeedUpdateLandIDList.Count;
            for (int i = 0; i < count; ++i)
            {
                var landId = home.NeedUpdateLandIDList[i];
                var land = home.FindLandByID(landId);
                if (land != null)
                {
                    var seedId = land.SeedID;
                    var plantId = 0;
                    var status = land.Status;
                    if (status == 1)
                    {
                        plantId = HomeItemData.GetInstance.GetPlantingStatusModel(seedId);
                    }
                    else if (status == 2)
                    {
                        plantId = HomeItemData.GetInstance.GetMatureStatusModel(seedId);
                    }
                    SetFieldPlant((ushort)(landId + 1), (ushort)plantId);
                }
            }
            home.NeedUpdateLandIDList.Clear();
        }
    }

    /// <summary>
    /// Old click listeners are removed first so a trigger is never wired twice. The owner, a
    /// visitor whose spouse id equals FriendHomeId, or a FriendHomeId of 0 gets the kid-info
    /// option; other visitors only get a greeting.
    /// </summary>
    void SetKidAciton(NpcTrigger npc, string uuid)
    {
        npc.onClick.RemoveAllListeners();
        npc.npcName = npc.name;
        GlobalHome home = Global.GetInstance.Fairyland;
        if (home.IsMyHome())
        {
            npc.onClick.AddListener(() =>
            {
                GameBase.CreateDialog((obj) =>
                {
                    obj.SetContent(npc.npcName, "爹娘老是不和我玩，呜呜。", isAutoSpeak: false, null, null, "My parents always don't play with me, sob.");
                    obj.AddOption("查看子女信息", () =>
                    {
                        KidEnc.OnGetKidInfo(uuid);
                    }, "View children's information");
                });
            });
        }
        else if (Global.GetInstance.Fairyland._uSpouseRoleId == Global.GetInstance.Fairyland.FriendHomeId  || Global.GetInstance.Fairyland.FriendHomeId == 0)
        {
            npc.onClick.AddListener(() =>
            {
                GameBase.CreateDialog((obj) =>
                {
                    obj.SetContent(npc.npcName, "爹娘老是不和我玩，呜呜。", isAutoSpeak: false, null, null, "My parents always don't play with me, sob.");
                    obj.AddOption("查看子女信息", () =>
                    {
                        KidEnc.OnGetKidInfo(uuid);
                    }, "View children's information");
                });
            });
        }
        else
        {
            npc.onClick.AddListener(() =>
            {
                GameBase.CreateDialog((obj) =>
                {
                    obj.SetContent(npc.npcName, "欢迎来到我家。", isAutoSpeak:true, null, null, "Welcome to my home.");
                });
            });
        }

        // The id is stored before the post-increment, so the kid keeps the value it was registered
        // with.
        kidNpcIdDic[uuid] = kidNpcId;
        home.AddNpc(kidNpcId++, npc, true, true);
    }

    /// <summary>
    /// Offers every style except the current HomeType (0 grassland, 1 snowfield, 2 town); a
    /// HomeType outside 0..2 shows all three. Each choice needs a password confirmation, and its
    /// callback ignores the entered password and sends ChnageHomeType with the chosen value.
    /// </summary>
    void OnChangeJiaYuan()
    {
        GameBase.CreateDialog((obj) =>
        {
            obj.SetContent("管家", "请选择你要更换的家园风格", isAutoSpeak: false, null, "Housekeeper", "Please choose the home style you want to change to.");
            if (Global.GetInstance.Fairyland.HomeType != 0)
            {
                obj.AddOption("草原", () =>
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure($"本次更换需要花费5000灵石，确定更换家园风格为<color=yellow>草原</color>吗？", (inputPassword) =>
                    {
                        HomeLogicEnc.ChnageHomeType(0);
                    }, false, "This replacement will cost 5000 spirit stones. Are you sure to change the home style to <color=yellow>grassland</color>?");
                }, "Grassland");
            }
            if (Global.GetInstance.Fairyland.HomeType != 1)
            {
                obj.AddOption("雪地", () =>
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure($"本次更换需要花费5000灵石，确定更换家园风格为<color=yellow>雪地</color>吗？", (inputPassword) =>
                    {
                        HomeLogicEnc.ChnageHomeType(1);
                    }, false, "This replacement will cost 5000 spirit stones. Are you sure to change the home style to <color=yellow>snowfield</color>?");
                }, "Snowfield");
            }
            if (Global.GetInstance.Fairyland.HomeType != 2)
            {
                obj.AddOption("城镇", () =>
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure($"本次更换需要花费5000灵石，确定更换家园风格为<color=yellow>城镇</color>吗？", (inputPassword) =>
                    {
                        HomeLogicEnc.ChnageHomeType(2);
                    }, false, "This replacement will cost 5000 spirit stones. Are you sure to change the home style to <color=yellow>town</color>?");
                }, "Town");
            }
        });
    }

    /// <summary>
    /// The single option is labelled with the spouse's name when ShareHome is 0 and with the
    /// player's own RoleName otherwise. Both send the same ChangeHome request after a password
    /// confirmation.
    /// </summary>
    public void OnChangeHome()
    {
        GameBase.CreateDialog((obj) =>
        {
            obj.SetContent("管家", "请选择搬家的目标", isAutoSpeak: false, null, "Housekeeper", "Please choose the target for moving.");
            if(Global.GetInstance.Fairyland.ShareHome == 0)
            {
                obj.AddOption($"{Global.GetInstance.Fairyland._strSpouseName}", () =>
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure($"本次搬家需要花费2000灵石，确定吗？", (inputPassword) =>
                    {
                        HomeLogicEnc.ChangeHome();
                    },false, "This move will cost 2000 spirit stones. Are you sure you want to continue?");
                });
            }
            else
            {
                obj.AddOption($"{Global.GetInstance.Fairyland.RoleName}", () =>
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure($"本次搬家需要花费2000灵石，确定吗？", (inputPassword) =>
                    {
                        HomeLogicEnc.ChangeHome();
                    }, false, "This move will cost 2000 spirit stones. Are you sure you want to continue?");
                });
            }

        });
    }
    /// <summary>
    /// The input field caps the name at 6 characters, and the text is trimmed before it is shown in
    /// the confirmation and sent with ChangeHomeName.
    /// </summary>
    void OnChangeHomeName()
    {
        GameBase.CreateInputSure((obj) =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Changing the name of the home requires 5000 spirit stones. Please enter a new name, which is limited to 2 to 6 characters:" : "修改家园名称需要花费5000灵石，请输入新的名称，新名称限制2到6个字：";
            obj.Input.contentType = InputField.ContentType.Standard;
            obj.Input.characterLimit = 6;
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Home name" : "家园名称";
            obj.OnSure = () =>
            {
                var newName = obj.Input.text.Trim();
                var str = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "This renaming will cost 5000 spirit stones. Are you sure you want to change the name of your home to <color=yellow>{0}</color>?" : "本次改名需要花费5000灵石，确定修改家园名称为<color=yellow>{0}</color>吗？", newName);
                Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
                {
                    HomeLogicEnc.ChangeHomeName(newName);
                });
            };
        }, false, true);
    }

    /// <summary>
    /// Plays the dog sound at every dog building; it does nothing when none are placed.
    /// </summary>
    public void PlayDogAudio()
    {
        foreach(var dogTransform in dogList)
        {
            AudioManager.PlayAudio("Sound/Game/DogAngry", false, dogTransform);
        }
    }
}
