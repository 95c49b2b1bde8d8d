/*
 * Runs a leaderboard panel with twenty tabs. Each rank type index selects one scroll list, one
 * summary label and one cached list of RankInfo entries, all kept in parallel arrays. Clicking a
 * tab, or activating its spoken-menu entry, shows that tab's panel. Until data for that type has
 * arrived, it also sends a request through RankEnc.GetRankList. The reply goes to InitRankList,
 * which refills the cache, rebuilds the scroll list and appends the player's own standing to the
 * label. The scroll list fills rows through one item callback per type, and AddComponentTts builds
 * a gesture-and-speech menu over the same fields, so it depends on Init having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Layer for the leaderboard screen. Init binds the UI, InitRankList takes server replies, and
/// AddComponentTts builds the spoken menu. Everything after that is row fillers and menu callbacks,
/// each tied to one fixed rank type index from 0 to 19.
/// </summary>
public class RankLayer : GameBase
{
    /// <summary>
    /// One cached entry list per rank type. Init creates these lists once and nothing replaces them
    /// afterwards. InitRankList refills each one in place, because AddComponentTts hands these
    /// exact list objects to CreateDynamicElement.
    /// </summary>
    List<RankInfo>[] rankInfoListArray = new List<RankInfo>[20];
    /// <summary>
    /// Set to true for a type only inside InitRankList. While it is false, every click on that tab
    /// sends another request for the list. Once it is true, no further requests for that type are
    /// sent for the life of this layer.
    /// </summary>
    bool[] gotArray = new bool[20];
    /// <summary>
    /// Tab toggles in the child order of Bg/Title/Viewport/Content. Position i in this list is used
    /// as rank type i when requesting and showing lists, so the prefab's child order defines which
    /// tab maps to which type.
    /// </summary>
    List<Toggle> RankList = new List<Toggle>();
    /// <summary>
    /// Scroll list component for each rank type, taken from child i of Bg/List/Scroll. Each one is
    /// later paired with the item callback and cache slot of the same index.
    /// </summary>
    UIWarpContent[] RankMemberList = new UIWarpContent[20];
    Button CloseBtn;
    /// <summary>
    /// Summary label under each list. InitRankList appends the player's rank, or an unranked text,
    /// to whatever the label already holds. The spoken menu reads these labels back as they stand.
    /// </summary>
    Text[] bgtext = new Text[20];

    /// <summary>
    /// Parent object of the list panel currently shown. OnToggleClick hides only this object before
    /// showing the new one, so it must always point at the visible panel.
    /// </summary>
    GameObject go;

    /// <summary>
    /// Plays the leaderboard sound clip from the shared audio manager when the base class asks for
    /// its finish sound.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Rank");
    }

    public override void Init()
    {
        // Every later lookup in Init uses fixed paths like this one. A missing child makes Find
        // return null, and the chained GetComponent call then throws, so the prefab layout is a
        // precondition of this method.
        CloseBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();

        // Destroys the whole layer object, so the cached lists, the fetched flags and the panel
        // state all go with it. Nothing in this class carries over past the destroy.
        CloseBtn.onClick.AddListener(() => { Destroy(gameObject); });

        // Binds the twenty tabs, panels and labels by child position. Title content child i,
        // Scroll child i and rank type i must all describe the same leaderboard. A container with
        // fewer than twenty children makes GetChild throw partway through the loop.
        for (int i = 0; i < 20; i++)
        {
            // Each slot gets its own empty list before any reply can arrive. Item callbacks and
            // the spoken menu can then index the cache without null checks.
            rankInfoListArray[i] = new List<RankInfo>();
            // The for-loop variable i is a single variable shared across iterations. Without this
            // per-iteration copy, every click lambda would read i after the loop ends, which is
            // 20, and would index past the arrays.
            int index = i;
            RankList.Add(transform.Find("Bg/Title/Viewport/Content").GetChild(index).GetComponent<Toggle>());
            // Tab switching hangs off the EXUI component's click event on the toggle object, not
            // off the Toggle's value change. Only a click on the tab reaches OnToggleClick through
            // this path.
            RankList[index].GetComponent<EXUI>().onClick.AddListener(() => { OnToggleClick(index); });

            // Each Scroll child is expected to hold a Viewport with the scroll list and a
            // Bg/Bgtext label. Both are fetched by the same child index, so a panel's list and its
            // label always share a rank type.
            RankMemberList[i] = transform.Find("Bg/List/Scroll").GetChild(i).Find("Viewport").GetComponent<UIWarpContent>();
            bgtext[i] = transform.Find("Bg/List/Scroll").GetChild(i).Find("Bg/Bgtext").GetComponent<Text>();
        }

        // Panel 0 starts as the shown panel. OnToggleClick only deactivates the object stored
        // here. For just one list to be visible at a time, the other panels need to start inactive
        // in the prefab.
        go = RankMemberList[0].transform.parent.gameObject;

        // Wires each scroll list to the row filler that reads the same slot of rankInfoListArray.
        // Pairing a list with a callback for a different index would render one leaderboard's rows
        // from another's cache, or index past its end.
        RankMemberList[0].onInitializeItem = OnInitExpMemberItem;
        RankMemberList[1].onInitializeItem = OnInitStateMemberItem;
        RankMemberList[2].onInitializeItem = OnInitPowerMemberItem;
        RankMemberList[3].onInitializeItem = OnInitPetMemberItem;
        RankMemberList[4].onInitializeItem = OnInitPartnerMemberItem;
        RankMemberList[5].onInitializeItem = OnInitHorseMemberItem;
        RankMemberList[6].onInitializeItem = OnInitAnswerMemberItem;
        RankMemberList[7].onInitializeItem = OnInitXiuLianMemberItem;
        RankMemberList[8].onInitializeItem = OnInitRefineMemberItem;
        RankMemberList[9].onInitializeItem = OnInitInlayMemberItem;
        RankMemberList[10].onInitializeItem = OnInitZhanlingMemberItem;
        RankMemberList[11].onInitializeItem = OnInitMinghunMemberItem;
        RankMemberList[12].onInitializeItem = OnInitLingmaiMemberItem;
        RankMemberList[13].onInitializeItem = OnInitTributeMemberItem;
        RankMemberList[14].onInitializeItem = OnInitChallengeMemberItem;
        RankMemberList[15].onInitializeItem = OnInitHomeMemberItem;
        RankMemberList[16].onInitializeItem = OnInitLoveMemberItem;
        RankMemberList[17].onInitializeItem = OnInitJieyiMemberItem;
        RankMemberList[18].onInitializeItem = OnInitPetAdMemberItem;
        RankMemberList[19].onInitializeItem = OnInitFactionMemberItem;
    }

    /// <summary>
    /// Handles a tab being chosen, whether by click or by the spoken menu. It requests the list if
    /// none has been received yet, then swaps the visible panel.
    /// </summary>
    void OnToggleClick(int index)
    {
        // Skips the request once a reply has been stored. Clicking a tab repeatedly before its
        // reply arrives sends one request per click.
        if (!gotArray[index])
        {
            // index is always between 0 and 19 here, so the byte cast keeps the value unchanged.
            RankEnc.GetRankList((byte)index);
        }

        // Choosing the panel already shown does nothing. For example, if panel 0 is shown and tab
        // 5 is chosen, panel 0 is deactivated, go moves to panel 5, and panel 5 is activated.
        if (go != RankMemberList[index].transform.parent.gameObject)
        {
            go.SetActive(false);
            go = RankMemberList[index].transform.parent.gameObject;
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Receives one leaderboard's entries for rankType. rankType must be below 20 or the array
    /// accesses throw, and ranklist must be non-null or AddRange throws. The method stores the
    /// entries, rebuilds the scroll list, then finds the player's own standing with a rule chosen
    /// by type and appends it to that type's label.
    /// </summary>
    public void InitRankList(byte rankType, List<RankInfo> ranklist)
    {
        // Marks the type as fetched before anything else, so later tab clicks no longer request
        // it, even if a step below throws.
        gotArray[rankType] = true;
        // Clear plus AddRange keeps the same List instance. The spoken menu's dynamic element
        // holds a reference to this object, so replacing it with a new list would leave the menu
        // reading stale entries.
        rankInfoListArray[rankType].Clear();
        rankInfoListArray[rankType].AddRange(ranklist);

        // The cache is already refilled at this point. If Init on the scroll list calls
        // onInitializeItem right away, the row callbacks index rankInfoListArray[rankType] with
        // data indexes below ranklist.Count and find entries there.
        RankMemberList[rankType].ClearAll();
        RankMemberList[rankType].Init(ranklist.Count);

        // 0 serves as the not-found marker for every branch below except types 3 and 4. The
        // unranked text is appended only while rank is still 0, so this relies on real ranks in
        // the list being nonzero.
        int rank = 0;
        // Chooses the English or Chinese separator and unranked text. The appended rank numbers
        // are the same in both languages.
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        // Types 3 and 4 can list several entries with the player's role id, so every match is
        // collected instead of stopping at the first. For example, matches ranked 2 and 7 produce
        // "2, 7" in English and "2、7" otherwise.
        if (rankType == 3 || rankType == 4)
        {
            string str = null;
            foreach (RankInfo rankinfo in ranklist)
            {
                if (rankinfo.roleid == Global.GetInstance.Fairyland.RoleId)
                {
                    // str stays null until the first match. The separator is therefore added only
                    // between ranks, never before the first one.
                    if (str != null)
                    {
                        str += isEnglish == true ? ", " : "、";
                    }
                    str += rankinfo.rank.ToString();
                }
            }
            // No entry carried the player's role id, so the unranked text is used instead of a
            // number.
            if (str == null)
            {
                str = isEnglish == true ? "Unranked" : "未入榜";
            }
            // The return keeps the single-match search at the end of the method from running and
            // appending a second result for these types.
            bgtext[rankType].text += str;
            return;
        }

        // Type 16 entries name two players in name1 and name2. The player counts as listed if
        // their role name equals either one, and only the first such entry's rank is appended.
        if (rankType == 16)
        {
            foreach (RankInfo rankinfo in ranklist)
            {
                if (rankinfo.name1 == Global.GetInstance.Fairyland.RoleName || rankinfo.name2 == Global.GetInstance.Fairyland.RoleName)
                {
                    rank = rankinfo.rank;
                    bgtext[rankType].text += rank.ToString();
                    break;
                }
            }
            if (rank == 0)
            {
                bgtext[rankType].text += isEnglish == true ? "Unranked" : "未入榜";
            }
            return;
        }
        // Type 17 entries are matched by name1 against the player's stored bond title, not by role
        // id. An empty or missing title skips the search, and the unranked text is appended.
        if (rankType == 17)
        {
            if (!string.IsNullOrEmpty(Global.GetInstance.Fairyland._strJieyiTitle))
            {
                string title = Global.GetInstance.Fairyland._strJieyiTitle;
                // Titles longer than three characters lose their first three before comparison.
                // For example, "ABCDEF" is compared as "DEF". A title of three characters or fewer
                // is compared whole.
                if (title.Length > 3)
                {
                    title = title.Remove(0, 3);
                }
                foreach (RankInfo rankinfo in ranklist)
                {
                    if (rankinfo.name1 == title)
                    {
                        rank = rankinfo.rank;
                        bgtext[rankType].text += rank.ToString();
                        break;
                    }
                }
            }

            if (rank == 0)
            {
                bgtext[rankType].text += isEnglish == true ? "Unranked" : "未入榜";
            }
            return;
        }

        // Type 19 entries are matched by name1 against the player's faction name. A player with no
        // faction name skips the loop and gets the unranked text.
        if (rankType == 19)
        {
            if (!string.IsNullOrEmpty(Global.GetInstance.Fairyland.factionName))
            {
                string faction = Global.GetInstance.Fairyland.factionName;
                foreach (RankInfo rankinfo in ranklist)
                {
                    if (rankinfo.name1 == faction)
                    {
                        rank = rankinfo.rank;
                        bgtext[rankType].text += rank.ToString();
                        break;
                    }
                }
            }

            if (rank == 0)
            {
                bgtext[rankType].text += isEnglish == true ? "Unranked" : "未入榜";
            }
            return;
        }

        // Type 18 is matched by name1 against the player's role name, not by role id. The first
        // equal entry supplies the rank.
        if (rankType == 18)
        {
            foreach (RankInfo rankinfo in ranklist)
            {
                if (rankinfo.name1 == Global.GetInstance.Fairyland.RoleName)
                {
                    rank = rankinfo.rank;
                    bgtext[rankType].text += rank.ToString();
                    break;
                }
            }
            if (rank == 0)
            {
                bgtext[rankType].text += isEnglish == true ? "Unranked" : "未入榜";
            }
            return;
        }

        // Every other type is matched by role id, and the first match wins. This covers 0 to 2 and
        // 5 to 15.
        foreach (RankInfo rankinfo in ranklist)
        {
            if (rankinfo.roleid == Global.GetInstance.Fairyland.RoleId)
            {
                rank = rankinfo.rank;
                bgtext[rankType].text += rank.ToString();
                break;
            }
        }
        if (rank == 0)
        {
            bgtext[rankType].text += isEnglish == true ? "Unranked" : "未入榜";
        }
    }



    /// <summary>
    /// Row filler for type 0. Each row shows rank, name and the two numeric fields. Clicking a row
    /// asks ChatEnc for the details of that entry's role.
    /// </summary>
    void OnInitExpMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[0][dataIndex];
        // The scroll list can hand the same row object to this callback again. Removing the old
        // listeners first leaves each row with exactly one click handler, bound to the entry it
        // currently shows.
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        // The lambda captures this call's local member. A click therefore always refers to the
        // entry the row was last filled with, not to the entry at the time of the click.
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 1. It has the same layout as type 0, except that Type1 shows a name
    /// looked up from data1.
    /// </summary>
    void OnInitStateMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[1][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        // data1 is narrowed to short before the MeritsUpData lookup. Values outside the short
        // range would wrap before the lookup.
        go.transform.Find("Type1").GetComponent<Text>().text = MeritsUpData.GetInstance.GetName((short)member.data1);
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 2. Both numeric fields are shown as plain numbers, and a click requests
    /// the entry's role details.
    /// </summary>
    void OnInitPowerMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[2][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 3. Type1 shows a name resolved from data1 through PetData, and Type2
    /// shows data2 as a number.
    /// </summary>
    void OnInitPetMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[3][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = PetData.GetInstance.GetName(member.data1);
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 4. Type1 shows a name resolved from data1 through PartnerData, and Type2
    /// shows data2.
    /// </summary>
    void OnInitPartnerMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[4][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = PartnerData.GetInstance.GetName(member.data1);
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 5. Type1 shows a name resolved from data1 through HorseData, and Type2
    /// shows data2.
    /// </summary>
    void OnInitHorseMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[5][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = HorseData.GetInstance.GetName(member.data1);
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 6. It shows data1 and data2 as plain numbers and wires the usual
    /// role-detail click.
    /// </summary>
    void OnInitAnswerMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[6][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 7. It uses the same two-number layout as type 6.
    /// </summary>
    void OnInitXiuLianMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[7][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 8. Only Type1 is written, so any Type2 child on the row keeps whatever
    /// it already shows.
    /// </summary>
    void OnInitRefineMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[8][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 9. Like type 8, it writes a single value field.
    /// </summary>
    void OnInitInlayMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[9][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 10. It writes both numeric fields and wires the role-detail click.
    /// </summary>
    void OnInitZhanlingMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[10][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 11. It writes a single value field from data1.
    /// </summary>
    void OnInitMinghunMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[11][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 12. It writes a single value field from data1.
    /// </summary>
    void OnInitLingmaiMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[12][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 13. The second name goes into Type1 and data1 into Type2, so this type
    /// uses name2 instead of data2.
    /// </summary>
    void OnInitTributeMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[13][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.name2;
        go.transform.Find("Type2").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 14. data1 is shown as a floor and star pair instead of a plain number.
    /// </summary>
    void OnInitChallengeMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[14][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        // Splits data1 into groups of seven. Floor is (data1-1)/7+1 and star is (data1-1)%7+1. For
        // example, 10 gives floor 2, star 3, and 7 gives floor 1, star 7. C# division truncates
        // toward zero, so 0 gives floor 1, star 0. The suffixes are fixed Chinese text whatever
        // the language flag says.
        go.transform.Find("Type1").GetComponent<Text>().text = (((member.data1 - 1) / 7) + 1).ToString() + "层" + (((member.data1 - 1) % 7) + 1).ToString() + "星";

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 15. It writes a single value field from data1.
    /// </summary>
    void OnInitHomeMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[15][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Row filler for type 16. It shows two names and data1. It neither clears nor adds click
    /// listeners, so any handler already on a reused row object stays attached.
    /// </summary>
    void OnInitLoveMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[16][dataIndex];

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.name2;
        go.transform.Find("Type2").GetComponent<Text>().text = member.data1.ToString();
    }

    /// <summary>
    /// Row filler for type 17. It shows name1, data1 and data2. Like type 16, it leaves the row's
    /// button listeners untouched.
    /// </summary>
    void OnInitJieyiMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[17][dataIndex];

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();
    }

    /// <summary>
    /// Row filler for type 18. It shows two numbers and, like types 16 and 17, attaches no click
    /// handler.
    /// </summary>
    void OnInitPetAdMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[18][dataIndex];

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();
    }

    /// <summary>
    /// Row filler for type 19. A click sends this entry's roleid to ChatEnc, the same request the
    /// player-based types use.
    /// </summary>
    void OnInitFactionMemberItem(GameObject go, int dataIndex)
    {
        RankInfo member = rankInfoListArray[19][dataIndex];
        go.GetComponent<Button>().onClick.RemoveAllListeners();

        go.transform.Find("Rank").GetComponent<Text>().text = member.rank.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = member.name1;
        go.transform.Find("Type1").GetComponent<Text>().text = member.data1.ToString();
        go.transform.Find("Type2").GetComponent<Text>().text = member.data2.ToString();

        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            ChatEnc.RankRoleInfo(member.roleid);
        });
    }

    /// <summary>
    /// Builds the gesture-and-speech menu for the twenty leaderboards. Each one gets a top-level
    /// entry tied to its toggle, and under it a spoken heading, a dynamic element over the cached
    /// list and scroll list, and an entry that reads the summary label. It reads RankList-side
    /// objects, rankInfoListArray, RankMemberList and bgtext, all of which Init fills.
    /// </summary>
    public override void AddComponentTts()
    {
        // Each call returns an id that the child elements below use as their parent. The toggle is
        // located by child name here, while Init locates toggles by position, so the named child
        // and the positional child for each type have to be the same object.
        int TitleExpRank = CreateMainMenuElement("经验排行榜", "Experience Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnExpRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/ExpRank").GetComponent<Toggle>());
        int TitleStateRank = CreateMainMenuElement("境界排行榜", "Realm Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnStateRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/StateRank").GetComponent<Toggle>());
        int TitlePowerRank = CreateMainMenuElement("战力排行榜", "Power Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnPowerRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/PowerRank").GetComponent<Toggle>());
        int TitlePetPowerRank = CreateMainMenuElement("宠物战力排行榜", "Pet Power Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnPetRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/PetRank").GetComponent<Toggle>());
        int TitlePartnerPowerRank = CreateMainMenuElement("伙伴战力排行榜", "Partner Power Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnPartnerRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/PartnerRank").GetComponent<Toggle>());
        int TitleHorseRank = CreateMainMenuElement("坐骑排行榜", "Mount Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnHorseRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/HorseRank").GetComponent<Toggle>());
        int TitleAnswerRank = CreateMainMenuElement("答题排行榜", "Quiz Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnAnswerRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/AnswerRank").GetComponent<Toggle>());
        int TitleXiulianRank = CreateMainMenuElement("修炼排行榜", "Cultivation Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnXiulianRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/XiulianRank").GetComponent<Toggle>());
        int TitleJinglianRank = CreateMainMenuElement("精炼排行榜", "Refinement Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnJinglianRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/JinglianRank").GetComponent<Toggle>());
        int TitleXiangqianRank = CreateMainMenuElement("镶嵌排行榜", "Inlay Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnXiangqianRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/XiangqianRank").GetComponent<Toggle>());
        int TitleZhanlingRank = CreateMainMenuElement("战灵排行榜", "War spirit Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnZhanlingRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/ZhanlingRank").GetComponent<Toggle>());
        int TitleMinghunRank = CreateMainMenuElement("命魂排行榜", "Life soul Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnMinghunRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/MinghunRank").GetComponent<Toggle>());
        int TitleLingmaiRank = CreateMainMenuElement("灵脉排行榜", "Spirit meridian Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnLingmaiRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/LingmaiRank").GetComponent<Toggle>());
        int TitleBanggongRank = CreateMainMenuElement("帮贡排行榜", "Gang contribution Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnBanggongRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/BanggongRank").GetComponent<Toggle>());

        int TitleChallengeRank = CreateMainMenuElement("热血试练排行榜", "Trial Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnChallengeRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/ChallengeRank").GetComponent<Toggle>());
        int TitleHomeRank = CreateMainMenuElement("家园排行榜", "Home Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnHomeRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/HomeRank").GetComponent<Toggle>());
        int TitleLoveRank = CreateMainMenuElement("恩爱排行榜", "Love Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnLoveRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/LoveRank").GetComponent<Toggle>());
        int TitleJieyiRank = CreateMainMenuElement("情义排行榜", "Bond Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnJieyiRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/JieyiRank").GetComponent<Toggle>());
        int TitlePetAdRank = CreateMainMenuElement("宠物探险排行榜", "Pet Adventure Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnPetAdRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/PetAdventureRank").GetComponent<Toggle>());
        int TitleFactionRank = CreateMainMenuElement("帮派排行榜", "Gang Leaderboard", GesturesActionType.AT_CALLBACKTEXT, OnFactionRankTitle, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title/Viewport/Content/FactionRank").GetComponent<Toggle>());

        // Spoken heading for the first leaderboard, passed GEC_LR_SKIP and no callback. The same
        // heading pattern repeats for every type below.
        CreateMenuElement(TitleExpRank, "经验排行", "Experience Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        // The dynamic element gets the cache list for type 0 and its scroll list. param.Index
        // indexes that list directly, so it has to stay below the list's current Count.
        CreateDynamicElement(TitleExpRank, "经验排行", "Experience Leaderboard", delegate (DGCallbackParams param)
        {
            // The entry is read before the action type is checked, so both the speech branch and
            // the click branch index the list.
            RankInfo member = rankInfoListArray[0][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Builds matching Chinese and English sentences from the same four fields.
                // PlayTextSound receives both strings.
                string cnstr = string.Format("排名:{0},角色名:{1},等级:{2},经验:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Level:{2},Exp:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // The function action does what clicking a row does: it requests the selected
                // entry's role details.
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[0], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[0]);

        // Label entry with empty captions. Its callback speaks the label's current text, which
        // includes the rank appended once data has arrived.
        CreateMenuElement(TitleExpRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnExpRankBgText, ScreenArea.Screen_PartI, null, bgtext[0]);
        CreateMenuElement(TitleStateRank, "境界排行", "Realm Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleStateRank, "境界排行", "Realm Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 1 speech resolves data1 through the same short-cast MeritsUpData lookup that
            // the row filler uses, so screen and speech show the same name.
            RankInfo member = rankInfoListArray[1][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},境界:{2},功德:{3}", member.rank, member.name1, MeritsUpData.GetInstance.GetName((short)member.data1), member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Realm:{2},Merit:{3}", member.rank, member.name1, MeritsUpData.GetInstance.GetName((short)member.data1), member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[1], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[1]);

        CreateMenuElement(TitleStateRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnStateRankBgText, ScreenArea.Screen_PartI, null, bgtext[1]);
        CreateMenuElement(TitlePowerRank, "战力排行", "Power Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitlePowerRank, "战力排行", "Power Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 2 speech reads level and power from data1 and data2, matching the two numbers
            // shown in the row.
            RankInfo member = rankInfoListArray[2][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},等级:{2},战斗力:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Level:{2},Power:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[2], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[2]);

        CreateMenuElement(TitlePowerRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnPowerRankBgText, ScreenArea.Screen_PartI, null, bgtext[2]);
        CreateMenuElement(TitlePetPowerRank, "宠物战力排行", "Pet Power Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitlePetPowerRank, "宠物战力排行", "Pet Power Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 3 speech resolves data1 through PetData, as the row filler does, before reading
            // data2.
            RankInfo member = rankInfoListArray[3][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},宠物类型:{2},战力:{3}", member.rank, member.name1, PetData.GetInstance.GetName(member.data1), member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Pet Type:{2},Power:{3}", member.rank, member.name1, PetData.GetInstance.GetName(member.data1), member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[3], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[3]);

        CreateMenuElement(TitlePetPowerRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnPetRankBgText, ScreenArea.Screen_PartI, null, bgtext[3]);
        CreateMenuElement(TitlePartnerPowerRank, "伙伴战力排行", "Partner Power Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitlePartnerPowerRank, "伙伴战力排行", "Partner Power Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 4 speech resolves data1 through PartnerData, as the row filler does.
            RankInfo member = rankInfoListArray[4][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},伙伴类型:{2},战力:{3}", member.rank, member.name1, PartnerData.GetInstance.GetName(member.data1), member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Partner Type:{2},Power:{3}", member.rank, member.name1, PartnerData.GetInstance.GetName(member.data1), member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[4], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[4]);

        CreateMenuElement(TitlePartnerPowerRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnPartnerRankBgText, ScreenArea.Screen_PartI, null, bgtext[4]);
        CreateMenuElement(TitleHorseRank, "坐骑排行", "Mount Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleHorseRank, "坐骑排行", "Mount Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 5 speech resolves data1 through HorseData and speaks data2 as the level.
            RankInfo member = rankInfoListArray[5][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},坐骑名称:{2},坐骑等级:{3}", member.rank, member.name1, HorseData.GetInstance.GetName(member.data1), member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Mount Name:{2},Level:{3}", member.rank, member.name1, HorseData.GetInstance.GetName(member.data1), member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[5], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[5]);

        CreateMenuElement(TitleHorseRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnHorseRankBgText, ScreenArea.Screen_PartI, null, bgtext[5]);
        CreateMenuElement(TitleAnswerRank, "答题排行", "Quiz Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleAnswerRank, "答题排行", "Quiz Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 6 speech reads data1 and data2 with the labels used in the format strings
            // below.
            RankInfo member = rankInfoListArray[6][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},本周答对题目数量:{2},本周答题分数:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Correct Count:{2},Score:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[6], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[6]);

        CreateMenuElement(TitleAnswerRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnAnswerRankBgText, ScreenArea.Screen_PartI, null, bgtext[6]);
        CreateMenuElement(TitleXiulianRank, "修炼排行", "Cultivation Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleXiulianRank, "修炼排行", "Cultivation Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 7 speech reads both numeric fields, matching the two-number row.
            RankInfo member = rankInfoListArray[7][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},修炼总等级:{2},修炼总经验:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2},Total Exp:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[7], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[7]);

        CreateMenuElement(TitleXiulianRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnXiulianRankBgText, ScreenArea.Screen_PartI, null, bgtext[7]);
        CreateMenuElement(TitleJinglianRank, "精炼排行", "Refinement Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleJinglianRank, "精炼排行", "Refinement Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 8 speech uses data1 only, matching the single value field written by its row
            // filler.
            RankInfo member = rankInfoListArray[8][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},精炼总等级:{2}", member.rank, member.name1, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2}", member.rank, member.name1, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[8], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[8]);

        CreateMenuElement(TitleJinglianRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnJinglianRankBgText, ScreenArea.Screen_PartI, null, bgtext[8]);
        CreateMenuElement(TitleXiangqianRank, "镶嵌排行", "Inlay Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleXiangqianRank, "镶嵌排行", "Inlay Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 9 speech also uses data1 only.
            RankInfo member = rankInfoListArray[9][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},镶嵌总等级:{2}", member.rank, member.name1, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2}", member.rank, member.name1, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[9], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[9]);

        CreateMenuElement(TitleXiangqianRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnXiangqianRankBgText, ScreenArea.Screen_PartI, null, bgtext[9]);
        CreateMenuElement(TitleZhanlingRank, "战灵排行", "War spirit Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleZhanlingRank, "战灵排行", "War spirit Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 10 speech reads both data1 and data2.
            RankInfo member = rankInfoListArray[10][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},战灵总等级:{2},战灵总品级{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2},Total Grade:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[10], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[10]);

        CreateMenuElement(TitleZhanlingRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnZhanlingRankBgText, ScreenArea.Screen_PartI, null, bgtext[10]);
        CreateMenuElement(TitleMinghunRank, "命魂排行", "Life soul Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleMinghunRank, "命魂排行", "Life soul Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 11 speech reads data1 only.
            RankInfo member = rankInfoListArray[11][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},命魂总等级:{2}", member.rank, member.name1, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2}", member.rank, member.name1, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[11], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[11]);

        CreateMenuElement(TitleMinghunRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnMinghunRankBgText, ScreenArea.Screen_PartI, null, bgtext[11]);
        CreateMenuElement(TitleLingmaiRank, "灵脉排行", "Spirit meridian Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleLingmaiRank, "灵脉排行", "Spirit meridian Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 12 speech reads data1 only.
            RankInfo member = rankInfoListArray[12][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},灵脉总等级:{2}", member.rank, member.name1, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Total Level:{2}", member.rank, member.name1, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[12], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[12]);

        CreateMenuElement(TitleLingmaiRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnLingmaiRankBgText, ScreenArea.Screen_PartI, null, bgtext[12]);
        CreateMenuElement(TitleBanggongRank, "帮贡排行", "Contribution Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleBanggongRank, "帮贡排行", "Contribution Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 13 speech reads name2 and data1, matching the row, which also places name2
            // before data1.
            RankInfo member = rankInfoListArray[13][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},所在帮派:{2},累计获得帮贡:{3}", member.rank, member.name1, member.name2, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Gang:{2},Total Contribution:{3}", member.rank, member.name1, member.name2, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[13], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[13]);

        CreateMenuElement(TitleBanggongRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnBanggongRankBgText, ScreenArea.Screen_PartI, null, bgtext[13]);
        CreateMenuElement(TitleChallengeRank, "热血试练排行", "Trial Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleChallengeRank, "热血试练排行", "Trial Leaderboard", delegate (DGCallbackParams param)
        {
            RankInfo member = rankInfoListArray[14][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Uses the same floor and star split as the type 14 row filler. For example, data1
                // = 15 is spoken as floor 3, star 1 in both languages.
                string cnstr = string.Format("排名:{0},角色名:{1},试练通关数:{2}层{3}星", member.rank, member.name1, (((member.data1 - 1) / 7) + 1), (((member.data1 - 1) % 7) + 1));
                string enstr = string.Format("Rank:{0},Name:{1},Trial Passed:{2} Floor {3} Star", member.rank, member.name1, (((member.data1 - 1) / 7) + 1), (((member.data1 - 1) % 7) + 1));
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[14], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[14]);

        CreateMenuElement(TitleChallengeRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnChallengeRankBgText, ScreenArea.Screen_PartI, null, bgtext[14]);
        CreateMenuElement(TitleHomeRank, "家园排行", "Home Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleHomeRank, "家园排行", "Home Leaderboard", delegate (DGCallbackParams param)
        {
            RankInfo member = rankInfoListArray[15][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},角色名:{1},家园等级:{2}", member.rank, member.name1, member.data1);
                string enstr = string.Format("Rank:{0},Name:{1},Home Level:{2}", member.rank, member.name1, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[15], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[15]);

        CreateMenuElement(TitleHomeRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnHomeRankBgText, ScreenArea.Screen_PartI, null, bgtext[15]);
        CreateMenuElement(TitleLoveRank, "恩爱排行", "Love Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleLoveRank, "恩爱排行", "Love Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 16 handles speech only, and the entry is read inside that branch. Its function
            // action does nothing, in line with its rows having no click handler.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                RankInfo member = rankInfoListArray[16][param.Index];
                string cnstr = string.Format("排名:{0},丈夫名称:{1},妻子名称:{2},亲密度:{3}", member.rank, member.name1, member.name2, member.data1);
                string enstr = string.Format("Rank:{0},Husband:{1},Wife:{2},Intimacy:{3}", member.rank, member.name1, member.name2, member.data1);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
        }, rankInfoListArray[16], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[16]);

        CreateMenuElement(TitleLoveRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnLoveRankBgText, ScreenArea.Screen_PartI, null, bgtext[16]);
        CreateMenuElement(TitleJieyiRank, "情义排行", "Bond Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleJieyiRank, "情义排行", "Bond Leaderboard", delegate (DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Type 17 also handles speech only, reading name1, data1 and data2.
                RankInfo member = rankInfoListArray[17][param.Index];
                string cnstr = string.Format("排名:{0},结义名称:{1},结义人数:{2},情义值:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Title:{1},Members:{2},Bond Value:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
        }, rankInfoListArray[17], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[17]);

        CreateMenuElement(TitleJieyiRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnJieyiRankBgText, ScreenArea.Screen_PartI, null, bgtext[17]);
        CreateMenuElement(TitlePetAdRank, "宠物探险排行", "Pet Adventure Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitlePetAdRank, "宠物探险排行", "Pet Adventure Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 18 reads the entry before checking the action type but has no function branch.
            // Any action other than speech still indexes the list and then does nothing.
            RankInfo member = rankInfoListArray[18][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},玩家名称:{1},boss通关数:{2},总通过关卡数:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Bosses:{2},Levels:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
        }, rankInfoListArray[18], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[18]);

        CreateMenuElement(TitlePetAdRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnPetAdRankBgText, ScreenArea.Screen_PartI, null, bgtext[18]);
        CreateMenuElement(TitleFactionRank, "帮派排行", "Faction Leaderboard", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateDynamicElement(TitleFactionRank, "帮派排行", "Faction Leaderboard", delegate (DGCallbackParams param)
        {
            // Type 19 speech reads the faction fields. Its function action requests the entry's
            // roleid like the other clickable types.
            RankInfo member = rankInfoListArray[19][param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cnstr = string.Format("排名:{0},帮派名称:{1},帮派等级:{2},帮派资金:{3}", member.rank, member.name1, member.data1, member.data2);
                string enstr = string.Format("Rank:{0},Name:{1},Level:{2},Fund:{3}", member.rank, member.name1, member.data1, member.data2);
                PlatformAdaptManage.GetInstance.PlayTextSound(cnstr, enstr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                ChatEnc.RankRoleInfo(member.roleid);
            }
        }, rankInfoListArray[19], ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, RankMemberList[19]);

        CreateMenuElement(TitleFactionRank, "", "", GesturesActionType.AT_CALLBACKTEXT, OnFactionRankBgText, ScreenArea.Screen_PartI, null, bgtext[19]);

        // Called after all elements exist. The arguments 0, 0 and Screen_PartI are passed through
        // to the base class unchanged.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Menu callback for the type 0 tab. Only the function action switches tabs, and it does so
    /// through the same path as a click before marking the toggle on.
    /// </summary>
    void OnExpRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnToggleClick(0);
            RankList[0].isOn = true;
        }
    }

    /// <summary>
    /// Type 1 tab callback. It follows the same order as type 0: switch the panel first, then set
    /// the toggle.
    /// </summary>
    void OnStateRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnToggleClick(1);
            RankList[1].isOn = true;
        }
    }

    /// <summary>
    /// Type 2 tab callback. It also switches the panel before setting the toggle.
    /// </summary>
    void OnPowerRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnToggleClick(2);
            RankList[2].isOn = true;
        }
    }

    /// <summary>
    /// From type 3 onward the toggle is set before OnToggleClick runs. OnToggleClick reads only
    /// gotArray and the panel objects, not the toggle state.
    /// </summary>
    void OnPetRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[3].isOn = true;
            OnToggleClick(3);
        }
    }

    /// <summary>
    /// Type 4 tab callback. It sets the toggle, then switches the panel and requests data if
    /// needed.
    /// </summary>
    void OnPartnerRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[4].isOn = true;
            OnToggleClick(4);
        }
    }

    /// <summary>
    /// Type 5 tab callback. It uses the same toggle-then-switch order.
    /// </summary>
    void OnHorseRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[5].isOn = true;
            OnToggleClick(5);
        }
    }

    /// <summary>
    /// Type 6 tab callback. It acts only on the function action.
    /// </summary>
    void OnAnswerRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[6].isOn = true;
            OnToggleClick(6);
        }
    }

    /// <summary>
    /// Type 7 tab callback. It acts only on the function action.
    /// </summary>
    void OnXiulianRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[7].isOn = true;
            OnToggleClick(7);
        }
    }

    /// <summary>
    /// Type 8 tab callback. Index 8 ties it to the type 8 panel, cache and request.
    /// </summary>
    void OnJinglianRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[8].isOn = true;
            OnToggleClick(8);
        }
    }

    /// <summary>
    /// Type 9 tab callback. Index 9 ties it to the type 9 panel and request.
    /// </summary>
    void OnXiangqianRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[9].isOn = true;
            OnToggleClick(9);
        }
    }

    /// <summary>
    /// Type 10 tab callback. It acts only on the function action.
    /// </summary>
    void OnZhanlingRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[10].isOn = true;
            OnToggleClick(10);
        }
    }

    /// <summary>
    /// Type 11 tab callback. It acts only on the function action.
    /// </summary>
    void OnMinghunRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[11].isOn = true;
            OnToggleClick(11);
        }
    }

    /// <summary>
    /// Type 12 tab callback. It acts only on the function action.
    /// </summary>
    void OnLingmaiRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[12].isOn = true;
            OnToggleClick(12);
        }
    }

    /// <summary>
    /// Type 13 tab callback. Index 13 matches the cache slot that the type 13 spoken list reads.
    /// </summary>
    void OnBanggongRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[13].isOn = true;
            OnToggleClick(13);
        }
    }

    /// <summary>
    /// Type 14 tab callback. It acts only on the function action.
    /// </summary>
    void OnChallengeRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[14].isOn = true;
            OnToggleClick(14);
        }
    }

    /// <summary>
    /// Type 15 tab callback. It acts only on the function action.
    /// </summary>
    void OnHomeRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[15].isOn = true;
            OnToggleClick(15);
        }
    }

    /// <summary>
    /// Type 16 tab callback. It opens the list whose rows carry no click handler.
    /// </summary>
    void OnLoveRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[16].isOn = true;
            OnToggleClick(16);
        }
    }

    /// <summary>
    /// Type 17 tab callback. It acts only on the function action.
    /// </summary>
    void OnJieyiRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[17].isOn = true;
            OnToggleClick(17);
        }
    }

    /// <summary>
    /// Type 18 tab callback. It acts only on the function action.
    /// </summary>
    void OnPetAdRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[18].isOn = true;
            OnToggleClick(18);
        }
    }

    /// <summary>
    /// Type 19 tab callback. Index 19 is the last valid slot in every array here.
    /// </summary>
    void OnFactionRankTitle(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            RankList[19].isOn = true;
            OnToggleClick(19);
        }
    }

    /// <summary>
    /// Label callback for type 0. On the speech action it hands back the label's current text.
    /// Before a reply arrives, that is just the prefab's text. After a reply, it includes the
    /// appended rank or unranked text.
    /// </summary>
    void OnExpRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[0].text;
        }
    }

    /// <summary>
    /// Type 1 label callback. It speaks bgtext[1] as it currently reads.
    /// </summary>
    void OnStateRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[1].text;
        }
    }

    /// <summary>
    /// Type 2 label callback. It speaks bgtext[2] as it currently reads.
    /// </summary>
    void OnPowerRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[2].text;
        }
    }

    /// <summary>
    /// Type 3 label callback. After a reply, the text can end in several ranks joined by a
    /// separator.
    /// </summary>
    void OnPetRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[3].text;
        }
    }

    /// <summary>
    /// Type 4 label callback. Like type 3, it may read out several joined ranks.
    /// </summary>
    void OnPartnerRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[4].text;
        }
    }

    /// <summary>
    /// Type 5 label callback. It speaks bgtext[5] as it currently reads.
    /// </summary>
    void OnHorseRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[5].text;
        }
    }

    /// <summary>
    /// Type 6 label callback. It speaks bgtext[6] as it currently reads.
    /// </summary>
    void OnAnswerRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[6].text;
        }
    }

    /// <summary>
    /// Type 7 label callback. It speaks bgtext[7] as it currently reads.
    /// </summary>
    void OnXiulianRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[7].text;
        }
    }

    /// <summary>
    /// Type 8 label callback. It speaks bgtext[8] as it currently reads.
    /// </summary>
    void OnJinglianRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[8].text;
        }
    }

    /// <summary>
    /// Type 9 label callback. It speaks bgtext[9] as it currently reads.
    /// </summary>
    void OnXiangqianRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[9].text;
        }
    }

    /// <summary>
    /// Type 10 label callback. It speaks bgtext[10] as it currently reads.
    /// </summary>
    void OnZhanlingRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[10].text;
        }
    }

    /// <summary>
    /// Type 11 label callback. It speaks bgtext[11] as it currently reads.
    /// </summary>
    void OnMinghunRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[11].text;
        }
    }

    /// <summary>
    /// Type 12 label callback. It speaks bgtext[12] as it currently reads.
    /// </summary>
    void OnLingmaiRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[12].text;
        }
    }

    /// <summary>
    /// Type 13 label callback. It speaks bgtext[13] as it currently reads.
    /// </summary>
    void OnBanggongRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[13].text;
        }
    }

    /// <summary>
    /// Type 14 label callback. The appended value is the plain rank number, not a floor and star
    /// pair.
    /// </summary>
    void OnChallengeRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[14].text;
        }
    }

    /// <summary>
    /// Type 15 label callback. It speaks bgtext[15] as it currently reads.
    /// </summary>
    void OnHomeRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[15].text;
        }
    }

    /// <summary>
    /// Type 16 label callback. The appended rank comes from an entry where the player matched
    /// either name.
    /// </summary>
    void OnLoveRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[16].text;
        }
    }

    /// <summary>
    /// Type 17 label callback. The appended rank comes from matching the trimmed bond title.
    /// </summary>
    void OnJieyiRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[17].text;
        }
    }

    /// <summary>
    /// Type 18 label callback. The appended rank comes from matching the role name.
    /// </summary>
    void OnPetAdRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[18].text;
        }
    }

    /// <summary>
    /// Type 19 label callback. The appended rank comes from matching the faction name.
    /// </summary>
    void OnFactionRankBgText(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = bgtext[19].text;
        }
    }
}
