/*
 * Shows the home-farm management panel: a grid of land plots, the home level and experience bar,
 * and buttons that act on every plot at once, each mirrored by a spoken menu element for gesture
 * navigation. Init wires the buttons and requests the land list. UpdateLandInfo refreshes the
 * header and calls SetLandInfo, which rebuilds the plot grid and the whole Screen_PartI menu from
 * the shared Fairyland state. Plots come from an asynchronously loaded prefab, so plot objects,
 * their menu entries and the built/idle/ripe counters are filled in by load callbacks, not by the
 * loop itself. Opened plots open a detail view, and the first unopened plot carries the unlock
 * flow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class JiaYuanManagerLayer : GameBase {

    /// <summary>
    /// Id of the parent menu element for the plot list. AddTts sets it from CreateMainMenuElement,
    /// and each plot's element and ReturnManagerLayerHandle use it, so it only holds a real id
    /// after AddTts has run.
    /// </summary>
    int fieldListMenuId = 0;

    //展示用
    ushort opendedNum = 0;
    /// <summary>
    /// These counters feed the field-list announcement in AddTts. SetLandInfo zeros them, and plot
    /// load callbacks increment them: opened plots, plots with Status 0 and plots with Status 2.
    /// </summary>
    ushort freeNum = 0;
    ushort ripeNum = 0;
    /// <summary>
    /// Counts only plots whose load callback has already run in the latest SetLandInfo.
    /// </summary>
    public int GetOpendedNum => opendedNum;

    public override void Init()
    {
        // The whole panel object is destroyed, not hidden, so showing the panel again needs a new
        // instance and a new Init.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(gameObject);
        });

        // Pick and water act on every plot directly. Plant and feed need an item choice first, so
        // they open the SelectItem scene.
        transform.Find("Bg/PickAllBtn").GetComponent<Button>().onClick.AddListener(HomeLogicEnc.AllLandPick);
        transform.Find("Bg/WaterAllBtn").GetComponent<Button>().onClick.AddListener(HomeLogicEnc.AllLandWater);
        transform.Find("Bg/PlantAllBtn").GetComponent<Button>().onClick.AddListener(() => {
            // Once SelectItem has loaded, its layer controller is configured. Plant and feed
            // differ only in the second SetInfo argument (1 versus 2).
            GameEnvironment.GetInstance.LoadScene("SelectItem", false, false, (GameObject obj) => {
                GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanSelectItemLayer>("SelectItem").SetInfo(0, 1, 1);
            }, false);
        });
        transform.Find("Bg/FeedAllBtn").GetComponent<Button>().onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("SelectItem", false, false, (GameObject obj) => {
                GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanSelectItemLayer>("SelectItem").SetInfo(0, 2, 1);
            }, false);
        });

        transform.Find("Bg/WeedAllBtn").GetComponent<Button>().onClick.AddListener(() => {
            // Removing every crop goes through a confirmation dialog with Chinese and English
            // text. The string passed to the callback is ignored.
            Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要铲除所有种植作物吗？", (string a) => {
                HomeLogicEnc.AllLandWeed();
            }, false, "Are you sure you want to remove all crops?");
        });
        // This only requests the land list and draws nothing; the grid appears once SetLandInfo
        // runs.
        HomeLogicEnc.ReqLandInfoList();
    }

    public void UpdateLandInfo() {
        // The header is refreshed first, then the grid. The next plot's unlock level and coin cost
        // are passed on so the click handlers can capture them.
        UpdateUserInfo();
        SetLandInfo(Global.GetInstance.Fairyland.TotalLandNum,
            Global.GetInstance.Fairyland.NextNewLandOpenLV,
            Global.GetInstance.Fairyland.NextNewLandOpenHomeCoin);
    }

    public void UpdateUserInfo() {
        //等级信息
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            transform.Find("Bg/HomeLevel/Level").GetComponent<Text>().text = "Lv." + Global.GetInstance.Fairyland.HomeLevel.ToString();
        else
            transform.Find("Bg/HomeLevel/Level").GetComponent<Text>().text = Global.GetInstance.Fairyland.HomeLevel.ToString() + "级";

        var expSlider = transform.Find("Bg/Exp/ExpSlider").GetComponent<Slider>();
        int curExp = Global.GetInstance.Fairyland.HomeExp;
        int nextExp = Global.GetInstance.Fairyland.HomeLevelUpExp;
        // The fill ratio is current over required experience; for example, 30 of 120 gives 0.25
        // and the label "30 / 120".
        expSlider.value = (float)curExp / (float)nextExp;
        expSlider.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", curExp, nextExp);
    }

    /// <summary>
    /// Rebuilds the grid from scratch: old plots are destroyed, counters reset, Screen_PartI menu
    /// elements dropped and re-created by AddTts, then totalLandNum plots requested. Plots below
    /// the owned count are opened, the first remaining one gets the unlock flow and the rest are
    /// plain locked plots. For example, with 6 total and 3 owned, plots "1" to "3" are open, "4" is
    /// unlockable, and "5" and "6" are locked.
    /// </summary>
    public void SetLandInfo(int totalLandNum, int nextNewLandOpenLV, int nextNewLandOpenHomeCoin) {
        GameObject landRoot = transform.Find("Bg/LandRoot").gameObject;
        // Unity's Destroy is deferred to the end of the frame, so childCount and the child indices
        // stay stable during this loop.
        for (int i = 0; i < landRoot.transform.childCount; i++) {
            Destroy(landRoot.transform.GetChild(i).gameObject);
        }
        opendedNum = freeNum = ripeNum = 0;
        // Clearing must precede AddTts, because AddTts assigns the new fieldListMenuId that every
        // plot element created below is attached to.
        DelAllElement(ScreenArea.Screen_PartI);
        AddTts();

        GlobalHome Ins = Global.GetInstance.Fairyland;
        int ownedLandCount = Ins.LandCount();
        // This flag is shared by all load callbacks of this call, so only the first callback that
        // reaches an unopened plot gives it the unlock role.
        bool isFirstNotOpenLand = true;
        for (int i = 0; i < totalLandNum; i++) {
            // A copy of the loop variable, so each callback and click handler keeps its own plot
            // index.
            int index = i;
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Home", "Land2DItem",
                    (UnityEngine.Object obj) => {
                        GameObject landObject = Instantiate(obj) as GameObject;
                        landObject.transform.SetParent(landRoot.transform);
                        // The 1-based name doubles as the plot number read out in the spoken text.
                        landObject.name = (index + 1).ToString();
                        //检测是否已开放
                        if (index < ownedLandCount) {
                            LandInfoItem landInfoItem = Ins.FindLandByIndex(index);
                            landObject.GetComponent<Button>().onClick.AddListener(() => {
                                // The detail view lives on the JiaYuanLayer of the object tagged
                                // 3DRoot. The null check covers that object lacking the component.
                                JiaYuanLayer d2Layer = GameObject.FindWithTag("3DRoot").GetComponent<JiaYuanLayer>();
                                if (d2Layer != null) {
                                    d2Layer.OpenFieldDetail(index);
                                }
                            });
                            landObject.transform.Find("OpenText").gameObject.SetActive(false);
                            // Status 0 (idle) uses a fixed sprite and counts as free. Status 1
                            // (growing) and status 2 (ripe) pick a sprite name per seed from
                            // HomeItemData, and ripe plots are counted. Any other status keeps the
                            // prefab sprite and counts only as opened.
                            if (landInfoItem.Status == 0) {
                                GameEnvironment.GetInstance.LoadAsset<Sprite>("Home/Land", "0",
                                    (UnityEngine.Object sprite) => {
                                        landObject.transform.GetComponent<Image>().sprite = sprite as Sprite;
                                    });
                                freeNum++;
                            } else if (landInfoItem.Status == 1) {
                                int animType = HomeItemData.GetInstance.GetPlantingStatusModel(landInfoItem.SeedID);
                                GameEnvironment.GetInstance.LoadAsset<Sprite>("Home/Land", animType.ToString(),
                                    (UnityEngine.Object sprite) => {
                                        landObject.transform.GetComponent<Image>().sprite = sprite as Sprite;
                                    });
                            } else if (landInfoItem.Status == 2) {
                                int animType = HomeItemData.GetInstance.GetMatureStatusModel(landInfoItem.SeedID);
                                GameEnvironment.GetInstance.LoadAsset<Sprite>("Home/Land", animType.ToString(),
                                    (UnityEngine.Object sprite) => {
                                        landObject.transform.GetComponent<Image>().sprite = sprite as Sprite;
                                    });
                                ripeNum++;
                            }
                            // Spoken entry under the field list. On a sound request it reads the
                            // plot number and the captured status, for example "Field 2, Ripe"; on
                            // activation it replays the plot's own click. An unknown status leaves
                            // the status word empty.
                            CreateMenuElement(fieldListMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                                    string statusText = "";
                                    if (PlatformAdaptManage.GetInstance.UseEnglish) {
                                        switch (landInfoItem.Status) {
                                            case 0: statusText = "Idle"; break;
                                            case 1: statusText = "Growing"; break;
                                            case 2: statusText = "Ripe"; break;
                                        }
                                        cb.SoundString = string.Format("Field {0}, {1}", landObject.name, statusText);
                                    } else {
                                        switch (landInfoItem.Status) {
                                            case 0: statusText = "空闲"; break;
                                            case 1: statusText = "成长中"; break;
                                            case 2: statusText = "已成熟"; break;
                                        }
                                        cb.SoundString = string.Format("田园{0}，{1}", landObject.name, statusText);
                                    }
                                } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                                    landObject.GetComponent<Button>().onClick.Invoke();
                                }
                            },
                            ScreenArea.Screen_PartI, null, landObject.transform);
                            opendedNum++;
                        } else {
                            if (isFirstNotOpenLand) {
                                isFirstNotOpenLand = false;
                                landObject.GetComponent<Button>().onClick.AddListener(() => {
                                    // The level is checked at click time against the live
                                    // HomeLevel, so a level gained after the grid was built
                                    // counts.
                                    if (Global.GetInstance.Fairyland.HomeLevel < nextNewLandOpenLV) {
                                        GameBase.Msg("解锁需要的家园等级不足", "Home level too low to unlock");
                                        return;
                                    }
                                    string str = "";
                                    string enStr = "";
                                    // With no coin cost, both prompt strings stay empty and the
                                    // confirmation dialog still appears.
                                    if (nextNewLandOpenHomeCoin > 0) {
                                        str = string.Format("解锁需要{0}仙币，是否确定解锁？", nextNewLandOpenHomeCoin);
                                        enStr = string.Format("Unlock requires {0} Fairy Coins, confirm?", nextNewLandOpenHomeCoin);
                                    }

                                    GameBase.CreateMakeSure(str, () => {
                                        // Coins are checked only after the player confirms, using
                                        // the balance at that moment. A zero cost skips the check.
                                        if (nextNewLandOpenHomeCoin > 0 && Global.GetInstance.Fairyland.HomeCoin < nextNewLandOpenHomeCoin) {
                                            GameBase.Msg("仙币不足", "Insufficient Fairy Coins");
                                            return;
                                        }
                                        HomeLogicEnc.OpenNewLand(index);
                                    }, null, enStr);
                                });
                                GameEnvironment.GetInstance.LoadAsset<Sprite>("Home/Land", "-1",
                                    (UnityEngine.Object sprite) => {
                                        landObject.GetComponent<Image>().sprite = sprite as Sprite;
                                    });
                                landObject.transform.Find("OpenText").gameObject.SetActive(true);
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                    landObject.transform.Find("OpenText").GetComponent<Text>().text = string.Format("Expand at Lv.{0}", nextNewLandOpenLV);
                                else
                                    landObject.transform.Find("OpenText").GetComponent<Text>().text = string.Format("{0}级可扩建", nextNewLandOpenLV);

                                // Spoken entry for the unlockable plot. It reads the plot number
                                // and required level, for example "Field 4 unbuilt, expand at
                                // Lv.12", and on activation runs the unlock click above.
                                CreateMenuElement(fieldListMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
                                    (ref GesturesCb cb) => {
                                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                                            if(PlatformAdaptManage.GetInstance.UseEnglish)                                                
                                                cb.SoundString = string.Format("Field {0} unbuilt, expand at Lv.{1}", landObject.name, nextNewLandOpenLV);
                                            else
                                                cb.SoundString = string.Format("田园{0}未建设，{1}级可扩建", landObject.name, nextNewLandOpenLV);
                                        } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                                            landObject.GetComponent<Button>().onClick.Invoke();
                                        }
                                    },
                                    ScreenArea.Screen_PartI, null, landObject.transform);
                            } else {
                                // Locked plots past the unlockable one get the locked sprite, no
                                // click handler and no level hint. Their spoken entry only reads
                                // the number and does nothing on activation.
                                GameEnvironment.GetInstance.LoadAsset<Sprite>("Home/Land", "-1",
                                    (UnityEngine.Object sprite) => {
                                        landObject.GetComponent<Image>().sprite = sprite as Sprite;
                                    });
                                landObject.transform.Find("OpenText").gameObject.SetActive(false);

                                CreateMenuElement(fieldListMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
                                    (ref GesturesCb cb) => {
                                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                                            if(PlatformAdaptManage.GetInstance.UseEnglish)
                                                cb.SoundString = string.Format("Field {0} unbuilt", landObject.name);
                                            else
                                                cb.SoundString = string.Format("田园{0}未建设", landObject.name);
                                        }
                                    },
                                    ScreenArea.Screen_PartI, null, landObject.transform);
                            }
                        }
                    });
        }

        //界面一开始显示的时候，自动交互第一块
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }

    public void ReturnManagerLayerHandle(int landId) {
        // Restores focus to the plot at position landId inside the field list element.
        JumpToLayer(fieldListMenuId, landId, ScreenArea.Screen_PartI, true);
    }

    /// <summary>
    /// Rebuilds the top-level menu in a fixed order: field list, five bulk-action buttons, home
    /// level, then experience. Callbacks read their values when speech is requested, so the spoken
    /// text stays current without a rebuild.
    /// </summary>
    public void AddTts() {
        // The returned id becomes the parent of every plot element. The summary reads the counters
        // as they stand at speech time, for example "Field list: Built 3, Idle 1, Ripe 1".
        fieldListMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = string.Format("Field list: Built {0}, Idle {1}, Ripe {2}", opendedNum, freeNum, ripeNum);
                else
                    cb.SoundString = string.Format("田园列表，已建设{0}，空闲{1}，可采摘{2}", opendedNum, freeNum, ripeNum);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/LandRoot"));

        // Fixed sound-text entries bound to the bulk buttons, each speaking the label given here
        // for its button.
        CreateMainMenuElement("一键种植", "Plant All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/PlantAllBtn").GetComponent<Button>());
        CreateMainMenuElement("一键祝福", "Bless All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/WaterAllBtn").GetComponent<Button>());
        CreateMainMenuElement("一键采摘", "Harvest All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/PickAllBtn").GetComponent<Button>());
        CreateMainMenuElement("一键施水", "Water All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/FeedAllBtn").GetComponent<Button>());
        CreateMainMenuElement("一键铲除", "Remove All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/WeedAllBtn").GetComponent<Button>());
        // The home level is read from Fairyland each time, for example "Home Level 5".
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if(PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Home Level " + Global.GetInstance.Fairyland.HomeLevel.ToString();
                else
                    cb.SoundString = "家园等级" + Global.GetInstance.Fairyland.HomeLevel.ToString();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/HomeLevel"));
        // Reads current and required experience, matching the values shown on the slider label by
        // UpdateUserInfo.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = string.Format("Current Exp {0}, Next Level {1}", Global.GetInstance.Fairyland.HomeExp, Global.GetInstance.Fairyland.HomeLevelUpExp);
                else
                    cb.SoundString = string.Format("当前经验{0}升级所需经验{1}", Global.GetInstance.Fairyland.HomeExp, Global.GetInstance.Fairyland.HomeLevelUpExp);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Exp"));
    }
}
