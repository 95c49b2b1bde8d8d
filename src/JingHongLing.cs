/*
 * Runs a 7×7 minesweeper-style round on the 49 children of the "Field" child, each carrying an
 * NpcTrigger. The NPC's dialog starts a round through InitGame, which hides every cell's count
 * sprite and hides all markers. It then places five element cells and seven demon cells on
 * distinct random cells and precomputes every cell's adjacent-demon count. Clicks end the round on
 * a demon, or repeat an opened cell's count, or reveal a new count and any element there. When all
 * five element markers are active, the round is won and a server request 2034 picks the reward
 * dialog from its State.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 玩法：金镜玲入
/// </summary>
public class JingHongLing : MonoBehaviour
{
    [SerializeField]
    private NpcTrigger bombNpc;
    [SerializeField]
    private Transform jinTrans;
    [SerializeField]
    private Transform muTrans;
    [SerializeField]
    private Transform shuiTrans;
    [SerializeField]
    private Transform huoTrans;
    [SerializeField]
    private Transform tuTrans;
    [SerializeField]
    private Transform bombTrans;
    [SerializeField]
    private Sprite num0;
    [SerializeField]
    private Sprite num1;
    [SerializeField]
    private Sprite num2;
    [SerializeField]
    private Sprite num3;
    [SerializeField]
    private Sprite num4;
    [SerializeField]
    private Sprite num5;
    [SerializeField]
    private Sprite num6;
    [SerializeField]
    private Sprite num7;
    [SerializeField]
    private Sprite num8;

    /// <summary>
    /// Pool of still-unassigned cell ids, used only inside InitGame; every pick is removed from it,
    /// so elements and demons never share a cell.
    /// </summary>
    List<int> posList;
    /// <summary>
    /// Ids of the seven demon cells; searched with Contains, so each lookup scans the list.
    /// </summary>
    List<int> bombList;
    /// <summary>
    /// Count sprites ordered num0..num8, so the adjacent-demon count itself is the index.
    /// </summary>
    Sprite[] sprits;
    /// <summary>
    /// Adjacent-demon count per cell, appended for ids 0 to 48 in order so the list index equals
    /// the cell id; only filled after InitGame.
    /// </summary>
    List<int> bombNumList;

    /// <summary>
    /// Gate for the click and hover handlers; set by InitGame and cleared on a win or on game over.
    /// </summary>
    bool isGameing;
    //五行
    int jinPos;
    int muPos;
    int shuiPos;
    int huoPos;
    int tuPos;

    /// <summary>
    /// One-time wiring; GetFieldTrans needs "Field" to have at least 49 children, each with an
    /// NpcTrigger.
    /// </summary>
    private void Awake()
    {
        bombNpc.onClick.AddListener(OnBomNpc);
        bombNpc.npcName = PlatformAdaptManage.GetInstance.UseEnglish ? "Nameless" : "无名";
        Global.GetInstance.Fairyland.AddNpc(99, bombNpc);

        posList = new List<int>();
        bombList = new List<int>();
        bombNumList = new List<int>();
        sprits = new Sprite[] { num0,num1,num2,num3,num4,num5,num6,num7, num8};
        for (int i = 0; i < 49; i++)
        {
            // A C# for-loop variable is shared by all iterations, so capturing i directly would
            // hand every listener the final value 49; the per-iteration copy keeps each cell's own
            // id.
            int posId = i;
            NpcTrigger trigger = GetFieldTrans(i).GetComponent<NpcTrigger>();
            trigger.onClick.AddListener(() =>
            {
                OnClickField(posId);
            });
            trigger.onEnter.AddListener(() =>
            {
                OnEnterField(posId);
            });
            // Cell ids are offset by 100, giving 100 to 148, clear of the id 99 used for the NPC.
            Global.GetInstance.Fairyland.AddNpc((ushort)(i+100), trigger, false, false);
        }
    }
    private void OnBomNpc()
    {
        GameBase.CreateDialog((obj) =>
        {
            obj.SetContent("无名", "你可以帮我寻找五行精元吗？", true, null, "Nameless","Can you help me find the essence of the Five Elements?");
            obj.AddOption("开始游戏", OnStartGame,"Start game");
            obj.AddOption("查看规则", OnShowRule,"View rules");
        });
    }
    private void OnStartGame()
    {
        GameBase.CreateDialog((obj) =>
        {
            obj.SetContent("无名", "好了！游戏开始！你快去帮我寻找五行精元吧！", true, null, "Nameless","Alright! The game starts! Go help me find the essence of the Five Elements!");
            obj.AddOption("好的",null,"Ok");
        });
        // The round starts as soon as this dialog is requested; the "好的" option has a null
        // callback and does nothing further.
        InitGame();
    }
    private void OnShowRule()
    {
        GameBase.CreateDialog((obj) =>
        {
            obj.SetContent("无名", "金、木、水、火、土这五个精元就藏在这七七四十九阵之中，可这阵中还藏着7个邪魔，你可千万不要将它们放出来了！你每开启一个阵，都会将此阵附近的邪魔数量显现出来，一定要谨慎开启！", true, null, "Nameless", "The five essence elements of metal, wood, water, fire, and earth are hidden in this Seven-Seven Forty Nine Formation, but there are also seven evil demons hidden in this formation. You must not release them! Every time you open a formation, the number of demons near it will be revealed. Be cautious when opening it!");
            // Acknowledging the rules returns to the opening dialog so the player can start from
            // there.
            obj.AddOption("我知道了", OnBomNpc, "I see");
        });
    }
    /// <summary>
    /// Order matters here: the three lists must be cleared because they are only appended to, and
    /// GetBomNum reads bombList, so the counts are computed only after all seven demons are placed.
    /// </summary>
    private void InitGame()
    {
        jinTrans.gameObject.SetActive(false);
        muTrans.gameObject.SetActive(false);
        shuiTrans.gameObject.SetActive(false);
        huoTrans.gameObject.SetActive(false);
        tuTrans.gameObject.SetActive(false);
        bombTrans.gameObject.SetActive(false);
        posList.Clear();
        bombList.Clear();
        bombNumList.Clear();
        for (int i = 0; i < 49; i++)
        {
            posList.Add(i);
            // An active "Sprite" child is the only record that a cell has been opened, so hiding
            // them all resets every cell to unopened.
            transform.Find("Field").GetChild(i).Find("Sprite").gameObject.SetActive(false);
        }
        // Random.Range with int arguments excludes the maximum, so the index is always valid;
        // after five element picks 44 ids remain, and after the seven demons 37 remain.
        jinPos = posList[UnityEngine.Random.Range(0, posList.Count)];
        posList.Remove(jinPos);
        jinTrans.position = GetFieldTrans(jinPos).position;

        muPos = posList[UnityEngine.Random.Range(0, posList.Count)];
        posList.Remove(muPos);
        muTrans.position = GetFieldTrans(muPos).position;

        shuiPos = posList[UnityEngine.Random.Range(0, posList.Count)];
        posList.Remove(shuiPos);
        shuiTrans.position = GetFieldTrans(shuiPos).position;

        huoPos = posList[UnityEngine.Random.Range(0, posList.Count)];
        posList.Remove(huoPos);
        huoTrans.position = GetFieldTrans(huoPos).position;

        tuPos = posList[UnityEngine.Random.Range(0, posList.Count)];
        posList.Remove(tuPos);
        tuTrans.position = GetFieldTrans(tuPos).position;
        //尝试获取7个炸弹
        for (int i = 0; i < 7; i++)
        {
            int tempPos = posList[UnityEngine.Random.Range(0, posList.Count)];
            posList.Remove(tempPos);
            bombList.Add(tempPos);
        }
        //计算附近炸弹数量
        for (int i = 0; i < 49; i++)
        {
            // Every cell gets a count, including element and demon cells.
            bombNumList.Add(GetBomNum(i));
        }
        isGameing = true;

        AudioManager.PlayBgMusic("m8_1", true);
    }

    private Transform GetFieldTrans(int posId)
    {
        return transform.Find("Field").GetChild(posId);
    }
    /// <summary>
    /// Counts demons among the up to eight neighbours, with x as column and y as row. For cell 15
    /// (x 1, y 2) all eight are checked: 14, 16, 8, 22, 7, 23, 9, 21. The edge guards stop
    /// wrap-around: for cell 7 (x 0) the id 6 is the end of the row above and is skipped.
    /// </summary>
    private int GetBomNum(int posId)
    {
        int num = 0;
        int x = posId % 7;
        int y = posId / 7;

        if (x != 0)//可以向左找
        {
            if (bombList.Contains(posId - 1))
            {
                num++;
            }
        }
        if (x != 6)   //可以向右找
        {
            if (bombList.Contains(posId + 1))
            {
                num++;
            }
        }
        if (y != 0)   //可以向上找
        {
            if (bombList.Contains(posId - 7))
            {
                num++;
            }
        }

        if (y != 6)   //可以向下找
        {
            if (bombList.Contains(posId + 7))
            {
                num++;
            }
        }

        if (x != 0 && y != 0)   //可以向左上找
        {
            if (bombList.Contains(posId - 8))
            {
                num++;
            }
        }
        if (x != 6 && y != 0)   //可以向右上找
        {
            if (bombList.Contains(posId - 6))
            {
                num++;
            }
        }
        if (x != 0 && y != 6)   //可以向左下找
        {
            if (bombList.Contains(posId + 6))
            {
                num++;
            }
        }
        if (x != 6 && y != 6)   //可以向右下找
        {
            if (bombList.Contains(posId + 8))
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Hovering an opened cell speaks its count, while an unopened cell only plays an ambient
    /// sound, so a revealed number can be heard without clicking.
    /// </summary>
    private void OnEnterField(int id)
    {
        if (!isGameing)
        {
            return;
        }
        if (GetFieldTrans(id).Find("Sprite").gameObject.activeInHierarchy)
        {
            bool english = PlatformAdaptManage.GetInstance.UseEnglish;
            string elementName = "";
            if (id == jinPos)
                elementName = english ? "Essence of Metal" : "金之精元";
            else if (id == muPos)
                elementName = english ? "Essence of Wood" : "木之精元";
            else if (id == shuiPos)
                elementName = english ? "Essence of Water" : "水之精元";
            else if (id == huoPos)
                elementName = english ? "Essence of Fire" : "火之精元";
            else if (id == tuPos)
                elementName = english ? "Essence of Earth" : "土之精元";
            // The count is spoken first with any element name appended, for example "2Essence of
            // Fire"; for a plain cell elementName stays empty and only the digit is spoken.
            PlatformAdaptManage.GetInstance.PlayTextSound(bombNumList[id].ToString() + elementName,
                    PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        }
        else
        {
            AudioManager.PlayAudio("Sound/Surround/zhenfa");
        }
    }

    /// <summary>
    /// The demon test comes before the opened test, so a demon cell never gets opened; touching one
    /// ends the round at once.
    /// </summary>
    private void OnClickField(int id)
    {
        if (!isGameing)
        {
            return;
        }
        if (bombList.Contains(id))  //邪魔
        {
            OnGameOver(id);
            return;
        }
        GameObject spriteObj = GetFieldTrans(id).Find("Sprite").gameObject;
        // Re-clicking an opened cell only repeats its announcement and returns before the element
        // branches, so the discovery message and win check are not repeated.
        if (spriteObj.activeInHierarchy)
        {
            bool english = PlatformAdaptManage.GetInstance.UseEnglish;
            string elementName = "";
            if (id == jinPos)
                elementName = english ? "Essence of Metal" : "金之精元";
            else if (id == muPos)
                elementName = english ? "Essence of Wood" : "木之精元";
            else if (id == shuiPos)
                elementName = english ? "Essence of Water" : "水之精元";
            else if (id == huoPos)
                elementName = english ? "Essence of Fire" : "火之精元";
            else if (id == tuPos)
                elementName = english ? "Essence of Earth" : "土之精元";
            PlatformAdaptManage.GetInstance.PlayTextSound(bombNumList[id].ToString() + elementName,
                    PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            return;
        }
        // The sprite is set before activation so the cell never shows a stale digit from an
        // earlier round.
        spriteObj.GetComponent<SpriteRenderer>().sprite = sprits[bombNumList[id]];
        spriteObj.SetActive(true);
        PlatformAdaptManage.GetInstance.PlayTextSound(bombNumList[id].ToString(), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);

        // The win check runs only when an element is uncovered; OnGameWin itself decides whether
        // all five are found.
        if (id == jinPos)
        {
            jinTrans.gameObject.SetActive(true);
            GameBase.Msg("已发现金之精元", "Discovered Essence of Metal");
            OnGameWin();
        }
        else if (id == muPos)
        {
            muTrans.gameObject.SetActive(true);
            GameBase.Msg("已发现木之精元", "Discovered Essence of Wood");
            OnGameWin();
        }
        else if (id == shuiPos)
        {
            shuiTrans.gameObject.SetActive(true);
            GameBase.Msg("已发现水之精元", "Discovered Essence of Water");
            OnGameWin();
        }
        else if (id == huoPos)
        {
            huoTrans.gameObject.SetActive(true);
            GameBase.Msg("已发现火之精元", "Discovered Essence of Fire");
            OnGameWin();
        }
        else if (id == tuPos)
        {
            tuTrans.gameObject.SetActive(true);
            GameBase.Msg("已发现土之精元", "Discovered Essence of Earth");
            OnGameWin();
        }
    }
    /// <summary>
    /// Uses the markers' active state as the found-elements record, which InitGame clears;
    /// isGameing is dropped before the reward request so further clicks are ignored.
    /// </summary>
    private void OnGameWin()
    {
        if (jinTrans.gameObject.activeInHierarchy && muTrans.gameObject.activeInHierarchy &&
           shuiTrans.gameObject.activeInHierarchy && huoTrans.gameObject.activeInHierarchy &&
           tuTrans.gameObject.activeInHierarchy)
        {
            isGameing = false;
            AudioManager.PlayAudio("Sound/Battle/win");
            //发奖励
            AudioManager.PlayBgMusic("m8", true);
            Global.GetInstance.FairylandNet.Send(2034, OnRewardResult, new ActionParam());
        }
    }

    /// <summary>
    /// 礼包返回
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnRewardResult(ActionResult actionResult)
    {
        // State 0 gives the nothing-to-give reply and 1 the gift reply; any other value falls to
        // the nothing-left-today reply.
        byte State = (byte)actionResult["State"];

        GameBase.CreateDialog((obj)=> 
        {
            if (State == 0)
            {
                obj.SetContent("无名", "谢谢你帮我找到了全部五行精元，但我一时没有什么拿得出手的东西送你，那就下次，下次吧！", true, null, "Nameless", "Thank you for helping me find all the essence elements of the Five Elements, but I don't have anything worth giving you at the moment. Let's do it next time, next time!");
            }
            else if (State == 1)
            {
                obj.SetContent("无名", "谢谢你帮我找到了全部五行精元，小小意思，不成敬意！", true, null, "Nameless", "Thank you for helping me find all the essence elements of the Five Elements. It's a small gift to you!");
            }
            else
            {
                obj.SetContent("无名", "谢谢你帮我找到了全部五行精元，可是今天我已经没有什么拿得出手的东西以示谢意了，那就明天，明天吧！", true, null, "Nameless", "Thank you for helping me find all the essence elements of the Five Elements, but I don't have anything to show my gratitude for today. Let's go tomorrow, tomorrow!");
            }
        });
    }
    /// <summary>
    /// Only the clicked demon is shown, by moving the single bomb marker onto that cell; another
    /// round needs the NPC's start option again.
    /// </summary>
    private void OnGameOver(int posId)
    {
        isGameing = false;
        bombTrans.position = GetFieldTrans(posId).position;
        bombTrans.gameObject.SetActive(true);
        AudioManager.PlayAudio("Sound/Battle/defeat");
        GameBase.Msg("很不幸，你放出了邪魔，游戏结束", "Unfortunately, you released the evil demon and the game is over");
        AudioManager.PlayBgMusic("m8", true);
    }
}
