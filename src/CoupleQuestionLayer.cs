/*
 * Runs a ten-question couple quiz screen in which both partners pick one of three answers, and the
 * number of matching picks is shown as the score. Server results arrive in two ways. GetQuestion
 * fills in the question and the shuffled answer labels, and OnChooseAnswer records each side's
 * pick and shows the choice markers. Picks go out through QuestionEnc.ChooseCoupleAnswer as
 * 1-based positions in answerArray, never as label slots. UpdateAlways runs a countdown that
 * submits a random pick when time runs out, and AddComponentTts exposes the same labels and
 * buttons as spoken gesture menus.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CoupleQuestionLayer : GameBase
{
    /// <summary>
    /// Time.time of the last countdown tick; UpdateAlways waits until more than one second has
    /// passed since this value.
    /// </summary>
    private float timer;
    /// <summary>
    /// Countdown taken from the server's lastTime. The displayed time is this value minus 2, and
    /// counting stops once it reaches 2.
    /// </summary>
    private byte timeLimit;
    /// <summary>
    /// Current question number from the server. Reaching 10 triggers the final scoring, and the
    /// close prompt shows 10 minus this as the number left.
    /// </summary>
    private byte questionCout;
    private byte id;
    /// <summary>
    /// Picks are 1-based indexes into answerArray, with 0 meaning no pick yet. Which of the two
    /// fields belongs to the local player depends on the parity of the role.
    /// </summary>
    private byte HusbandAnswer;
    private byte WifeAnswer;
    /// <summary>
    /// Answer texts in data order for the current question. The labels show them shuffled, so a
    /// label slot and an answer index usually differ.
    /// </summary>
    private string[] answerArray;
    private byte totalCorrectCout;
    /// <summary>
    /// Kept so that OnGetQuestion can return gesture focus to the first menu whenever a new
    /// question arrives.
    /// </summary>
    private int part1DetailMenuId;

    /// <summary>
    /// An odd MyRole maps the local player to HusbandAnswer, an even one to WifeAnswer. A nonzero
    /// argument stores the pick before returning it, and the default 0 only reads, so this method
    /// can never clear a pick.
    /// </summary>
    private byte GetMyAnswer(byte answer = 0)
    {
        if (Global.GetInstance.Fairyland.MyRole % 2 == 1)
        {
            if (answer != 0)
            {
                HusbandAnswer = answer;
            }
            return HusbandAnswer;
        }
        else
        {
            if (answer != 0)
            {
                WifeAnswer = answer;
            }
            return WifeAnswer;
        }
    }

    /// <summary>
    /// Mirror of GetMyAnswer for the partner: an odd role reads or writes WifeAnswer, an even role
    /// HusbandAnswer.
    /// </summary>
    private byte GetCoupleAnswer(byte answer = 0)
    {
        if (Global.GetInstance.Fairyland.MyRole % 2 == 1)
        {
            if (answer != 0)
            {
                WifeAnswer = answer;
            }
            return WifeAnswer;
        }
        else
        {
            if (answer != 0)
            {
                HusbandAnswer = answer;
            }
            return HusbandAnswer;
        }
    }

    public override void Init()
    {
        transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            NoJump(ScreenArea.Screen_PartI);
            // The remaining count assumes ten questions; on question 3, for example, the prompt
            // says 7 are left.
            CreateMakeSure(string.Format("默契考验还有{0}道题目可以作答，你确定要暂时离开吗？", 10 - questionCout), () =>
            {
                // Unity's overloaded null check skips a layer that was already destroyed while the
                // prompt was open. Otherwise it sends 0, the no-answer value, and destroys the
                // layer.
                if (this != null)
                {
                    QuestionEnc.ChooseCoupleAnswer(0);
                    Destroy(gameObject);
                }
            }, null, string.Format("There are {0} questions left in the Tacit Understanding Test. Are you sure you want to leave temporarily?", 10 - questionCout));
        });
        // Each answer button sends the answerArray position of its label text rather than its slot
        // number, because the labels are shuffled. A second pick for the same question is refused
        // locally and a message is shown.
        transform.Find("QuestionBg/answer0").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                if (GetMyAnswer()==0)
                {
                    QuestionEnc.ChooseCoupleAnswer(GetAnswerIndex(transform.Find("QuestionBg/answer0/Text").GetComponent<Text>().text));
                }
                else
                {
                    Msg("不要重复选择答案", "Do not select the answer repeatedly");
                }
            }
        });
        transform.Find("QuestionBg/answer1").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                if (GetMyAnswer() == 0)
                {
                    QuestionEnc.ChooseCoupleAnswer(GetAnswerIndex(transform.Find("QuestionBg/answer1/Text").GetComponent<Text>().text));
                }
                else
                {
                    Msg("不要重复选择答案", "Do not select the answer repeatedly");
                }
            }
        });
        transform.Find("QuestionBg/answer2").GetComponent<Button>().onClick.AddListener(() =>
        {
            if (timeLimit > 0)
            {
                if (GetMyAnswer() == 0)
                {
                    QuestionEnc.ChooseCoupleAnswer(GetAnswerIndex(transform.Find("QuestionBg/answer2/Text").GetComponent<Text>().text));
                }
                else
                {
                    Msg("不要重复选择答案", "Do not select the answer repeatedly");
                }
            }
        });
        // Set for the layer's lifetime; Destroy sets it back to false.
        AudioManager.IsPlayStory = true;
    }

    public override void Destroy()
    {
        AudioManager.IsPlayStory = false;
    }

    public override void UpdateAlways()
    {
        // Example: if lastTime is 12, the display starts at 10 and drops by one roughly each
        // second until timeLimit is 2 and the display shows 0.
        if (timeLimit > 2 && Time.time - timer > 1)
        {
            timeLimit--;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "Time Left: " + (timeLimit - 2).ToString();
            }
            else
            {
                transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "剩余时间：" + (timeLimit - 2).ToString();
            }
            timer = Time.time;
            if (timeLimit - 2 == 0)
            {
                // Random.Range with ints excludes the upper bound, so this sends 1, 2 or 3.
                // Because timeLimit then stays at 2, this runs only once per question.
                QuestionEnc.ChooseCoupleAnswer((byte)Random.Range(1, 4));
            }
        }
    }

    /// <summary>
    /// Rewrites the three status labels from the fields, using the same minus-2 offset for time as
    /// UpdateAlways.
    /// </summary>
    private void UpdateDetail()
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("QuestionBg/detail/index").GetComponent<Text>().text = "Question No. " + questionCout.ToString();
            transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text = "Tacit understanding: " + totalCorrectCout.ToString();
            transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "Time Left: " + (timeLimit - 2).ToString();
        }
        else
        {
            transform.Find("QuestionBg/detail/index").GetComponent<Text>().text = "第" + questionCout.ToString() + "题";
            transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text = "默契度：" + totalCorrectCout.ToString();
            transform.Find("QuestionBg/detail/time").GetComponent<Text>().text = "剩余时间：" + (timeLimit - 2).ToString();
        }
    }

    /// <summary>
    /// i is a label slot from 0 to 2, not an answer index.
    /// </summary>
    private void ShowMyChoose(int i)
    {
        transform.Find("QuestionBg/answer" + i + "/My").gameObject.SetActive(true);
    }

    private void ShowOtherChoose()
    {
        // The partner's 1-based pick is converted to the label slot that shows that text. This
        // must only run once the partner has answered, because GetAnswerStr indexes answer minus
        // 1.
        transform.Find("QuestionBg/answer" + GetAnswerStr(GetCoupleAnswer()) + "/Other").gameObject.SetActive(true);
    }

    private void HideChoose()
    {
        // Clears both markers on all three slots, so no marker from the previous question stays
        // visible.
        for (int i = 0; i < 3; i++)
        {
            transform.Find("QuestionBg/answer" + i + "/My").gameObject.SetActive(false);
            transform.Find("QuestionBg/answer" + i + "/Other").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps each position with a random position from the whole array. It shuffles the passed
    /// array in place and returns the same reference.
    /// </summary>
    public int[] GetRandomNum(int[] num)
    {
        for (int i = 0; i < num.Length; i++)
        {
            int temp = num[i];
            int randomIndex = Random.Range(0, num.Length);
            num[i] = num[randomIndex];
            num[randomIndex] = temp;
        }
        return num;
    }

    public void GetQuestion(ActionResult actionResult)
    {
        // Runs as a coroutine so that OnGetQuestion can delay before showing later questions.
        StartCoroutine(OnGetQuestion(actionResult));
    }

    /// <summary>
    /// The first question appears at once. Later ones wait 2 seconds so the previous question's
    /// markers and messages stay visible.
    /// </summary>
    bool isfrist = true;
    public IEnumerator OnGetQuestion(ActionResult actionResult)
    {
        if (isfrist)
        {
            isfrist = false;
        }
        else
        {
            yield return new WaitForSeconds(2);
        }
        HideChoose();
        // Every field is replaced from the server, including both picks, the score and the time,
        // so no local pick carries over into the next question.
        questionCout = (byte)actionResult["NoQuestion"];
        id = (byte)actionResult["QuestionID"];
        HusbandAnswer = (byte)actionResult["HusbandAnswer"];
        WifeAnswer = (byte)actionResult["WifeAnswer"];
        totalCorrectCout = (byte)actionResult["BingoCount"];
        timeLimit = (byte)actionResult["lastTime"];
        transform.Find("QuestionBg/question").GetComponent<Text>().text = CoupleQuestionData.GetInstance.GetSubject(id);
        // Example: if the shuffle yields {2,0,1}, slot 0 shows answerArray[2], slot 1 shows
        // answerArray[0] and slot 2 shows answerArray[1].
        int[] num = new int[] { 0, 1, 2 };
        num = GetRandomNum(num);
        answerArray = CoupleQuestionData.GetInstance.GetAnswer(id);
        for (int i = 0; i < 3; i++)
        {
            Text text = transform.Find("QuestionBg/answer" + i + "/Text").GetComponent<Text>();
            text.text = answerArray[num[i]];
            // Resets the label colour for the new question.
            text.color = Color.white;
        }
        UpdateDetail();
        // Moves gesture focus back to the first menu so that the new question can be read out.
        JumpToLayer(part1DetailMenuId, 1, ScreenArea.Screen_PartI, true);
        yield return null;
    }

    /// <summary>
    /// Maps a label's text back to its 1-based position in answerArray, for example "B" in
    /// {"A","B","C"} gives 2. It returns 0 when no text matches, and if texts repeat, the last
    /// match wins.
    /// </summary>
    private byte GetAnswerIndex(string answer)
    {
        byte index = 0;
        for (byte i = 0; i < answerArray.Length; i++)
        {
            if (answer == answerArray[i])
            {
                index = (byte)(i + 1);
            }
        }
        return index;
    }

    /// <summary>
    /// The reverse of GetAnswerIndex: it finds the label slot showing answerArray[answer - 1]. With
    /// the {2,0,1} shuffle above, answer 1 gives slot 1. The answer must be between 1 and the array
    /// length, and the method returns 0 when no label matches.
    /// </summary>
    private byte GetAnswerStr(int answer)
    {
        byte index = 0;
        for (byte i = 0; i < 3; i++)
        {
            if (answerArray[answer - 1] == transform.Find("QuestionBg/answer" + i + "/Text").GetComponent<Text>().text)
            {
                index = i;
            }
        }
        return index;
    }

    /// <summary>
    /// Type 0 closes the layer, type 1 carries the local player's pick and type 2 the partner's.
    /// The partner's pick is shown only once the local pick is also known, whichever of the two
    /// arrives first.
    /// </summary>
    public void OnChooseAnswer(ActionResult actionResult)
    {
        byte answer = (byte)actionResult["Answer"];
        byte type = (byte)actionResult["Type"];
        if (type == 0)
        {
            Destroy(gameObject);
        }
        else if (type == 1)
        {
            GetMyAnswer(answer);
            if (GetMyAnswer()!=0)
            {
                ShowMyChoose(GetAnswerStr(GetMyAnswer()));
                if (GetCoupleAnswer()!=0)
                {
                    ShowOtherChoose();
                    Msg(string.Format("对方选择了{0}", answerArray[GetCoupleAnswer() - 1]),
                    string.Format("The other party chose {0}", answerArray[GetCoupleAnswer() - 1]));
                }
            }
        }
        else if (type == 2)
        {
            GetCoupleAnswer(answer);
            if (GetMyAnswer()!=0&&GetCoupleAnswer()!=0)
            {
                ShowOtherChoose();
                Msg(string.Format("对方选择了{0}", answerArray[GetCoupleAnswer() - 1]),
                string.Format("The other party chose {0}", answerArray[GetCoupleAnswer() - 1]));
            }
        }
        // After the last question no further BingoCount arrives through OnGetQuestion, so the
        // final match is added to the score here before the summary is shown.
        if (questionCout == 10&&GetMyAnswer()!=0&&GetCoupleAnswer()!=0)
        {
            if (GetMyAnswer()==GetCoupleAnswer())
            {
                totalCorrectCout += 1;
            }
            StartCoroutine(GetRewardTip());
        }
    }

    /// <summary>
    /// Waits 2 seconds so the final reveal stays visible. It then shows the summary, where the same
    /// score fills both the understanding and intimacy values, and destroys the layer.
    /// </summary>
    IEnumerator GetRewardTip()
    {
        yield return new WaitForSeconds(2);
        CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent("红娘", string.Format("默契考验结束，默契度{0}，增加亲密度{0}，获得情缘果1个", totalCorrectCout), true, null,
                    "Matchmaker", string.Format("The Tacit Understanding Test is over. Tacit Understanding {0}, Intimacy increased by {0}, obtained 1 Love Fruit.", totalCorrectCout));
            obj.AddOption("下次再来", null, "Come back next time");
        });
        Destroy(gameObject);
    }

    /// <summary>
    /// Builds two gesture menus over the same UI. The first covers details, question and options,
    /// and the second covers the three status labels; each item is tied to the transform it reads.
    /// </summary>
    public override void AddComponentTts()
    {
        // Kept local because only the callbacks below need it, and they capture it.
        int part2DetailMenuId;
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // The function action enters the status menu. The down action on any item of the first
        // menu presses the close button, which brings up the leave prompt.
        CreateMenuElement(part1DetailMenuId, "详细统计", "Detailed Statistics", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail"));
        CreateMenuElement(part1DetailMenuId, "题目", "Question", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            // The label is read when the callback runs, so the spoken text always follows the
            // current question.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/question").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/question"));
        CreateMenuElement(part1DetailMenuId, "选项A", "Option A", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer0/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking the button's own onClick means spoken selection goes through the same
                // time and duplicate-pick checks as a tap.
                transform.Find("QuestionBg/answer0").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer0"));
        CreateMenuElement(part1DetailMenuId, "选项B", "Option B", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer1/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer1").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer1"));
        CreateMenuElement(part1DetailMenuId, "选项C", "Option C", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/answer2/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("QuestionBg/answer2").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                transform.Find("QuestionBg/closeBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/answer2"));
        // The status items speak their labels, and the down action returns to the first menu.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/index").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/index"));
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/totalcorrect").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/totalcorrect"));
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("QuestionBg/detail/time").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("QuestionBg/detail/time"));
        // Starts gesture navigation on the first menu.
        JumpToLayer(part1DetailMenuId, 1, ScreenArea.Screen_PartI, true);
    }
}
