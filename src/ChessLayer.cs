/*
 * Runs one game of dark chess on an 8 by 4 board where each cell holds a byte: 0 for a face-down
 * piece, 255 for an empty cell, 1 to 7 for red pieces and 11 to 17 for black ones. One of the two
 * SetStartInfo overloads builds the title bar and wires each cell's click and hover handlers.
 * Clicks go to OnClickChess, which checks the rules locally and then sends the move either to the
 * local ChessAI or to ChessEnc; it never edits the map itself. The board changes when OnMoveChess
 * is called with the resulting move, which updates the map, the images and the spoken summary,
 * then passes the turn. A per-turn countdown runs only when no ChessAI instance exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 暗棋
/// </summary>
public partial class ChessLayer : GameBase
{
    private const byte MAP_X = 8;//棋盘 8个格子宽
    private const byte MAP_Y = 4;//棋盘 4个格子高

    /// <summary>
    /// Indexed [x, y], while the UI children under ChessRoot use the flat index x + y * MAP_X, so
    /// cell (3, 2) is child 19.
    /// </summary>
    public byte[,] _ChessMap = new byte[MAP_X, MAP_Y];//棋盘

    private Text timeText;
    /// <summary>
    /// Seconds left in the current turn. SetRound resets it to 60, and UpdateAlways counts it down.
    /// </summary>
    private float timer;
    /// <summary>
    /// Whole-second value of timer, kept so the label and voice cues change only when the displayed
    /// second changes.
    /// </summary>
    private byte curTime;

    /// <summary>
    /// 255 means nothing is selected. The same sentinel is used by lastChessIndexS and
    /// lastChessIndexD; real indices run 0 to 31.
    /// </summary>
    private byte curSelectChessIndex = 255;//当前选中的棋子
    private byte lastChessIndexS = 255;//上一个选中的棋子
    private byte lastChessIndexD = 255;//上一个选中的棋子
    private bool isRedRound;//红方回合
    /// <summary>
    /// Compared with isRedRound to decide whether local clicks are accepted and which turn marker
    /// to show.
    /// </summary>
    private bool imRed;

    private Transform chessRoot;

    private string redPlayerName;//红方角色
    private string blackPlayerName;//黑方角色

    /// <summary>
    /// Flat index of the cell under gesture or pointer focus; it starts at cell 0.
    /// </summary>
    private byte curFocusIndex;
    private string lastActionInfo = string.Empty;
    private string lastActionInfoEn = string.Empty;

    public ChessLayer()
        : base(ScreenAreaSpiltType.SAAT_Two)
    {
        
    }

    public override void Init()
    {
        // Quitting asks first; QuitGame runs only on confirmation.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            CreateMakeSure("你确定要退出本局暗棋游戏嘛？", QuitGame, null, "Are you sure you want to quit Dark Chess?", false);
        });
        timeText = transform.Find("Bg/TitleBg/Time").GetComponent<Text>();
        // In AI games UpdateAlways never counts down, so the time label is hidden.
        if (ChessAI.GetInstance != null)
        {
            timeText.gameObject.SetActive(false);
        }
        // Keys match the board values. Red and black pieces of the same kind share the last digit,
        // so value % 10 gives the rank the capture rules compare. Each Chinese name is two
        // characters with the colour first, which OnMoveChess relies on when it names a captured
        // piece.
        chessNameDict.Add(1, "红帅");
        chessNameDict.Add(2, "红仕");
        chessNameDict.Add(3, "红相");
        chessNameDict.Add(4, "红车");
        chessNameDict.Add(5, "红马");
        chessNameDict.Add(6, "红炮");
        chessNameDict.Add(7, "红兵");
        chessNameDict.Add(11, "黑将");
        chessNameDict.Add(12, "黑士");
        chessNameDict.Add(13, "黑象");
        chessNameDict.Add(14, "黑车");
        chessNameDict.Add(15, "黑马");
        chessNameDict.Add(16, "黑炮");
        chessNameDict.Add(17, "黑卒");
        chessNameDictEn.Add(1, "Red King");
        chessNameDictEn.Add(2, "Red Advisor");
        chessNameDictEn.Add(3, "Red Bishop");
        chessNameDictEn.Add(4, "Red Rook");
        chessNameDictEn.Add(5, "Red Knight");
        chessNameDictEn.Add(6, "Red Cannon");
        chessNameDictEn.Add(7, "Red Pawn");
        chessNameDictEn.Add(11, "Black King");
        chessNameDictEn.Add(12, "Black Advisor");
        chessNameDictEn.Add(13, "Black Bishop");
        chessNameDictEn.Add(14, "Black Rook");
        chessNameDictEn.Add(15, "Black Knight");
        chessNameDictEn.Add(16, "Black Cannon");
        chessNameDictEn.Add(17, "Black Pawn");
    }

    public void QuitGame()
    {
        // Unity's overloaded comparison makes this false once the object has been destroyed.
        if (this != null)
        {
            if (ChessAI.GetInstance == null)
            {
                // Only a networked game reports the loss before the layer is removed.
                ChessEnc.ApplyLose();
            }
            GameObject.Destroy(gameObject);
        }
    }

    public override void Destroy()
    {
        // Clears the AI singleton, so the ChessAI.GetInstance checks made by a later layer take
        // the networked path.
        if (ChessAI.GetInstance != null)
        {
            ChessAI.GetInstance = null;
        }
    }

    /// <summary>
    /// Starts a fresh game. Red always moves first, and the local player is red when the red name
    /// equals the current role name.
    /// </summary>
    public void SetStartInfo(string redName,string blackName)
    {
        redPlayerName = redName;
        blackPlayerName = blackName;
        imRed = redName.Equals(Global.GetInstance.Fairyland.RoleName);
        Text myName = transform.Find("Bg/TitleBg/MyName").GetComponent<Text>();
        myName.text = Global.GetInstance.Fairyland.RoleName;
        Text targetName = transform.Find("Bg/TitleBg/TargetName").GetComponent<Text>();
        targetName.text = imRed ? blackName : redName;
        if (imRed)
        {
            myName.color = Color.red;
            targetName.color = Color.black;
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? "You are Red, move first" : "你是红方，先手行动", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        }
        else
        {
            myName.color = Color.black;
            targetName.color = Color.red;
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? "You are Black, opponent moves first" : "你是黑方，对方先手", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        }
        
        chessRoot = transform.Find("Bg/ChessRoot");
        for (int i = 0; i < chessRoot.childCount; i++)
        {
            //棋子的处理
            byte index = (byte)i;
            EXUI btn = chessRoot.GetChild(i).GetComponent<EXUI>();
            btn.onClick.AddListener(() =>
            {
                OnClickChess(index);
            });
            btn.onPointerEnter.AddListener(() =>
            {
                curFocusIndex = index;
                SpeakCurFocus();
            });
        }

        // Red moves first and the 60-second turn clock starts.
        SetRound(true);
    }

    /// <summary>
    /// Restores a game in progress from a server snapshot: names, every cell value, the side to
    /// move and the time left.
    /// </summary>
    public void SetStartInfo(ActionResult actionResult)
    {
        redPlayerName = (string)actionResult["RedName"];
        blackPlayerName = (string)actionResult["BlackName"];
        imRed = redPlayerName.Equals(Global.GetInstance.Fairyland.RoleName);
        Text myName = transform.Find("Bg/TitleBg/MyName").GetComponent<Text>();
        myName.text = Global.GetInstance.Fairyland.RoleName;
        Text targetName = transform.Find("Bg/TitleBg/TargetName").GetComponent<Text>();
        targetName.text = imRed ? blackPlayerName : redPlayerName;
        if (imRed)
        {
            myName.color = Color.red;
            targetName.color = Color.black;
        }
        else
        {
            myName.color = Color.black;
            targetName.color = Color.red;
        }

        chessRoot = transform.Find("Bg/ChessRoot");
        for (int i = 0; i < chessRoot.childCount; i++)
        {
            //棋子的处理
            byte index = (byte)i;
            EXUI btn = chessRoot.GetChild(i).GetComponent<EXUI>();
            btn.onClick.AddListener(() =>
            {
                OnClickChess(index);
            });
            btn.onPointerEnter.AddListener(() =>
            {
                curFocusIndex = index;
                SpeakCurFocus();
            });
        }

        _ = (ActionResult[,])actionResult["Chess"];
        for (int y = 0; y < MAP_Y; y++)
        {
            for (int x = 0; x < MAP_X; x++)
            {
                // Each cell is stored under an "x_y" key, for example "3_1" for cell (3, 1).
                byte chessV = (byte)actionResult[x.ToString() + "_" + y.ToString()];
                _ChessMap[x, y] = chessV;
                // A value of 0 leaves the cell's existing image untouched.
                if (chessV != 0)
                {
                    Image chessImage = chessRoot.GetChild(x + y * MAP_X).Find("Image").GetComponent<Image>();
                    if (chessV == 255)
                    {
                        chessImage.enabled = false;
                    }
                    else if (chessV != 0)
                    {
                        // The sprite asset is named by the piece value, for example "14", and is
                        // assigned when the asynchronous load calls back.
                        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/Chess", chessV.ToString(), (obj) =>
                        {
                            chessImage.sprite = obj as Sprite;
                        });
                    }
                }
            }
        }
        // SetRound resets timer to 60, so the restored time must be applied after it.
        SetRound((byte)actionResult["IsRedRound"] == 1);
        // One second is taken off the stored time, so a snapshot Time of 30 starts the clock at
        // 29.
        timer = ((byte)actionResult["Time"]) - 1;
    }

    /// <summary>
    /// Every change of turn restarts the 60-second clock, whichever side moved.
    /// </summary>
    private void SetRound(bool isRed)
    {
        isRedRound = isRed;
        transform.Find("Bg/TitleBg/MyRound").gameObject.SetActive(isRed == imRed);
        transform.Find("Bg/TitleBg/TargetRound").gameObject.SetActive(isRed != imRed);
        timer = 60;
    }

    /// <summary>
    /// Ticks the turn clock once per frame in networked games.
    /// </summary>
    public override void UpdateAlways()
    {
        if(ChessAI.GetInstance != null)
        {
            return;
        }
        timer -= Time.deltaTime;
        // Clamped at zero; nothing here acts when the time runs out.
        if (timer < 0)
            timer = 0;

        // The cast truncates, so 59.7 seconds shows as 59.
        byte tempTime = (byte)timer;
        if (curTime != tempTime)
        {
            curTime = tempTime;
            timeText.text = curTime.ToString();

            // && binds tighter than ||, so a voice cue plays at 1 to 5 seconds and at 10.
            if (curTime > 0 && curTime < 6 || curTime == 10)
                AudioManager.PlayAudio(string.Format("Voice/Game/{0}", curTime), true);
        }
    }

    /// <summary>
    /// Turns a click on a cell into a request, and only on the local player's turn. An empty cell
    /// moves the selected piece, a face-down cell flips it, an own piece toggles the selection, and
    /// an enemy piece is captured if the rules allow.
    /// </summary>
    private void OnClickChess(byte index)
    {
        if (isRedRound != imRed)
        {
            return;
        }
        // Index 19 gives x = 3 and y = 2.
        int x = index % MAP_X;
        int y = index / MAP_X;
        byte chessV = _ChessMap[x, y];
        if (chessV == 255)
        {//点击到空地，移动自己的棋子过去
            if (curSelectChessIndex == 255)
            {//没选择棋子，不合法
                return;
            }
            int myChessIndexX = curSelectChessIndex % MAP_X;
            int myChessIndexY = curSelectChessIndex / MAP_X;

            if (!CheckDistanceNear(myChessIndexX, myChessIndexY, x, y))
            {
                //不是1的距离的禁止
                AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                return;
            }
            // The selection is cleared at once, but the piece does not move until OnMoveChess is
            // called.
            if (ChessAI.GetInstance != null)
            {
                ChessAI.GetInstance.MoveChess(imRed, (byte)myChessIndexX, (byte)myChessIndexY, (byte)x, (byte)y);
            }
            else
            {
                ChessEnc.MoveChess(myChessIndexX, myChessIndexY, x, y);
            }
            CancelSelectChess();
            return;
        }

        if (chessV == 0)
        {//点击到暗棋，翻牌
            if (ChessAI.GetInstance != null)
            {
               ChessAI.GetInstance.TurnChess(imRed, (byte)x, (byte)y);
            }
            else
            {
                // A flip is sent as a move whose destination x is 255; OnMoveChess tests dx == 255
                // to tell the two apart.
                ChessEnc.MoveChess(x,y, 255,0);
            }
            CancelSelectChess();
            return;
        }

        // Red values are 1 to 7 and black values are 11 to 17, so anything below 10 is red.
        bool isChessRed = chessV < 10;//判断是否点击的红方棋子
        if (isChessRed == imRed)
        {//点击的自己的棋子，要选择
            if (curSelectChessIndex == index)
            {//重复选中，取消选择
                CancelSelectChess();
                AudioManager.PlayAudio("Sound/Game/ChessSelectCancel", false);
                return;
            }
            CancelSelectChess();
            curSelectChessIndex = index;
            chessRoot.GetChild(index).Find("Sel").GetComponent<Image>().enabled = true;
            AudioManager.PlayAudio("Sound/Game/ChessSelect", false);
            return;
        }
        //点击的敌方棋子
        if (curSelectChessIndex == 255)
        {//没选择棋子，不合法
            return;
        }
        int chessIndexX = curSelectChessIndex % MAP_X;
        int chessIndexY = curSelectChessIndex / MAP_X;
        byte myChessV = _ChessMap[chessIndexX, chessIndexY];

        // A cannon may capture at any distance along its row or column if exactly one cell between
        // it and the target is not empty. Face-down pieces count, because only 255 is skipped. For
        // example, a cannon at (0, 1) may take a piece at (4, 1) when exactly one of cells 1 to 3
        // on that row is occupied. If the target shares neither row nor column, count stays 0 and
        // the capture is refused.
        if(myChessV % 10 == 6)
        {//自己是炮，1隔山打牛特殊处理
            byte count = 0;
            //先检测是不是在同一水平或垂直线上
            if (chessIndexX == x)
            {//同一垂直线（y不一样）
                if(chessIndexY < y)
                {
                    for (int i = chessIndexY+1; i < y; i++)
                    {
                        if (_ChessMap[chessIndexX, i] != 255)
                            count++;
                    }
                }
                else if(chessIndexY > y)
                {
                    for (int i = y + 1; i < chessIndexY; i++)
                    {
                        if (_ChessMap[chessIndexX, i] != 255)
                            count++;
                    }
                }
            }
            else if (chessIndexY == y)
            {//同一水平线（x不一样y一样）
                if (chessIndexX < x)
                {
                    for (int i = chessIndexX + 1; i < x; i++)
                    {
                        if (_ChessMap[i, chessIndexY] != 255)
                            count++;
                    }
                }
                else if (chessIndexX > x)
                {
                    for (int i = x + 1; i < chessIndexX; i++)
                    {
                        if (_ChessMap[i, chessIndexY] != 255)
                            count++;
                    }
                }
            }
            if(count != 1)
            {
                AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                return;
            }
        }
        else
        {
            // Every piece except the cannon captures only on an orthogonally adjacent cell.
            if (!CheckDistanceNear(chessIndexX, chessIndexY, x, y))
            {//不是1的距离的禁止
                AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                return;
            }

            // A king can be taken only by a pawn or by the other king.
            if (chessV % 10 == 1)
            {//帅
                if (myChessV % 10 != 7 && myChessV % 10 != 1)
                {//既不是帅也不是卒都禁止
                    AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                    return;
                }
            }
            else if (chessV % 10 == 7)
            {//卒
                // A king can never take a pawn, even though it outranks every other piece.
                if (myChessV % 10 == 1)
                {//是帅禁止
                    AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                    return;
                }
            }
            else
            {//除了帅和卒外都是根据牌的大小来的
                // A lower rank number is stronger and equal ranks may trade. A rook (4) may take a
                // knight (5), because 4 > 5 is false, but a knight may not take a rook.
                if (myChessV % 10 > chessV % 10)
                {
                    AudioManager.PlayAudio("Sound/Game/ChessForbid", false);
                    return;
                }
            }
        }
        //可以吃
        if (ChessAI.GetInstance != null)
        {
            ChessAI.GetInstance.MoveChess(imRed, (byte)chessIndexX, (byte)chessIndexY, (byte)x, (byte)y);
        }
        else
        {
            ChessEnc.MoveChess(chessIndexX, chessIndexY, x, y);
        }
        CancelSelectChess();
    }

    /// <summary>
    /// True only for exactly one step along one axis. A diagonal step such as (1,1) to (2,2)
    /// returns false.
    /// </summary>
    private bool CheckDistanceNear(int sx, int sy, int dx, int dy)
    {
        return (Math.Abs(sx - dx) == 1 && sy == dy) || (Math.Abs(sy - dy) == 1 && sx == dx);
    }

    /// <summary>
    /// Hides the selection highlight; it does nothing when nothing is selected.
    /// </summary>
    private void CancelSelectChess()
    {
        if(curSelectChessIndex != 255)
        {
            chessRoot.GetChild(curSelectChessIndex).Find("Sel").GetComponent<Image>().enabled = false;
            curSelectChessIndex = 255;
        }
    }

    /// <summary>
    /// Hides the last-move markers on the source and destination cells.
    /// </summary>
    private void ClearChessFlag()
    {
        if (lastChessIndexS != 255)
        {
            chessRoot.GetChild(lastChessIndexS).Find("Last").GetComponent<Image>().enabled = false;
            lastChessIndexS = 255;
        }
        if (lastChessIndexD != 255)
        {
            chessRoot.GetChild(lastChessIndexD).Find("Last").GetComponent<Image>().enabled = false;
            lastChessIndexD = 255;
        }
    }

    /// <summary>
    /// 收到服务器消息，更新棋盘
    /// </summary>
    public void OnMoveChess(byte sx,byte sy,byte dx,byte dy)
    {
        // Markers from the previous move are cleared before this move's cells are marked.
        ClearChessFlag();
        int chessIndexS = sx + sy * MAP_X;//目前棋子的索引
        lastChessIndexS = (byte)chessIndexS;//上一个棋子的索引
        chessRoot.GetChild(chessIndexS).Find("Last").GetComponent<Image>().enabled = true;

        if (dx == 255)
        {//翻牌
            // For a flip, dy carries the revealed piece value. For example, (2, 1, 255, 15)
            // reveals a black knight at (2, 1).
            _ChessMap[sx, sy] = dy;
            Image chessImage = chessRoot.GetChild(chessIndexS).Find("Image").GetComponent<Image>();
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/Chess", dy.ToString(), (obj) =>
            { //dy记录的是替换图片的资源
                chessImage.sprite = obj as Sprite;
                chessImage.enabled = true;
            });

            AudioManager.PlayAudio("Sound/Game/ChessTurn", false);
            // Coordinates are spoken 1-based, so cell (2, 1) is read as 3, 2.
            lastActionInfo = string.Format("翻{0}，{1}{2}", sx + 1, sy + 1, GetChessName(dy));

            lastActionInfoEn = string.Format("Flip {0}, {1} {2}", sx + 1, sy + 1, GetChessNameEn(dy));
            // isRedRound still names the side that moved, because SetRound runs only at the end.
            // The speech type therefore tells the local player's own moves apart from the
            // opponent's.
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? lastActionInfoEn : lastActionInfo, isRedRound == imRed ? PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT : PlatformAdaptManage.E_TTS_TYPE.ETT_COMMON, true);
        }
        else
        {
            // The old destination value is saved before it is overwritten, so a capture can be
            // announced.
            byte koldChess = _ChessMap[dx, dy];

            int chessIndexD = dx + dy * MAP_X;//目标棋子的索引
            lastChessIndexD = (byte)chessIndexD;//上一个棋子的索引
            chessRoot.GetChild(chessIndexD).Find("Last").GetComponent<Image>().enabled = true;

            _ChessMap[dx, dy] = _ChessMap[sx, sy];
            _ChessMap[sx, sy] = 255;
            Image chessImageS = chessRoot.GetChild(chessIndexS).Find("Image").GetComponent<Image>();
            Image chessImageD = chessRoot.GetChild(chessIndexD).Find("Image").GetComponent<Image>();
            // The destination reuses the source's sprite instead of loading it again.
            chessImageD.sprite = chessImageS.sprite;
            chessImageS.enabled = false;
            chessImageD.enabled = true;

            AudioManager.PlayAudio("Sound/Game/ChessMove", false);
            if(koldChess != 255)
            {
                AudioManager.PlayAudio("Sound/Game/ChessEat", false);
            }
            string ansWerZh = null;
            string ansWerEn = null;
            // Moves run along a single axis, so only one branch applies. Horizontal moves are
            // checked first, and "up" means y increases; for example, (2, 1) to (2, 3) is spoken
            // as "Up 2".
            if (sx < dx)
            {
                ansWerZh += "右" + (dx - sx);
                ansWerEn += "Right " + (dx - sx);
            }
            else if (sx > dx)
            {
                ansWerZh += "左" + (sx - dx);
                ansWerEn += "Left " + (sx - dx);
            }
            else if (sy < dy)
            {
                ansWerZh += "上" + (dy - sy);
                ansWerEn += "Up " + (dy - sy);
            }
            else
            {
                ansWerZh += "下" + (sy - dy);
                ansWerEn += "Down " + (sy - dy);
            }
            // Indexing [1] takes the second character of the captured piece's name, dropping its
            // colour, so "黑马" becomes "马".
            lastActionInfo = string.Format("{0}，{1}{2}{3}{4}", (sx + 1), sy + 1, GetChessName(_ChessMap[dx, dy]), ansWerZh, koldChess != 255 ? "吃" + GetChessName(koldChess)[1] : null);

            lastActionInfoEn = string.Format("{0}, {1} {2} {3}{4}", (sx + 1), sy + 1, GetChessNameEn(_ChessMap[dx, dy]), ansWerEn, koldChess != 255 ? " Eat " + GetChessNameEn(koldChess) : null);
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? lastActionInfoEn : lastActionInfo, isRedRound == imRed ? PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT : PlatformAdaptManage.E_TTS_TYPE.ETT_COMMON,true);
        }

        // The turn passes to the other side and the clock restarts.
        SetRound(!isRedRound);
    }

    /// <summary>
    /// Returns null for ids with no name, including 0 (face-down) and 255 (empty).
    /// </summary>
    private string GetChessName(byte chessId)
    {
        if(chessNameDict.ContainsKey(chessId))
        {
            return chessNameDict[chessId];
        }
        return null;
    }

    private string GetChessNameEn(byte chessId)
    {
        if (chessNameDictEn.ContainsKey(chessId))
        {
            return chessNameDictEn[chessId];
        }
        return null;
    }

    public void OnGameResult(bool isRedWin)
    {
        // The local player wins when the winning colour matches imRed.
        if(isRedWin == imRed)
        {
            Msg("游戏胜利", "You Win", true);
            AudioManager.PlayAudio("Sound/Game/ChessWin", false);
        }
        else
        {
            Msg("游戏失败", "You Lose", true);
            AudioManager.PlayAudio("Sound/Game/ChessLose", false);
        }
        GameObject.Destroy(gameObject);
    }

}
