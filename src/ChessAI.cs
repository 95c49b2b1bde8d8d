/*
 * Runs a dark-chess game, a variant of Chinese chess with face-down pieces, on an 8 by 4 board
 * between the player and a simple computer opponent, and reports every event through ChessDec.
 * Pieces are byte codes: 1 to 7 are red and 11 to 17 are black, the last digit gives the piece
 * type, and 0 marks an empty cell. _ChessMap holds the pieces and _ChessMapShow records which
 * cells are face up. The constructor shuffles the board and, if the computer is due to move first,
 * schedules it. TurnChess and MoveChess serve both sides: each checks the caller's turn, updates
 * the board, flips isRedRound and notifies ChessDec, then calls StartAI when the computer is next;
 * the delayed AIAction scores its options and feeds its choice back into those same two methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChessAI
{
    /// <summary>
    /// 玩家是不是红方
    /// </summary>
    public bool imRed;
    /// <summary>
    /// 现在是不是红方回合
    /// </summary>
    private bool isRedRound;

    /// <summary>
    /// Board size: the first index is the column (0 to 7) and the second the row (0 to 3). The 32
    /// cells match the 32 pieces, so every cell starts filled.
    /// </summary>
    private const byte MAP_X = 8, MAP_Y = 4;

    /// <summary>
    /// 棋盘信息
    /// </summary>
    public byte[,] _ChessMap = new byte[MAP_X, MAP_Y];

    /// <summary>
    /// A cell becomes true when it is flipped and never goes back to false, so a cell emptied by a
    /// move still counts as face up. This is what lets MoveChess accept moves onto empty cells.
    /// </summary>
    public bool[,] _ChessMapShow = new bool[MAP_X, MAP_Y];

    /// <summary>
    /// ChessTable's practice option sets this to a newly built game.
    /// </summary>
    public static ChessAI GetInstance { get; set; }

    /// <summary>
    /// 所有的棋子
    /// </summary>
    private byte[] _AllChess = new byte[] 
    {
        1, 2 ,2 ,3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 7, 7, 7,
        11, 12 ,12 ,13, 13, 14, 14, 15, 15, 16, 16, 17, 17, 17, 17, 17
    };

    public ChessAI()
    {
        // The integer overload of Range excludes its upper bound, so this returns 0 or 1 and the
        // player is red half the time.
        imRed = UnityEngine.Random.Range(0, 2) == 0;
        InitChessMap();
        // Red always moves first, so a player who is black waits for the computer's opening move.
        isRedRound = true;
        ActionResult result = new ActionResult();
        if (imRed)
        {
            result["RedName"] = Global.GetInstance.Fairyland.RoleName;
            result["BlackName"] = PlatformAdaptManage.GetInstance.UseEnglish ? "Dopey robot" : "傻傻的机器人";
        }
        else
        {
            result["RedName"] = PlatformAdaptManage.GetInstance.UseEnglish ? "Dopey robot" : "傻傻的机器人";
            result["BlackName"] = Global.GetInstance.Fairyland.RoleName;
        }
        ChessDec.OnStartChess(result);

        if (imRed != isRedRound)
        {
            StartAI();
        }
    }

    /// <summary>
    /// 游戏结束，胜负已分
    /// </summary>
    /// <param name="isRedWin">红方获胜？不是就是黑方获胜了</param>
    public void OnGameResult(bool isRedWin)
    {
        ActionResult result = new ActionResult();
        // The outcome is sent as a byte: 1 when red wins and 0 when black wins.
        result["IsRedWin"] = isRedWin ? (byte)1 : (byte)0;
        ChessDec.OnChessGameOver(result);
    }

    /// <summary>
    /// 初始化棋盘
    /// </summary>
    private void InitChessMap()
    {
        //放所有的棋子
        List<byte> allChess = new List<byte>();
        // Works on a copy so that dealing does not consume _AllChess.
        for (int i = 0; i < _AllChess.Length; i++)
        {
            allChess.Add(_AllChess[i]);
        }
        for (int i = 0; i < MAP_X; i++)
        {
            for (int j = 0; j < MAP_Y; j++)
            {
                // Draws without replacement, so each of the 32 cells gets a different piece from
                // the pool and the list is empty at the end.
                int index = UnityEngine.Random.Range(0, allChess.Count); // 随机取一个剩余的棋子
                _ChessMap[i, j] = allChess[index];
                allChess.RemoveAt(index);
                _ChessMapShow[i, j] = false;  // 该位置棋子显示状态变为false    
            }
        }
    }

    /// <summary>
    /// 翻开一张牌，如果其他情况导致这个牌无法翻开就返回零
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <returns></returns>
    public byte TurnChess(bool isRedPlayer, byte sx, byte sy)
    {
        // Every rejection returns 0. A successful flip never returns 0, because a face-down cell
        // still holds the piece it was dealt.
        if (isRedRound != isRedPlayer)
        {
            return 0;
        }

        if (sx >= MAP_X || sy >= MAP_Y)
        {
            return 0;
        }

        //已经翻开
        if (_ChessMapShow[sx, sy])
        {
            return 0;
        }
        _ChessMapShow[sx, sy] = true;
        // The turn is swapped before the notice is sent and before the AI check, so that check
        // sees which side moves next.
        isRedRound = !isRedRound;
        ActionResult result = new ActionResult();
        result["sx"] = sx;
        result["sy"] = sy;
        // A dx of 255 marks the action as a flip, and dy then carries the revealed piece code
        // instead of a coordinate.
        result["dx"] = (byte)255;
        result["dy"] = _ChessMap[sx, sy];
        ChessDec.OnMoveChess(result);

        if (imRed != isRedRound)
        {
            StartAI();
        }

        return _ChessMap[sx, sy];
    }

    /// <summary>
    /// 移动一张牌
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="dx"></param>
    /// <param name="dy"></param>
    /// <returns></returns>
    public bool MoveChess(bool isRedPlayer, byte sx, byte sy, byte dx, byte dy)
    {
        if (isRedRound != isRedPlayer)
        {
            return false;
        }

        if (sx >= MAP_X || sy >= MAP_Y || dx >= MAP_X || dy >= MAP_Y)
        {
            return false;
        }

        //起始位置没翻，或者目标位置没翻，则不可走
        if (!_ChessMapShow[sx, sy] || !_ChessMapShow[dx, dy])
        {
            // The destination must be face up even when it is empty. Empty cells always are,
            // because pieces only leave face-up cells.
            return false;
        }

        //起始位置和结束位置的棋子
        byte schess = _ChessMap[sx, sy], dchess = _ChessMap[dx, dy];

        //起始位置没有棋子，这步不行
        if (schess == 0)
        {
            return false;
        }

        //起始位置棋子不是起始玩家的棋子，这步不行
        if (GetChessColor(schess) != isRedPlayer)
        {
            return false;
        }


        //目标位置没棋子，则只能选择相邻格子走
        if (dchess == 0)
        {
            // A plain move goes exactly one cell along a row or column, for example from (2,1) to
            // (3,1).
            if (!CheckDistanceNear(sx, sy, dx, dy))
            {
                return false;
            }
        }
        else
        {
            //不能选自己的棋子，因为没棋子的格子已经考虑过了
            if (GetChessColor(dchess) == isRedPlayer)
            {
                return false;
            }

            // A cannon captures at any distance along a row or column when exactly one occupied
            // cell lies between it and the target. Face-down pieces also count as that screen,
            // because _ChessMap holds them. For example, a cannon at (0,0) can take a piece at
            // (3,0) if (1,0) is occupied and (2,0) is empty. If the two cells share no line, or
            // the target is adjacent, the count stays 0 and the capture is refused.
            if (schess % 10 == 6)//如果是炮，需要检查棋盘
            {
                byte countValue = 0;
                if (sx == dx)
                {
                    if (sy < dy)
                    {
                        for (int i = sy + 1; i < dy; i++)
                        {
                            if (_ChessMap[sx, i] != 0)
                            {
                                countValue++;
                            }
                        }
                    }
                    else if (sy > dy)
                    {
                        for (int i = dy + 1; i < sy; i++)
                        {
                            if (_ChessMap[sx, i] != 0)
                            {
                                countValue++;
                            }
                        }
                    }
                }
                else if (sy == dy)
                {
                    if (sx < dx)
                    {
                        for (int i = sx + 1; i < dx; i++)
                        {
                            if (_ChessMap[i, sy] != 0)
                            {
                                countValue++;
                            }
                        }
                    }
                    else if (sx > dx)
                    {
                        for (int i = dx + 1; i < sx; i++)
                        {
                            if (_ChessMap[i, sy] != 0)
                            {
                                countValue++;
                            }
                        }
                    }
                }
                if (countValue != 1)// 中间恰好隔一子才能吃
                {
                    return false;
                }
            }
            else//除了炮，其他棋子只能走相邻的格子
            {
                if (!CheckDistanceNear(sx, sy, dx, dy))
                {
                    return false;
                }
                //按照将/帅>士>相>车>马>兵/卒来,一个类型的棋子可以吃同级或更低级的棋子
                if (dchess % 10 == 1)//只有兵/卒和将/帅可以吃将/帅
                {
                    // Only a soldier (7) or a general (1) may take a general.
                    if (schess % 10 != 7 && schess % 10 != 1)
                    {
                        return false;
                    }
                }
                else if (dchess % 10 == 7)//将/帅不能吃兵/卒
                {
                    // A general cannot take a soldier, even though the general outranks it.
                    if (schess % 10 == 1)
                    {
                        return false;
                    }
                }
                else if (schess % 10 > dchess % 10)//其他类型棋子规则相同
                {
                    return false;
                }
            }
        }

        _ChessMap[sx, sy] = 0;
        //可以走到这里的情况，要么目标没棋子，要么有可以吃的棋子
        _ChessMap[dx, dy] = schess;

        // Only a capture can end the game, so the board is scanned only then.
        if (dchess != 0)
        {
            byte result = CheckGameOver();
            if (result != 0)
            {
                // On a win the method returns before the turn is swapped and before OnMoveChess is
                // sent. The final capture is reported only through OnChessGameOver.
                OnGameResult(result == 1);//一方棋子全部被吃，游戏结束
                return true;
            }
        }

        isRedRound = !isRedRound;//游戏没有分出胜负，交换行动的一方

        ActionResult result2 = new ActionResult();
        result2["sx"] = sx;
        result2["sy"] = sy;
        result2["dx"] = dx;
        result2["dy"] = dy;
        ChessDec.OnMoveChess(result2);

        if (imRed != isRedRound)
        {
            StartAI();
        }

        return true;
    }

    /// <summary>
    /// 获取棋子的颜色，true为红方，false为黑方
    /// </summary>
    /// <param name="chess"></param>
    /// <returns></returns>
    private bool GetChessColor(byte chess)
    {
        // Codes below 10 are red. An empty code of 0 would also read as red, so callers check for
        // empty before calling this.
        return chess < 10;
    }

    /// <summary>
    /// 检查两个位置是不是相邻
    /// </summary>
    /// <param name="sx"></param>
    /// <param name="sy"></param>
    /// <param name="dx"></param>
    /// <param name="dy"></param>
    /// <returns></returns>
    private bool CheckDistanceNear(byte sx, byte sy, byte dx, byte dy)
    {
        // Exactly one orthogonal step passes. A diagonal step such as (1,1) to (2,2) fails both
        // terms. The byte values are promoted to int before subtracting, so the difference cannot
        // wrap.
        return (Math.Abs(sx - dx) == 1 && sy == dy) || (Math.Abs(sy - dy) == 1 && sx == dx);
    }

    /// <summary>
    /// 查看游戏是否结束
    /// 0 ：没有找到胜利条件
    /// 1 ：红方已赢
    /// 2 ：黑方已赢
    /// </summary>
    /// <returns></returns>
    private byte CheckGameOver()
    {
        // Returns 0 as soon as both colours have been seen. Face-down pieces count, so a side with
        // unflipped pieces is never judged beaten. The method runs only after a capture, so at
        // least the capturing piece is on the board.
        bool hasRed = false, hasBlack = false;
        for (int i = 0; i < MAP_X; i++)
        {
            for (int j = 0; j < MAP_Y; j++)
            {
                byte color = _ChessMap[i, j];
                if (color != 0)
                {
                    if (color < 10)// 红方
                    {
                        if (hasBlack)
                        {
                            return 0;
                        }
                        else
                        {
                            hasRed = true;
                        }
                    }
                    else//黑方
                    {
                        if (hasRed)
                        {
                            return 0;
                        }
                        else
                        {
                            hasBlack = true;
                        }
                    }
                }
            }
        }
        if (hasRed)
        {
            return 1;
        }
        return 2;
    }

    ////////////////////////////////////机器人/////////////////////////////////////
    
    private void StartAI()
    {
        // AIAction is run later through AnimationMethod.DoInTime with an argument of 1, rather
        // than inside the player's own call.
        AnimationMethod.GetInstance.DoInTime(AIAction, 1);
    }

    /// <summary>
    /// AI行动
    /// </summary>
    private void AIAction()
    {
        // Collects every action the computer may take, each with a score; the highest score wins.
        List<ChessAction> can = new List<ChessAction>();
        for (int i = 0; i < MAP_X; i++)
        {
            for (int j = 0; j < MAP_Y; j++)
            {
                //没翻过的牌，先给个保底的翻牌选项，评分为10
                if (!_ChessMapShow[i, j])
                {
                    // A flip is recorded with dx set to 255, the same marker TurnChess uses, and a
                    // fixed score of 10.
                    can.Add(new ChessAction(i, j, 255, 0, 10));
                }
                else
                {
                    byte chess = _ChessMap[i, j];
                    if (chess == 0)
                    {
                        continue;//位置没棋子
                    }

                    // A piece whose colour matches imRed belongs to the player, so the computer
                    // skips it.
                    if ((chess < 10) == imRed)//起始不是AI的棋子，下一个
                    {
                        continue;
                    }

                    // In each direction, the first occupied cell is taken as the screen and the
                    // next occupied cell as the target. The scan stops at the target whether or
                    // not it qualifies, which means face-down or friendly pieces block the shot.
                    if (chess % 10 == 6)// 如果是炮
                    {
                        bool findChess = false;     //是否已经隔了一个棋子
                        for (int x = i - 1; x >= 0; x--)//西边
                        {
                            if (_ChessMap[x, j] != 0)// 该方向有棋子
                            {
                                if (findChess) // 已经隔了一个棋子，这个就是目标
                                {
                                    //目标需要已翻开且是对方棋子
                                    if (_ChessMapShow[x, j] && GetChessColor(chess) != GetChessColor(_ChessMap[x, j]))
                                    {
                                        can.Add(new ChessAction(i, j, x, j, GetEatScore(_ChessMap[x, j])));
                                    }
                                    break;
                                }
                                else// 第一个棋子作为炮架，继续循环
                                {
                                    findChess = true;
                                }
                            }
                        }
                        findChess = false;
                        for (int x = i + 1; x < MAP_X; x++)//东边
                        {
                            if (_ChessMap[x, j] != 0)
                            {
                                if (findChess)
                                {
                                    if (_ChessMapShow[x, j] && GetChessColor(chess) != GetChessColor(_ChessMap[x, j]))
                                    {
                                        can.Add(new ChessAction(i, j, x, j, GetEatScore(_ChessMap[x, j])));
                                    }
                                    break;
                                }
                                else
                                {
                                    findChess = true;
                                }
                            }
                        }
                        findChess = false;
                        for (int y = j - 1; y >= 0; y--)//北边
                        {
                            if (_ChessMap[i, y] != 0)
                            {
                                if (findChess)
                                {
                                    if (_ChessMapShow[i, y] && GetChessColor(chess) != GetChessColor(_ChessMap[i, y]))
                                    {
                                        can.Add(new ChessAction(i, j, i, y, GetEatScore(_ChessMap[i, y])));
                                    }
                                    break;
                                }
                                else
                                {
                                    findChess = true;
                                }
                            }
                        }
                        findChess = false;
                        for (int y = j + 1; y < MAP_Y; y++)//南边
                        {
                            if (_ChessMap[i, y] != 0)
                            {
                                if (findChess)
                                {
                                    if (_ChessMapShow[i, y] && GetChessColor(chess) != GetChessColor(_ChessMap[i, y]))
                                    {
                                        can.Add(new ChessAction(i, j, i, y, GetEatScore(_ChessMap[i, y])));
                                    }
                                    break;
                                }
                                else
                                {
                                    findChess = true;
                                }
                            }
                        }
                    }

                    //相邻的点能否走
                    if (i > 0 && _ChessMapShow[i - 1, j])
                    {
                        byte dChess = _ChessMap[i - 1, j];
                        if (dChess == 0 || CanEat(chess, dChess))// 无子或可以吃子
                        {
                            can.Add(new ChessAction(i, j, i - 1, j, GetEatScore(dChess)));
                        }
                    }
                    if (i < (MAP_X - 1) && _ChessMapShow[i + 1, j])
                    {
                        byte dChess = _ChessMap[i + 1, j];
                        if (dChess == 0 || CanEat(chess, dChess))
                        {
                            can.Add(new ChessAction(i, j, i + 1, j, GetEatScore(dChess)));
                        }
                    }
                    if (j > 0 && _ChessMapShow[i, j - 1])
                    {
                        byte dChess = _ChessMap[i, j - 1];
                        if (dChess == 0 || CanEat(chess, dChess))
                        {
                            can.Add(new ChessAction(i, j, i, j - 1, GetEatScore(dChess)));
                        }
                    }
                    if (j < (MAP_Y - 1) && _ChessMapShow[i, j + 1])
                    {
                        byte dChess = _ChessMap[i, j + 1];
                        if (dChess == 0 || CanEat(chess, dChess))
                        {
                            can.Add(new ChessAction(i, j, i, j + 1, GetEatScore(dChess)));
                        }
                    }
                }
            }
        }

        //AI没棋子可走，判定AI输了
        if (can.Count == 0)
        {
            // OnGameResult takes the winner's colour as "is red", so passing imRed declares the
            // player the winner.
            OnGameResult(imRed);
            return;
        }

        // This is the highest score on offer. For example, capturing a general (80) beats
        // capturing a cannon (72), which beats any flip or plain step (10).
        ushort maxRate = can.OrderByDescending(x => x.rate).ToList()[0].rate;// 得到当前棋局下最大的走棋分值
        can = can.Where(x => x.rate == maxRate).ToList(); // 筛选出分值最高的动作集
        // When several actions share the top score, one is chosen at random.
        ChessAction action = can[UnityEngine.Random.Range(0, can.Count)];// 从该动作集中随机取一个动作
        if (action.dx == 255)
        {
            // The computer acts as !imRed through the same checked methods as the player. Each
            // successful action hands the turn back to the player, so StartAI is not triggered
            // again.
            TurnChess(!imRed, action.sx, action.sy);
        }
        else
        {
            MoveChess(!imRed, action.sx, action.sy, action.dx, action.dy);
        }
    }

    /// <summary>
    /// 计算相邻的两个棋子能不能吃子，炮隔子吃的情况不在这里考虑
    /// </summary>
    /// <param name="schess"></param>
    /// <param name="dchess"></param>
    /// <returns></returns>
    private bool CanEat(byte schess, byte dchess)
    {
        // Applies the same rank rules as MoveChess's adjacent-capture branch, so the computer only
        // proposes captures that MoveChess will accept.
        if (GetChessColor(schess) == GetChessColor(dchess))
        {
            return false;
        }
        if (schess % 10 == 6)
        {
            return false;// 炮不能吃相邻的棋子
        }

        if (schess % 10 == 1)
        {
            // 将/帅不能吃兵/卒，其他都可以
            return dchess % 10 != 7;
        }
        else if (dchess % 10 == 1)
        {
            // Only a soldier or a general may take a general.
            return schess % 10 == 7 || schess % 10 == 1;
        }
        else
        {
            return schess % 10 <= dchess % 10;
        }
    }

    /// <summary>
    /// 得到吃子的评分
    /// </summary>
    /// <param name="chess"></param>
    /// <returns></returns>
    private byte GetEatScore(byte chess)
    {
        // Scores by the type of the captured piece. A cannon (72) falls between the advisor (75)
        // and the elephant (70). An empty cell, whose code 0 gives 0 % 10 = 0, takes the default
        // of 10.
        switch (chess % 10)
        {
            case 1:
                return 80;
            case 2:
                return 75;
            case 3:
                return 70;
            case 4:
                return 65;
            case 5:
                return 60;
            case 6:
                return 72;
            case 7:
                return 55;
            default:
                return 10;
        }
    }

    /// <summary>
    /// AI的动作
    /// </summary>
    public class ChessAction
    {
        /// <summary>
        /// These are board coordinates stored as bytes. A dx of 255 marks a flip rather than a
        /// move.
        /// </summary>
        public byte sx, sy, dx, dy;
        public byte rate;
        public ChessAction(int sx, int sy, int dx, int dy, byte rate)
        {
            this.sx = (byte)sx;
            this.sy = (byte)sy;
            this.dx = (byte)dx;
            this.dy = (byte)dy;
            this.rate = rate;
        }
    }
}
