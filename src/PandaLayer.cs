/*
 * Runs a 3×3 merge game on a flat nine-byte grid laid out row by row (index = row * 3 + column),
 * where zero marks an empty cell and equal neighbours merge into one value higher. Keyboard keys
 * and second-tier finger gestures call the four move methods; each move packs and merges every
 * line, updates the highest value through CheckMaxStar, and on a real change goes to OnMoveEnd,
 * which spawns a new value, redraws and tests for game over. The other gestures announce the
 * highest value, move a spoken column cursor or ask to quit. The moves share lineList, and
 * OnMoveEnd relies on emptyIndexList as Random last filled it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Linq;

public class PandaLayer : GameBase
{
    public PandaLayer() : base(ScreenAreaSpiltType.SAAT_Two) { }

    /// <summary>
    /// Column cursor for spoken read-outs, kept in the range 0–2 by OnLeftColumn and OnRightColumn.
    /// </summary>
    private byte curColumn = 0;//当前列

    /// <summary>
    /// Grid cells: row r, column c is stored at r * 3 + c, and 0 means empty.
    /// </summary>
    private byte[] map = new byte[9];
    /// <summary>
    /// Scratch list refilled by each Random call; OnMoveEnd reads its Count to see how many cells
    /// were empty before the spawn.
    /// </summary>
    private List<byte> emptyIndexList = new List<byte>();
    /// <summary>
    /// Scratch buffer shared by all four moves, holding one row or column's non-zero values in
    /// packing order.
    /// </summary>
    private List<byte> lineList = new List<byte>();
    /// <summary>
    /// Highest value reached so far; it only grows, through CheckMaxStar, and once it reaches 2 new
    /// spawns can be 2 as well as 1.
    /// </summary>
    private byte maxStar = 1;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(OnQuit);

        // Two spawns start the game with two filled cells.
        Random();
        Random();
        UpdateShow();
    }

    private void OnQuit()
    {
        GameBase.CreateMakeSure("你确定要退出熊猫进化论吗？", delegate ()
        {
            Destroy(this.gameObject);
        }, null, "Are you sure you want to quit Panda Evolution?", false);
    }

    //最左边列
    private void OnLeftColumn()
    {
        if (curColumn > 0)
        {
            curColumn -= 1;
        }

        SpeakCurColumn();
    }
    //最右边列
    private void OnRightColumn()
    {
        if (curColumn < 2)
        {
            curColumn += 1;
        }

        SpeakCurColumn();
    }
    /// <summary>
    /// 播报当前列状态
    /// </summary>
    private void SpeakCurColumn()
    {
        string cn = null;
        string en = null;
        if (curColumn == 0)
        {
            cn = "左"; en = "Left";
        }
        else if (curColumn == 1)
        {
            cn = "中"; en = "Middle";
        }
        else if (curColumn == 2)
        {
            cn = "右"; en = "Right";
        }

        // Reads the column's cells from row 2 up to row 0, so with curColumn 1 and map[7]=3,
        // map[4]=0, map[1]=1 the English text is "Middle,3,Empty,1".
        for (int i = 2; i >= 0; i--)
        {
            cn += "，";
            en += ",";
            byte value = map[i * 3 + curColumn];
            if (value == 0)
            {
                cn += "空"; en += "Empty";
            }
            else
            {
                cn += value.ToString(); en += value.ToString();
            }
        }

        PlatformAdaptManage.GetInstance.PlayTextSound(cn, en);
    }
    /// <summary>
    /// 播报最高星级
    /// </summary>
    private void SpeakMaxStar()
    {
        PlatformAdaptManage.GetInstance.PlayTextSound("当前最高星级" + this.maxStar.ToString(), "Current max star level " + this.maxStar.ToString());
    }

    /// <summary>
    /// 随机生成下一个数
    /// </summary>
    private void Random()
    {
        emptyIndexList.Clear();
        for (byte i = 0; i < map.Length; i++)
        {
            if (map[i] == 0)
            {
                emptyIndexList.Add(i);
            }
        }

        if (emptyIndexList.Count == 0)
        {
            return;
        }

        // Picks the cell index itself at random, not a position in the grid scan.
        byte value = emptyIndexList[UnityEngine.Random.Range(0, emptyIndexList.Count)];
        if (this.maxStar < 2)
        {
            map[value] = 1;
        }
        else
        {
            // Range with int bounds excludes the upper bound, so this yields 1 or 2.
            map[value] = (byte)UnityEngine.Random.Range(1, 3);
        }
    }
    /// <summary>
    /// 界面显示更新
    /// </summary>
    private void UpdateShow()
    {
        for (int i = 0; i < map.Length; i++)
        {
            if (map[i] == 0)
            {
                this.transform.Find("Bg/Icons").GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                // Tint deepens with the value: for value 3 the image colour is (1, 0.7, 0.7) and
                // the text colour is (0.7, 0.7, 1).
                transform.Find("Bg/Icons").GetChild(i).GetComponent<Image>().color = new Color(1, 1 - 0.1f * map[i], 1 - 0.1f * map[i]);
                transform.Find("Bg/Icons").GetChild(i).Find("Text").GetComponent<Text>().color = new Color(1 - 0.1f * map[i], 1 - 0.1f * map[i], 1);
                transform.Find("Bg/Icons").GetChild(i).Find("Text").GetComponent<Text>().text = map[i].ToString();
                transform.Find("Bg/Icons").GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    private void OnMoveEnd()
    {
        Random();
        UpdateShow();

        // Before this spawn fewer than two cells were empty, so the grid is now full or the spawn
        // was skipped; only then can the game be stuck.
        if (emptyIndexList.Count < 2)
        {
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Any pair of equal neighbours across a row or down a column means a merge is
                    // still possible, so the game goes on.
                    if (j < 2 && map[i * 3 + j] == map[i * 3 + j + 1])
                    {
                        return;
                    }
                    if (i < 2 && map[i * 3 + j] == map[(i + 1) * 3 + j])
                    {
                        return;
                    }
                }
            }
            // Reached only when no two adjacent cells are equal.
            GameBase.Msg("游戏结束，最高星级" + this.maxStar.ToString(), "Game over, max star level " + this.maxStar.ToString(), true);
        }
    }

    /// <summary>
    /// Raises maxStar and returns true only when value is a new high; on a new high it also updates
    /// the title in the current language and plays the reward sound.
    /// </summary>
    private bool CheckMaxStar(byte value)
    {
        if (value > maxStar)
        {
            maxStar = value;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("Bg/TitleBg/Title").GetComponent<Text>().text = "Current max star level: " + this.maxStar.ToString();
            }
            else
            {
                transform.Find("Bg/TitleBg/Title").GetComponent<Text>().text = "当前最高星级：" + this.maxStar.ToString();
            }
            AudioManager.PlayAudio("Sound/Game/fubenjiangli");
            if (maxStar == 6)
            {
                // Sent once, on the move where maxStar first becomes 6, since maxStar never goes
                // down.
                Global.GetInstance.FairylandNet.SendReplyAsync(2036, null, new ActionParam());
            }

            return true;
        }

        return false;
    }

    #region // 移动

    //左移
    public void OnLeft()
    {
        // hasMove becomes true when a tile slides past a gap or any merge happens; without it, a
        // key press that changes nothing would still spawn a tile.
        bool hasMove = false;//是否有移动
        // Set when a merge does not make a new high, so the merge sound plays only for merges that
        // CheckMaxStar did not already handle.
        bool hasUp = false;

        for (int i = 0; i < 3; i++)
        {
            lineList.Clear();
            // Turns true once a gap is seen, so a later non-zero value in the same line counts as
            // a slide.
            bool flag = false;
            for (int j = 0; j < 3; j++)
            {
                if (map[i * 3 + j] != 0)
                {
                    lineList.Add(map[i * 3 + j]);

                    if (flag) hasMove = true;
                }
                else
                {
                    flag = true;
                }
            }
            //合并
            for (int j = 0; j < lineList.Count - 1; j++)
            {
                if (lineList[j] == lineList[j + 1])
                {
                    //数值合并
                    lineList[j]++;
                    lineList.RemoveAt(j + 1);
                    hasMove = true;
                    if (!CheckMaxStar(lineList[j]))
                    {
                        hasUp = true;
                    }
                }
            }
            //赋值回去
            for (int j = 0; j < 3; j++)
            {
                if (j < lineList.Count)
                {
                    map[i * 3 + j] = lineList[j];
                }
                else
                {
                    map[i * 3 + j] = 0;
                }
            }
        }

        if (hasMove)
        {
            if (hasUp)
            {
                AudioManager.PlayAudio("Sound/Game/jinhua");
            }
            AudioManager.PlayAudio("Sound/System/left_select");
            OnMoveEnd();
        }
        else
        {
            AudioManager.PlayAudio("Sound/System/edge");
        }
    }
    //右移
    public void OnRight()
    {
        bool hasMove = false;//是否有移动
        bool hasUp = false;

        for (int i = 0; i < 3; i++)
        {
            lineList.Clear();
            bool flag = false;
            // Reads the row from column 2 toward column 0, so packing and merging start at the
            // right edge.
            for (int j = 2; j >= 0; j--)
            {
                if (map[i * 3 + j] != 0)
                {
                    lineList.Add(map[i * 3 + j]);
                    if (flag) hasMove = true;
                }
                else
                {
                    flag = true;
                }
            }
            //合并
            for (int j = 0; j < lineList.Count - 1; j++)
            {
                if (lineList[j] == lineList[j + 1])
                {
                    //数值合并
                    lineList[j]++;
                    lineList.RemoveAt(j + 1);
                    hasMove = true;
                    if (!CheckMaxStar(lineList[j]))
                    {
                        hasUp = true;
                    }
                }
            }
            //赋值回去
            for (int j = 0; j < 3; j++)
            {
                if (2 - j < lineList.Count)
                {
                    map[i * 3 + j] = lineList[2 - j];
                }
                else
                {
                    map[i * 3 + j] = 0;
                }
            }
        }

        if (hasMove)
        {
            if (hasUp)
            {
                AudioManager.PlayAudio("Sound/Game/jinhua");
            }
            AudioManager.PlayAudio("Sound/System/right_select");
            OnMoveEnd();
        }
        else
        {
            AudioManager.PlayAudio("Sound/System/edge");
        }
    }

    //下移
    public void OnDown()
    {
        bool hasMove = false;//是否有移动
        bool hasUp = false;

        for (int i = 0; i < 3; i++)
        {
            lineList.Clear();
            bool flag = false;
            // Works on column i, reading from row 0 toward row 2, so values pack toward row 0.
            for (int j = 0; j < 3; j++)
            {
                if (map[j * 3 + i] != 0)
                {
                    lineList.Add(map[j * 3 + i]);
                    if (flag) hasMove = true;
                }
                else
                {
                    flag = true;
                }
            }
            //合并
            for (int j = 0; j < lineList.Count - 1; j++)
            {
                if (lineList[j] == lineList[j + 1])
                {
                    //数值合并
                    lineList[j]++;
                    lineList.RemoveAt(j + 1);
                    hasMove = true;
                    if (!CheckMaxStar(lineList[j]))
                    {
                        hasUp = true;
                    }
                }
            }
            //赋值回去
            for (int j = 0; j < 3; j++)
            {
                if (j < lineList.Count)
                {
                    map[j * 3 + i] = lineList[j];
                }
                else
                {
                    map[j * 3 + i] = 0;
                }
            }
        }

        if (hasMove)
        {
            if (hasUp)
            {
                AudioManager.PlayAudio("Sound/Game/jinhua");
            }
            AudioManager.PlayAudio("Sound/System/left_select");
            OnMoveEnd();
        }
        else
        {
            AudioManager.PlayAudio("Sound/System/edge");
        }
    }

    //上移
    public void OnUp()
    {
        bool hasMove = false;//是否有移动
        bool hasUp = false;

        for (int i = 0; i < 3; i++)
        {
            lineList.Clear();
            bool flag = false;
            // Reads column i from row 2 toward row 0, so values pack toward row 2.
            for (int j = 2; j >= 0; j--)
            {
                if (map[j * 3 + i] != 0)
                {
                    lineList.Add(map[j * 3 + i]);
                    if (flag) hasMove = true;
                }
                else
                {
                    flag = true;
                }
            }
            //合并
            for (int j = 0; j < lineList.Count - 1; j++)
            {
                if (lineList[j] == lineList[j + 1])
                {
                    //数值合并
                    lineList[j]++;
                    lineList.RemoveAt(j + 1);
                    hasMove = true;
                    if (!CheckMaxStar(lineList[j]))
                    {
                        hasUp = true;
                    }
                }
            }
            //赋值回去
            for (int j = 0; j < 3; j++)
            {
                if (2 - j < lineList.Count)
                {
                    map[j * 3 + i] = lineList[2 - j];
                }
                else
                {
                    map[j * 3 + i] = 0;
                }
            }
        }

        if (hasMove)
        {
            if (hasUp)
            {
                AudioManager.PlayAudio("Sound/Game/jinhua");
            }
            AudioManager.PlayAudio("Sound/System/right_select");
            OnMoveEnd();
        }
        else
        {
            AudioManager.PlayAudio("Sound/System/edge");
        }
    }
    #endregion

    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        // Only the first matching key in the W, S, A, D order is handled on a given frame.
        if (Input.anyKeyDown)
        {
            if (Input.GetKeyDown(KeyCode.W))
            {
                OnUp();
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                OnDown();
            }
            else if (Input.GetKeyDown(KeyCode.A))
            {
                OnLeft();
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                OnRight();
            }
        }
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        OnQuit();
    }

    /// <summary>
    /// The single-finger up gesture only announces the highest value; it does not move tiles.
    /// </summary>
    public override void FingerUp(int nFingerClick, int nID)
    {
        SpeakMaxStar();
    }
    //最左边列
    public override void FingerLeft(int nFingerClick, int nID)
    {
        OnLeftColumn();
    }
    //最右边列
    public override void FingerRight(int nFingerClick, int nID)
    {
        OnRightColumn();
    }

    //下移
    public override void FingerDownII(int nFingerClick, int nID)
    {
        OnDown();
    }
    //上移
    public override void FingerUpII(int nFingerClick, int nID)
    {
        OnUp();
    }

    //左移
    public override void FingerLeftII(int nFingerClick, int nID)
    {
        OnLeft();
    }

    //右移
    public override void FingerRightII(int nFingerClick, int nID)
    {
        OnRight();
    }
}
