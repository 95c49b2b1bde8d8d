/*
 * Runs a dice bidding game in which the local player faces either a computer opponent (targetId 0)
 * or a remote player reached through DiceEnc. SetStartInfo deals the dice, and SetRound(true)
 * starts the turns; the local player may act only while isRedRound equals imRed. Each bid or
 * challenge is checked by the yes/no handlers and then goes to AISelect locally or to
 * DiceEnc.SendSelect remotely. OnSendSelect stores an accepted bid in lastN/lastM and passes the
 * turn, and OnGameResult ends the game by setting winner, which blocks the bid buttons.
 * AddComponentTts repeats the same controls as spoken gesture menu entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiceLayer : GameBase
{
    Text timeText;//右上角倒计时

    /// <summary>
    /// Counts down from 60 seconds and is reset by every SetRound; UpdateAlways lowers it only in
    /// games against a remote player.
    /// </summary>
    float timer = 0;//当前剩余时间
    /// <summary>
    /// Whole-second copy of timer, so the label is rewritten only when the second changes; the
    /// spoken status also reads it.
    /// </summary>
    byte curTime;//当前剩余时间(秒)

    /// <summary>
    /// Tells which side is to move; the local player acts when this equals imRed.
    /// </summary>
    bool isRedRound;//当前是否是红色选择
    bool imRed;//当前玩家是否是红色选择
    /// <summary>
    /// In a remote game these stay unset until OnGameResult reveals the opponent's dice.
    /// </summary>
    byte aiNum1;//电脑的筛子数量
    byte aiNum2;//电脑的筛子数量
    byte aiNum3;//电脑的筛子数量
    byte myNum1;//玩家的下次的筛子数量（玩家并不知道）
    byte myNum2;//玩家的下次的筛子数量（玩家并不知道）
    byte myNum3;//玩家的下次的筛子数量（玩家并不知道）

    /// <summary>
    /// A value of 0 means nothing has been bid yet; the challenge button and the spoken status both
    /// test this.
    /// </summary>
    byte lastN;//对方上次叫数的数量     
    byte lastM;//对方上次叫数的点数    

    /// <summary>
    /// The two values start at 1 and 2, so a first press of yes without picking anything bids one
    /// 2.
    /// </summary>
    byte curN = 1;//当前叫数的数量
    byte curM = 2;//当前叫数的点数
    /// <summary>
    /// Set by the n/m buttons so the shared 1–6 picker knows whether to write curN or curM.
    /// </summary>
    bool curIsN;//当前选择叫数的数量还是点数

    /// <summary>
    /// Once this is non-zero, the yes/no handlers return at once and the close button no longer
    /// asks for confirmation.
    /// </summary>
    byte winner;//0没有结束，1我赢了，2我输了

    /// <summary>
    /// Zero selects the computer opponent: the countdown is hidden and skipped, challenges are
    /// resolved locally, and SetRound starts the AI coroutine.
    /// </summary>
    uint targetId;

    public override void Init()
    {
        //关闭
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // After the game has ended the panel is destroyed directly; during play the confirm
            // dialog routes to QuitGame, which also reports a loss in a remote game.
            if (winner > 0)
            {
                Destroy(gameObject);
            }
            else
            {
                CreateMakeSure(@"你确定要退出本局游戏嘛？", QuitGame,null, @"Are you sure you want to quit this game?");
            }
        });

        timeText = transform.Find("Bg/TitleBg/Time").GetComponent<Text>();
        // Hides the countdown when targetId is still 0 at the moment Init runs.
        if (targetId == 0)
        {
            timeText.gameObject.SetActive(false);
        }

        //选择叫数
        transform.Find("Bg/Select/yes").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The checks run in order: game over, turn, face not 0, previous bid unbeatable,
            // quantity too low, then same quantity with a face not higher. Example: after a bid of
            // 3×4, the bid 3×4 is rejected, while 3×5 and 4×2 pass.
            if (winner > 0)
            {
                return;
            }
            if (isRedRound != imRed)
            {
                Msg(@"请先等待对方选择", "Please wait for the opponent to choose first");
                return;
            }
            if (curM == 0)
            {
                Msg(@"点数不能为0", "Points cannot be 0");
                return;
            }
            // Both pickers stop at 6, so once the last bid reaches 6 of 6 no higher bid exists and
            // the player can only challenge.
            if (lastN >= 6 && lastM >= 6)
            {
                Msg(@"对方叫数已经到了极限，只能选择不信", "The opponent's bid has reached the limit, you can only choose to disbelieve");
                return;
            }
            if (curN < lastN)
            {
                Msg(@"叫数的数量不能比" + lastN + "小", "The quantity of the bid cannot be less than " + lastN);
                return;
            }
            if (curN == lastN && curM <= lastM)
            {
                Msg(@"叫数的数量相同时，点数必须比" + lastM + "大", "When the quantity is the same, the points must be greater than " + lastM);
                return;
            }
            // A valid bid is resolved on the spot against the computer, or sent out with the same
            // (n, m) pair in a remote game.
            if (targetId == 0)
            {
                AISelect(curN, curM);
            }
            else
            {
                DiceEnc.SendSelect(curN, curM);
            }
        });
        transform.Find("Bg/Select/no").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (winner > 0)
            {
                return;
            }
            if (isRedRound != imRed)
            {
                Msg(@"请先等待对方选择", "Please wait for the opponent to choose first");
                return;
            }
            // A challenge needs an earlier bid to test, so it is refused while lastN is still 0.
            if (lastN == 0)
            {
                Msg(@"对方还没有叫数，只能选择相信并叫数", "The opponent hasn't bid yet, you can only choose to believe and bid");
                return;
            }
            if (targetId == 0)
            {
                // The pair (0, 0) stands for a challenge both here and in DiceEnc.SendSelect.
                AISelect(0, 0);
            }
            else
            {
                DiceEnc.SendSelect(0, 0);
            }
        });
        transform.Find("Bg/Select/n").GetComponent<Button>().onClick.AddListener(() =>
        {
            curIsN = true;
            transform.Find("SelectBg").gameObject.SetActive(true);
        });
        transform.Find("Bg/Select/m").GetComponent<Button>().onClick.AddListener(() =>
        {
            curIsN = false;
            transform.Find("SelectBg").gameObject.SetActive(true);
        });
        // idx is copied on each pass because a lambda that captured the loop variable i would see
        // its final value, 7, instead of its own button number.
        for (byte i = 1; i <= 6; i++)
        {
            byte idx = i;
            transform.Find("SelectBg/SelectNum/" + i).GetComponent<Button>().onClick.AddListener(() =>
            {
                if (curIsN)
                {
                    curN = idx;
                    transform.Find("Bg/Select/n").GetComponent<Text>().text = idx.ToString();
                    transform.Find("SelectBg").gameObject.SetActive(false);
                }
                else
                {
                    curM = idx;
                    transform.Find("Bg/Select/m").GetComponent<Text>().text = idx.ToString();
                    transform.Find("SelectBg").gameObject.SetActive(false);
                }
            });
        }
    }
    public void QuitGame()
    {
        // Unity's overloaded comparison makes this false once the object is destroyed, so a late
        // confirm callback does nothing.
        if (this != null)
        {
            if (targetId != 0)
            {
                DiceEnc.ApplyLose();
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// The parameter targetId hides the field and is cast to uint. Against the computer, n1–n3 and
    /// imred are ignored and AIGameStart deals fresh dice; red always opens through SetRound(true).
    /// </summary>
    public void SetStartInfo(string targetName, int targetId, bool imred, byte n1, byte n2, byte n3)
    {
        this.targetId = (uint)targetId;
        if (targetId == 0)
        {
            AIGameStart();
        }
        else
        {
            myNum1 = n1;
            myNum2 = n2;
            myNum3 = n3;
            imRed = imred;
        }

        transform.Find("Bg/TitleBg/TargetName").GetComponent<Text>().text = targetName;
        transform.Find("Bg/Num1").GetComponent<Text>().text = myNum1 + "  " + myNum2 + "  " + myNum3;

        if (imRed)
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? @"You bid first" : @"先手叫数");
        }
        else
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? @"Opponent bids" : @"对方叫数");
        }

        SetRound(true);
    }
    void AIGameStart()
    {
        // Random.Range with int bounds leaves out the upper bound, so each die is 1–6 and the coin
        // toss below is 0 or 1.
        aiNum1 = (byte)Random.Range(1, 7);
        aiNum2 = (byte)Random.Range(1, 7);
        aiNum3 = (byte)Random.Range(1, 7);
        myNum1 = (byte)Random.Range(1, 7);
        myNum2 = (byte)Random.Range(1, 7);
        myNum3 = (byte)Random.Range(1, 7);
        imRed = Random.Range(0, 2) == 0;
    }
    /// <summary>
    /// n == 0 means a challenge by the side whose turn it is. If fewer dice than bid match lastM,
    /// the challenger wins: for a bid of 4×5 with only 3 matches, the local player wins exactly
    /// when isRedRound == imRed. Any other n is handled as a bid from the current side.
    /// </summary>
    void AISelect(byte n, byte m)
    {
        if (n == 0)
        {
            if (GetAllNum(lastM) < lastN)
            {
                OnGameResult(isRedRound == imRed, aiNum1, aiNum2, aiNum3);
            }
            else
            {
                OnGameResult(isRedRound != imRed, aiNum1, aiNum2, aiNum3);
            }
        }
        else
        {
            OnSendSelect(isRedRound, n, m);
        }
    }
    /// <summary>
    /// Computer's turn, started by SetRound: it waits one second and then picks a bid or a
    /// challenge from weighted random rolls.
    /// </summary>
    IEnumerator AISelect()
    {
        yield return new WaitForSeconds(1);
        int n = 0;
        byte m = 0;
        if (lastN == 0)
        {
            //先手
            int rand = Random.Range(0, 100);
            // The opening face has weights of 30/25/25/10/10 percent for the faces 2 through 6.
            if (rand < 30)
            {
                m = 2;
            }
            else if (rand < 55)
            {
                m = 3;
            }
            else if (rand < 80)
            {
                m = 4;
            }
            else if (rand < 90)
            {
                m = 5;
            }
            else
            {
                m = 6;
            }

            //自己加上对方筛子
            byte num = GetAllNum(m);
            // num comes from GetAllNum, which counts the player's dice as well. The quantity is
            // then num-1, -2 or -3 (30/25/25%), num+1 (10%) or num (10%). n is an int so that
            // negative results reach the clamp; for example num 2 with a roll of 60 gives -1,
            // which becomes 1.
            rand = Random.Range(0, 100);
            if (rand < 30) //可能有差
            {
                n = num - 1;
            }
            else if (rand < 55) //可能有更差
            {
                n = num - 2;
            }
            else if (rand < 80) //可能有更差
            {
                n = num - 3;
            }
            else if (rand < 90) //可能有好
            {
                n = num + 1;
            }
            else
            {
                n = num;
            }
            //保底数字 1
            if (n < 1)
            {
                n = 1;
            }
        }
        else if (lastM == 6 && lastN >= 6)
        {
            //无解
            n = 0;
            m = 0;
        }
        else
        {
            // The chance to raise falls as the true count drops below the bid: above the bid it
            // raises the quantity 70%, raises the face 10% and challenges otherwise; equal gives
            // 40/20/40; below gives 20/10/70. When a raise is blocked because lastN or lastM is 6,
            // that roll also turns into a challenge.
            byte num = GetAllNum(lastM);
            if (num > lastN)
            {
                //已经有多了，少部分可能叫涨
                int rand = Random.Range(0, 100);
                if (rand < 70 && lastN < 6)
                {
                    n = (byte)(lastN + 1);
                    m = lastM;
                }
                else if (rand >= 70 && rand < 80 && lastM < 6)
                {
                    n = lastN;
                    // Random.Range(lastM + 1, 7) picks a face above the last one and up to 6.
                    m = (byte)Random.Range(lastM + 1, 7);
                }
                else
                {
                    n = 0;
                    m = 0;
                }
            }
            else if (num == lastN)
            {
                //刚好,还有怀疑
                int rand = Random.Range(0, 100);
                if (rand < 40 && lastN < 6)
                {
                    n = (byte)(lastN + 1);
                    m = lastM;
                }
                else if (rand >= 40 && rand < 60 && lastM < 6)
                {
                    n = lastN;
                    m = (byte)Random.Range(lastM + 1, 7);
                }
                else
                {
                    n = 0;
                    m = 0;
                }
            }
            else
            {
                //不够了，大部分可能不信
                int rand = Random.Range(0, 100);
                if (rand < 20 && lastN < 6)
                {
                    n = (byte)(lastN + 1);
                    m = lastM;
                }
                else if (rand >= 20 && rand < 30 && lastM < 6)
                {
                    n = lastN;
                    m = (byte)Random.Range(lastM + 1, 7);
                }
                else
                {
                    n = 0;
                    m = 0;
                }
            }
        }

        // Runs the computer's choice through the same resolver as a local press, so (0, 0) becomes
        // a challenge.
        AISelect((byte)n, m);
    }
    /// <summary>
    /// Counts the dice among all six that show m, with 1s counted as wild. Example: computer 1,3,5
    /// and player 3,3,6 with m = 3 gives 1,3,3,3, so 4. Each die is counted at most once, so when m
    /// is 1 only the real 1s count.
    /// </summary>
    byte GetAllNum(byte m)
    {
        byte num = 0;
        if(aiNum1 == m || aiNum1 == 1)
        {
            num++;
        }
        if (aiNum2 == m || aiNum2 == 1)
        {
            num++;
        }
        if (aiNum3 == m || aiNum3 == 1)
        {
            num++;
        }
        if (myNum1 == m || myNum1 == 1)
        {
            num++;
        }
        if (myNum2 == m || myNum2 == 1)
        {
            num++;
        }
        if (myNum3 == m || myNum3 == 1)
        {
            num++;
        }
        return num;
    }

    /// <summary>
    /// On the local turn, Show2 and the Select controls are shown; on the opponent's turn only
    /// Show1 is shown. The 60-second timer is reset either way, and in a computer game the AI
    /// coroutine starts on its turn.
    /// </summary>
    void SetRound(bool isRed)
    {
        isRedRound = isRed;
        transform.Find("Bg/Show1").gameObject.SetActive(isRed != imRed);
        transform.Find("Bg/Show2").gameObject.SetActive(isRed == imRed);
        transform.Find("Bg/Select").gameObject.SetActive(isRed == imRed);
        timer = 60;

        if (targetId == 0 && isRedRound != imRed)
        {
            StartCoroutine(AISelect());
        }
    }
    public override void UpdateAlways()
    {
        if (targetId == 0)
        {
            return;
        }
        // The timer stops at 0, and the cast to byte drops the fraction: 59.7 shows as 59.
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer = 0;
        }
        byte temp = (byte)timer;
        if (curTime != temp)
        {
            curTime = temp;
            timeText.text = curTime.ToString();
        }
    }

    //响应发送者自己的选择
    public void OnSendSelect(bool isRed, byte n, byte m)
    {
        // A bid is stored as the new lastN/lastM and shown as "n个m" in Chinese or "m * n" in
        // English. The local player's own bid goes to Show1, which SetRound then keeps visible
        // during the opponent's turn.
        if (n > 0)
        {
            lastN = n;
            lastM = m;
            string str2 = n + @"个" + m;
            string str = m + " * " + n;
            string showStr = PlatformAdaptManage.GetInstance.UseEnglish ? str : str2;
            if (isRed == imRed)
            {
                transform.Find("Bg/Show1").GetComponent<Text>().text = showStr;
            }
            else
            {
                transform.Find("Bg/Show2").GetComponent<Text>().text = showStr;
            }
            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? str : str2);

            // The turn flips from isRedRound rather than from the isRed argument.
            SetRound(!isRedRound);
        }
        else
        {
            // A challenge only triggers an announcement here; the outcome arrives through
            // OnGameResult.
            if (isRed == imRed)
            {
                PlatformAdaptManage.GetInstance.PlayQuqueTextSound(@"你选择不信", @"You choose not to believe it");
            }
            else
            {
                PlatformAdaptManage.GetInstance.PlayQuqueTextSound(@"对方选择不信", @"The other party chooses not to believe it");
            }
        }
    }

    //游戏结果
    public void OnGameResult(bool win, byte n1, byte n2, byte n3)
    {
        // Stores the revealed opponent dice so that the spoken readout and Num2 can show them; the
        // Select controls are hidden for good.
        winner = (byte)(win ? 1 : 2);
        aiNum1 = n1;
        aiNum2 = n2;
        aiNum3 = n3;

        transform.Find("Bg/Num2").GetComponent<Text>().text = n1 + "  " + n2 + "  " + n3;
        transform.Find("Bg/Select").gameObject.SetActive(false);

        if (win)
        {
            transform.Find("Bg/Victory").gameObject.SetActive(true);
            AudioManager.PlayAudio(@"Sound/Game/ChessWin");
        }
        else
        {
            transform.Find("Bg/Failed").gameObject.SetActive(true);
            AudioManager.PlayAudio(@"Sound/Game/ChessLose");
        }

        // A rematch is offered only against the computer or when IsMyHome is true; in that second
        // case the invite is sent and this panel is closed.
        if (targetId == 0 || Global.GetInstance.Fairyland.IsMyHome())
        {

            transform.Find("Bg/Next").gameObject.SetActive(true);
            transform.Find("Bg/Next").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (targetId == 0)
                {
                    DiceEnc.InviteAI();
                }
                else if (Global.GetInstance.Fairyland.IsMyHome())
                {
                    DiceEnc.InvitePlayer(targetId);
                    Msg(@"已向对方发送邀请", "Invitation sent to the opponent");

                    Destroy(gameObject);
                }
            });
        }
    }
    /// <summary>
    /// Builds the spoken menu. In 0-based order of creation, the quantity entry is fourth and the
    /// face entry fifth, which matches the 3 and 4 passed to JumpToLayer below, so reordering these
    /// calls changes that match.
    /// </summary>
    public override void AddComponentTts()
    {
        //我的点数
        CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"My points: " + myNum1 + ", " + myNum2 + ", " + myNum3 : @"我的点数：" + myNum1 + @"，" + myNum2 + @"，" + myNum3;
            }
        }, UIObject: transform.Find("Bg/Num1"));
        //对方的点数
        CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The opponent's dice stay "unknown" until winner is set, even in computer games
                // where aiNum is already rolled.
                if (winner > 0)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Opponent's points: " + aiNum1 + ", " + aiNum2 + ", " + aiNum3 : @"对方点数：" + aiNum1 + @"，" + aiNum2 + @"，" + aiNum3;
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Opponent's points: Unknown" : @"对方点数：未知";
                }
            }
        }, UIObject: transform.Find("Bg/Num2"));
        //对方的选择
        CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (lastN == 0)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"No bid yet" : @"还未叫数";
                }
                else
                {
                    // Reads the bid in the same word order as OnSendSelect shows it for each
                    // language.
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Current bid: " + lastM + " * " +lastN : @"当前叫数：" + lastN + @"个" + lastM;
                }
            }
        });
        //设置叫数数量
        int nMenu = CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Set bid quantity, current " + curN : @"设置叫数数量，当前" + curN;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Activating this entry switches the picker to quantity before its 1–6 children
                // are chosen.
                curIsN = true;
            }
        }, UIObject: transform.Find("Bg/Select/n"));
        //选择叫数数量
        for (byte i = 1; i <= 6; i++)
        {
            byte idx = i;
            CreateMenuElement(nMenu, i + @"", i + @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curN = idx;
                    transform.Find("Bg/Select/n").GetComponent<Text>().text = idx + @"";
                    JumpToLayer(0, 3);
                }
            }, UIObject: transform.Find("SelectBg/SelectNum/" + i));
        }
        //选择叫数点数
        int mMenu = CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Set bid points, current " + curM : @"设置叫数点数，当前" + curM;
            }
        }, UIObject: transform.Find("Bg/Select/m"));
        for (byte i = 1; i <= 6; i++)
        {
            byte idx = i;
            CreateMenuElement(mMenu, i + @"", i + @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curM = idx;
                    transform.Find("Bg/Select/m").GetComponent<Text>().text = idx + @"";
                    JumpToLayer(0, 4);
                }
            }, UIObject: transform.Find("SelectBg/SelectNum/" + i));
        }
        //选择相信并叫数
        CreateMainMenuElement(@"相信并叫数", @"Believe and Bid", GesturesActionType.AT_SOUNDTEXT, UIObject: transform.Find("Bg/Select/yes").GetComponent<Button>());
        //选择不信
        CreateMainMenuElement(@"不信", @"Disbelieve", GesturesActionType.AT_SOUNDTEXT, UIObject: transform.Find("Bg/Select/no").GetComponent<Button>());
        //右侧标题和总游戏时间
        CreateMainMenuElement(@"", @"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Where str stays null, the C# concatenation adds nothing, so the status is read
                // without a suffix.
                string str = null;
                if (winner > 0)
                {
                    if (targetId == 0 || Global.GetInstance.Fairyland.IsMyHome())
                    {
                        str = PlatformAdaptManage.GetInstance.UseEnglish ? @", click to continue" : @"，点击继续下一局";
                    }
                    if (winner == 1)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Game Won" + str: @"游戏胜利" + str;
                    }
                    else if (winner == 2)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Game Lost" + str: @"游戏失败" + str;
                    }
                }
                else
                {
                    if (targetId != 0)
                    {
                        str = PlatformAdaptManage.GetInstance.UseEnglish ? @", " + curTime + " seconds left" : @"，剩余" + curTime + @"秒";
                    }
                    if (isRedRound == imRed)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? @"Your turn to choose" + str :@"该你选择" + str;
                    }
                    else
                    {
                        cb.SoundString =  PlatformAdaptManage.GetInstance.UseEnglish ? @"Waiting for opponent" + str : @"等待对方选择" + str;
                    }
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // After the game ends, activating the title does the same as the Next button.
                if (winner > 0)
                {
                    if (targetId == 0)
                    {
                        DiceEnc.InviteAI();
                    }
                    else if (Global.GetInstance.Fairyland.IsMyHome())
                    {
                        DiceEnc.InvitePlayer(targetId);
                        Msg(@"已向对方发送邀请", "Invitation sent to the opponent");

                        Destroy(gameObject);
                    }
                }
            }
        }, UIObject: transform.Find("Bg/TitleBg"));
    }
}
