/*
 * Runs a timed 20-question quiz screen with both touch buttons and a spoken, gesture-driven menu.
 * Init wires the buttons and calls QuestionEnc.GetQuestion. OnGetQuestion takes an ActionResult
 * that fills the question, options and counters and starts a per-second countdown, which
 * UpdateAlways advances. An answer click, or the countdown reaching zero, sends the question
 * number and a choice code to QuestionEnc.ChooseAnswer. OnChooseAnswer then marks the correct
 * option green and either enables Next or, on question 20, shows the reward summary. The timeLimit
 * field is shared by all of these: while it is above zero, answers are accepted.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

public class QuestionLayer : GameBase
{
    /// <summary>
    /// Time.time of the last countdown tick; UpdateAlways compares against it so timeLimit drops by
    /// one per elapsed second.
    /// </summary>
    float timer;
    /// <summary>
    /// Seconds left on the current question. Zero means no answer is accepted: the answer buttons
    /// check it, and OnChooseAnswer forces it to zero.
    /// </summary>
    byte timeLimit;
    /// <summary>
    /// Current question number as sent in the "ID" field; the closing prompt shows 20 minus it as
    /// the count of questions left, and 20 ends the quiz.
    /// </summary>
    byte questionCout;
    /// <summary>
    /// Consecutive-correct streak from the server data, shown on the detail panel.
    /// </summary>
    byte correctCout;
    byte totalCorrectCout;
    ushort totalScore;
    /// <summary>
    /// Set in AddComponentTts; OnGetQuestion and OnChooseAnswer use it to move the spoken-menu
    /// focus, so AddComponentTts must run before those results arrive.
    /// </summary>
    int part1DetailMenuId;
    public override void Init()
    {
        // Closing asks for confirmation first. With questionCout at 5, the prompt says 15
        // questions remain.
        transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            (this as GameBase).NoJump(ScreenArea.Screen_PartI);
            CreateMakeSure(string.Format("当前活动还有{0}道题目可以作答，退出后可在活动时间内继续作答，你确定要暂时离开吗？", 20 - questionCout), () =>
            {
                // Unity's overloaded != makes this false once the object is destroyed, so a late
                // confirm after the quiz already closed (for example by GetRewardTip) does
                // nothing.
                if (this != null)
                {
                    Destroy(gameObject);
                }
            }, null, string.Format("There are still {0} questions left in the current activity. You can continue answering within the activity time after exiting. Are you sure you want to leave temporarily?", 20 - questionCout), false);
        });
        // Next has no guard of its own here; OnGetQuestion disables it and OnChooseAnswer
        // re-enables it except after the last question.
        transform.Find("QuestionBg/Next").GetComponent<Button>().onClick.AddListener(QuestionEnc.GetQuestion);
        // The four buttons send choice codes 1 to 4 for answer0 to answer3; code 0 is reserved for
        // a timed-out question. The timeLimit check ignores clicks after an answer or timeout.
        transform.Find("QuestionBg/answer0").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                QuestionEnc.ChooseAnswer(questionCout, 1);
            }
        });
        transform.Find("QuestionBg/answer1").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                QuestionEnc.ChooseAnswer(questionCout, 2);
            }
        });
        transform.Find("QuestionBg/answer2").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                QuestionEnc.ChooseAnswer(questionCout, 3);
            }
        });
        transform.Find("QuestionBg/answer3").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                QuestionEnc.ChooseAnswer(questionCout, 4);
            }
        });
        // Only the English branch overwrites these two labels; otherwise their existing text is
        // kept.
        if (UseEnglish)
        {
            transform.Find("QuestionBg/Next/Text").GetComponent<Text>().text = "Next Question";
            transform.Find("QuestionBg/tip").GetComponent<Text>().text = "Reminder: 1. The faster you answer the questions correctly, the higher the score you will receive.\n2. There is a score bonus for answering questions correctly in a row.";
        }
        // Requests the first question once all listeners are attached, so nothing arriving for it
        // can hit an unwired button.
        QuestionEnc.GetQuestion();
        // Raised for the lifetime of the quiz and lowered again in the Destroy override.
        AudioManager.IsPlayStory = true;
    }
    public override void Destroy()
    {
        AudioManager.IsPlayStory = false;
    }
    public override void UpdateAlways()
    {
        // The countdown only runs while timeLimit is above zero. With 3 seconds left it shows 2,
        // 1, then 0, and the zero tick submits code 0 exactly once. After that the guard stops
        // further ticks.
        if (timeLimit > 0 && Time.time - timer > 1f)
        {
            timeLimit--;
            transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Time Remaining: " : "剩余时间：") + timeLimit.ToString();
            // Resetting timer to the current time rather than adding one second means a slow frame
            // delays later ticks instead of making them catch up.
            timer = Time.time;
            if (timeLimit == 0)
            {
                QuestionEnc.ChooseAnswer(questionCout, 0);
            }
        }
    }
    /// <summary>
    /// Rewrites all five detail labels from the fields, in English or Chinese. The English branch
    /// returns early so the Chinese text never overwrites it.
    /// </summary>
    private void UpdateDetail()
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("QuestionBg/detail/index").GetComponent<Text>().text = "Question " + questionCout.ToString();
            transform.Find("QuestionBg/detail/correct").GetComponent<Text>().text = "Consecutive Correct: " + correctCout.ToString();
            transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text = "Total Correct: " + totalCorrectCout.ToString();
            transform.Find("QuestionBg/detail/score").GetComponent<Text>().text = "Total Score: " + totalScore.ToString();
            transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "Time Remaining: " + timeLimit.ToString();
            return;
        }
        transform.Find("QuestionBg/detail/index").GetComponent<Text>().text = "第" + questionCout.ToString() + "题";
        transform.Find("QuestionBg/detail/correct").GetComponent<Text>().text = "连续答对：" + correctCout.ToString();
        transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text = "总答对：" + totalCorrectCout.ToString();
        transform.Find("QuestionBg/detail/score").GetComponent<Text>().text = "总分：" + totalScore.ToString();
        transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "剩余时间：" + timeLimit.ToString();
    }
    /// <summary>
    /// Loads one question. The casts unbox, so each field must be boxed as exactly the cast type
    /// (byte, or ushort for TotalScore) or an InvalidCastException is thrown.
    /// </summary>
    public void OnGetQuestion(ActionResult actionResult)
    {
        questionCout = (byte)actionResult["ID"];
        timeLimit = (byte)actionResult["Time"];
        correctCout = (byte)actionResult["RightCount"];
        totalCorrectCout = (byte)actionResult["TotalRightCount"];
        totalScore = (ushort)actionResult["TotalScore"];
        string question = GlobalMethod.ParseServerString((string)actionResult["Question"]);
        transform.Find("QuestionBg/question").GetComponent<Text>().text = question;
        // Each entry fills answer0, answer1 and so on by position. More than four entries would
        // ask for a label that the lookups here never use.
        ActionResult[] array = (ActionResult[])actionResult["AnswerOptArray"];
        for (int i = 0; i < array.Length; i++)
        {
            Text text = transform.Find("QuestionBg/answer" + i.ToString() + "/Text").GetComponent<Text>();
            text.text = GlobalMethod.ParseServerString((string)array[i]["AnswerOpt"]);
            // Resets the colour because OnChooseAnswer turned the previous correct option green.
            text.color = Color.white;
        }
        UpdateDetail();
        transform.Find("QuestionBg/Next").GetComponent<Button>().interactable = false;
        // A question that arrives with no time left is submitted as unanswered at once, because
        // UpdateAlways only acts while timeLimit is above zero.
        if (timeLimit == 0)
        {
            QuestionEnc.ChooseAnswer(questionCout, 0);
        }
        else
        {
            // Index 1 matches the question element in the order AddComponentTts creates part1
            // elements: detail 0, question 1, options 2 to 5, next 6, tip 7.
            JumpToLayer(part1DetailMenuId, 1, ScreenArea.Screen_PartI, true);
        }
    }
    /// <summary>
    /// Shows the result of an answer or a timeout and decides whether the quiz continues.
    /// </summary>
    public void OnChooseAnswer(ActionResult actionResult)
    {
        correctCout = (byte)actionResult["RightCount"];
        totalCorrectCout = (byte)actionResult["TotalRightCount"];
        totalScore = (ushort)actionResult["TotalScore"];
        byte lastAnswerScore = (byte)actionResult["LastAnswerScore"];
        byte lastCorrectAnswer = (byte)actionResult["LastCorrectAnswer"];
        // Zeroing stops the countdown and makes the answer buttons ignore further clicks until the
        // next question sets a new limit.
        timeLimit = 0;
        UpdateDetail();
        // LastCorrectAnswer uses the same 1 to 4 codes as the buttons, so 3 maps to answer2. The
        // label text read here is the option text set by OnGetQuestion.
        Text text = transform.Find("QuestionBg/answer" + (lastCorrectAnswer - 1).ToString() + "/Text").GetComponent<Text>();
        text.color = Color.green;
        // A LastAnswerScore of zero is the only thing treated as a wrong answer.
        if (lastAnswerScore == 0)
        {
            Msg("回答错误，正确答案是" + text.text, "Wrong answer. The correct answer is " + text.text);
            AudioManager.PlayAudio("Sound/Game/dacuo");
        }
        else
        {
            Msg("回答正确，得分" + lastAnswerScore.ToString(), ("Correct answer. Score: " + lastAnswerScore.ToString()));
            AudioManager.PlayAudio("Sound/Game/dadui");
        }
        // Question 20 ends the quiz, so Next stays disabled and the summary coroutine takes over.
        if (questionCout == 20)
        {
            StartCoroutine(GetRewardTip());
        }
        else
        {
            transform.Find("QuestionBg/Next").GetComponent<Button>().interactable = true;
            // Moves the spoken-menu focus to index 6, the Next Question element.
            JumpToLayer(part1DetailMenuId, 6, ScreenArea.Screen_PartI, false);
        }
    }
    /// <summary>
    /// Builds the end-of-quiz reward text. The two-second wait leaves the last answer's message on
    /// screen first. If the object is destroyed during the wait, Unity stops the coroutine and no
    /// dialog appears.
    /// </summary>
    IEnumerator GetRewardTip()
    {
        yield return new WaitForSeconds(2f);
        // The reward row is chosen from the final total score; all amounts below come from that
        // row.
        short rewardId = QuestionRewardData.GetInstance.GetRewardId(totalScore);
        int pLevel = Global.GetInstance.Fairyland.RoleLv;
        StringBuilder itemContent = new StringBuilder();
        StringBuilder enItemContent = new StringBuilder();
        // Each of the three item slots is added only when its id is positive. Each adds a
        // ",name*count" fragment that is appended after the money amount.
        if (QuestionRewardData.GetInstance.GetItemID1(rewardId) > 0)
        {
            string itemName = HomeItemData.GetInstance.GetItemName(QuestionRewardData.GetInstance.GetItemID1(rewardId));
            int itemCout = QuestionRewardData.GetInstance.GetItemNumber1(rewardId);
            itemContent.AppendFormat(",{0}*{1}", itemName, itemCout);
            enItemContent.AppendFormat(", {0}*{1}", itemName, itemCout);
        }
        if (QuestionRewardData.GetInstance.GetItemID2(rewardId) > 0)
        {
            string itemName = HomeItemData.GetInstance.GetItemName(QuestionRewardData.GetInstance.GetItemID2(rewardId));
            int itemCout = QuestionRewardData.GetInstance.GetItemNumber2(rewardId);
            itemContent.AppendFormat(",{0}*{1}", itemName, itemCout);
            enItemContent.AppendFormat(", {0}*{1}", itemName, itemCout);
        }
        if (QuestionRewardData.GetInstance.GetItemID3(rewardId) > 0)
        {
            string itemName = HomeItemData.GetInstance.GetItemName(QuestionRewardData.GetInstance.GetItemID3(rewardId));
            int itemCout = QuestionRewardData.GetInstance.GetItemNumber3(rewardId);
            itemContent.AppendFormat(",{0}*{1}", itemName, itemCout);
            enItemContent.AppendFormat(", {0}*{1}", itemName, itemCout);
        }
        StringBuilder content = new StringBuilder();
        StringBuilder enContent = new StringBuilder();
        content.AppendFormat("答题结束，本阶段答题活动共回答{0}道题目，其中答对{1}题，获得分数{2}\n", questionCout, totalCorrectCout, totalScore);
        enContent.AppendFormat("Quiz finished. In this phase, you answered {0} questions, {1} correct, score {2}\n", questionCout, totalCorrectCout, totalScore);
        // Player and pet experience scale with role level plus the score. With a base of 100,
        // level 30 and score 250, the result is 100*30+250 = 3250. Practice experience and money
        // are used unscaled.
        content.AppendFormat("可获得奖励：人物经验{0}，", QuestionRewardData.GetInstance.GetPlayerExp(rewardId) * pLevel + totalScore);
        enContent.AppendFormat("Rewards: Player Exp {0}, ", QuestionRewardData.GetInstance.GetPlayerExp(rewardId) * pLevel + totalScore);
        // The pet experience line appears only when FindBattlePet returns an object.
        if (Global.GetInstance.Fairyland.FindBattlePet() != null)
        {
            content.AppendFormat("宠物经验{0}，", QuestionRewardData.GetInstance.GetPetExp(rewardId) * pLevel + totalScore);
            enContent.AppendFormat("Pet Exp {0}, ", QuestionRewardData.GetInstance.GetPetExp(rewardId) * pLevel + totalScore);
        }
        content.AppendFormat("人物修炼经验{0}，仙币{1}{2}。", QuestionRewardData.GetInstance.GetPracticeExp(rewardId), QuestionRewardData.GetInstance.GetMoney(rewardId), itemContent.ToString());
        enContent.AppendFormat("Cultivation Exp {0}, Xian Coins {1}{2}.", QuestionRewardData.GetInstance.GetPracticeExp(rewardId), QuestionRewardData.GetInstance.GetMoney(rewardId), enItemContent.ToString());
        CreateDialog(obj =>
        {
            obj.SetContent("科举考官•孔元通", content.ToString(), true, null, "Examiner Kong Yuantong", enContent.ToString());
            obj.AddOption("下次再来", null, "Come back later");
        });
        // The quiz object is removed after the dialog is requested, so the dialog must not depend
        // on this layer.
        Destroy(gameObject);
    }
    /// <summary>
    /// Builds the gesture menu on two layers. part1 holds the quiz controls in a fixed order that
    /// the JumpToLayer indexes elsewhere rely on. part2 holds the five detail statistics.
    /// </summary>
    public override void AddComponentTts()
    {
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        // Kept as a local; the callbacks below capture it, so only this method can jump into the
        // second layer.
        int part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        CreateMenuElement(this.part1DetailMenuId, "详细统计", "Detailed Statistics", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            // Activating Detailed Statistics enters the statistics layer. The down gesture, here
            // and on every part1 element, goes through the close button and its confirmation
            // prompt.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "题目", "Question", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/question").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/question"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "选项A", "Option A", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer0/Text").GetComponent<Text>().text;
            }
            // Invoking the answer button runs the same listener as a touch, so the timeLimit guard
            // in Init still applies.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer0").GetComponent<Button>().onClick.Invoke();
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer0"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "选项B", "Option B", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer1/Text").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer1").GetComponent<Button>().onClick.Invoke();
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer1"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "选项C", "Option C", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer2/Text").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer2").GetComponent<Button>().onClick.Invoke();
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer2"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "选项D", "Option D", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer3/Text").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer3").GetComponent<Button>().onClick.Invoke();
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer3"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(this.part1DetailMenuId, "下一题", "Next Question", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Button next = transform.Find("QuestionBg/Next").GetComponent<Button>();
                // onClick.Invoke calls listeners even when the button is not interactable, so this
                // check repeats the enabled state that OnGetQuestion and OnChooseAnswer maintain.
                if (next.interactable)
                {
                    next.onClick.Invoke();
                }
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/Next").GetComponent<Button>(), GesturesElementControl.GEC_NONE, null, null);
        // The tip element has no names; it only reads out the reminder text.
        CreateMenuElement(this.part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/tip").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/tip"), GesturesElementControl.GEC_NONE, null, null);
        // Each statistics element reads its label's current text, as last written by UpdateDetail
        // or UpdateAlways. The down gesture returns to the main layer instead of closing.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/index").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(this.part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/index"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/correct").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(this.part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/correct"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(this.part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/totalcorrect"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/score").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(this.part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/score"), GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/time").GetComponent<Text>().text;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(this.part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/time"), GesturesElementControl.GEC_NONE, null, null);
        // Starts focus on the first part1 element, the detail panel.
        JumpToLayer(this.part1DetailMenuId, 0, ScreenArea.Screen_PartI, false);
    }
}
