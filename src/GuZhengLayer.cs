/*
 * Provides a guzheng score editor. Board buttons, keyboard keys and clipboard paste append
 * characters from letters to the on-screen score text, and note characters play their sample at
 * once. Tapping the text starts or stops the Play coroutine, which walks the score with timed
 * waits. The running coroutine is kept in playTask, and while it is set every edit action returns
 * early; the rewind and fast-forward inputs move the shared field i that Play's loop reads.
 * Opening the layer stops the home scene's guzheng through JiaYuanLayer and Destroy restarts it,
 * while saving and broadcasting hand the current text to HomeLogicEnc.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GuZhengLayer : GameBase
{
    /// <summary>
    /// Slot number passed to SetGuzheng; SetText sets it, and OnSaveSuccess writes to GuZheng2 when
    /// it is 2 and to GuZheng otherwise.
    /// </summary>
    private byte index = 1;
    Text text;
    /// <summary>
    /// Copy of the score being played, used to clamp fast-forward.
    /// </summary>
    string score = string.Empty;
    /// <summary>
    /// Read position in the score during Play, kept as a field so the rewind and fast-forward
    /// handlers can move it while the coroutine is suspended.
    /// </summary>
    int i;
    public override void Init()
    {
        text = transform.Find("Text").GetComponent<Text>();
        transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(()=> 
        {
            Destroy(gameObject);
        });
        // Board buttons "Board/1" to "Board/27" map to indices 0..26 of letters; copying the loop
        // value into index makes each listener capture its own value instead of the final loop
        // value.
        for (byte i = 0; i < letters.Length; i++)
        {
            byte index = i;
            transform.Find("Board/" + (i + 1)).GetComponent<Button>().onClick.AddListener(()=> 
            {
                OnInput(index);
            });
        }
        transform.Find("Text").GetComponent<Button>().onClick.AddListener(OnPlay);
        transform.Find("Board/Delete").GetComponent<Button>().onClick.AddListener(OnDelete);
        transform.Find("Board/Save").GetComponent<Button>().onClick.AddListener(OnSave);
        transform.Find("Board/Clear").GetComponent<Button>().onClick.AddListener(OnClear);
        transform.Find("Board/Paste").GetComponent<Button>().onClick.AddListener(OnPaste);
        transform.Find("Board/Broad").GetComponent<Button>().onClick.AddListener(OnBroad);
        // Silences the home scene's guzheng while the editor is open; Destroy restarts it.
        GameObject go = GameObject.FindWithTag("3DRoot");
        if (go != null)
            go.GetComponent<JiaYuanLayer>().StopGuZheng();
    }
    /// <summary>
    /// Sets the save slot and loads an existing score into the editor text.
    /// </summary>
    public void SetText(byte index, string score)
    {
        this.index = index;
        transform.Find("Text").GetComponent<Text>().text = score;
    }
    void OnSave()
    {
        HomeLogicEnc.SetGuzheng(index, text.text);
    }
    /// <summary>
    /// Copies the saved score into the home scene's JiaYuanLayer: slot 2 goes to GuZheng2 and any
    /// other slot to GuZheng.
    /// </summary>
    public void OnSaveSuccess()
    {
        GameObject go = GameObject.FindWithTag("3DRoot");
        if (go != null)
        {
            JiaYuanLayer layer = go.GetComponent<JiaYuanLayer>();
            if (index == 2)
            {
                layer.GuZheng2 = text.text;
                return;
            }
            layer.GuZheng = text.text;
        }
    }
    void OnBroad()
    {
        // The confirmation text is given in Chinese and English. Once it is confirmed, a
        // single-line input limited to 50 characters collects the blessing, and OnSure sends the
        // current score and that text together.
        Global.GetInstance.Fairyland.UseItemPasswordSure("发送到广播频道可使所有在线玩家听到当前古筝弹奏内容，同时可以自定义50字以内的祝福文字，广播需要30仙石，你确定要继续吗？",
            (string num) =>
            {
                GameBase.CreateInputSure((InputSureLayer obj) =>
                {
                    obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish? "Please enter a blessing message within 50 characters:": "请输入一段50字以内的祝福文字：";
                    obj.Input.characterLimit = 50;
                    obj.Input.contentType = InputField.ContentType.Standard;
                    obj.Input.lineType = InputField.LineType.SingleLine;
                    obj.Input.text = "";
                    obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish? "Blessing Text" : "祝福文字";
                    obj.OnSure = () =>
                    {
                        HomeLogicEnc.GuzhengBroad(text.text, obj.Input.text);
                    };
                });
            }, false, "Sending to the broadcast channel allows all online players to hear the current Guzheng performance. You can also customize a blessing message within 50 characters. Broadcasting requires 30 Spirit Stones. Are you sure you want to continue?");
    }
    /// <summary>
    /// index is a position in letters; edits are refused while playback is running.
    /// </summary>
    void OnInput(byte index)
    {
        if (playTask != null)
            return;
        if (index < letters.Length)
        {
            text.text += letters[index];
            // Only indices below 21 have samples: the fifteen letter notes and the digits 1 to 6.
            // '_', 'P', '0', 'O', '+' and 'I' are appended silently.
            if (index < 21)
            {
                // The new character is already at the end, so the '+' prefixes sit at Length-2 and
                // Length-3. One '+' plays the sample at pitch 1.0594631 and two at 1.122462, the
                // same as Play does.
                if (text.text.Length > 1 && text.text[text.text.Length - 2] == '+')
                {
                    if (text.text.Length > 2 && text.text[text.text.Length - 3] == '+')
                        AudioManager.PlayAudio("Sound/GuZheng/" +
                            index, false, null, 0, null, (audio) =>
                            {
                                audio.pitch = (float)0.122462 + 1;
                            });
                    else
                        AudioManager.PlayAudio("Sound/GuZheng/" +
                            index, false, null, 0, null, (audio) =>
                            {
                                audio.pitch = (float)0.0594631 + 1;
                            });
                }
                else
                    AudioManager.PlayAudio("Sound/GuZheng/" + index);
            }
        }
    }
    void OnPaste()
    {
        if (playTask != null)
            return;
        // Only characters found in letters are kept, so any pasted text becomes a valid score; for
        // example "Z X,c" adds "ZX", because lowercase c is not in letters.
        string bufferTxt = PlatformAdaptManage.GetInstance.getTextFromClipboard();

        for (int i = 0; i < bufferTxt.Length; i++)
        {
            char c = bufferTxt[i];
            if (letters.IndexOf(c) >= 0)
                text.text += c;
        }
    }

    private void OnClear()
    {
        if (playTask != null)
            return;
        text.text = string.Empty;
    }

    /// <summary>
    /// Removes the last character; on an empty score it plays the edge sound instead.
    /// </summary>
    private void OnDelete()
    {
        if (playTask != null)
            return;
        if (text.text.Length > 0)
        {
            text.text = text.text.Substring(0, text.text.Length - 1);
            AudioManager.PlayAudio("Sound/System/back");
        }
        else
            AudioManager.PlayAudio("Sound/System/edge");
    }

    Coroutine playTask;
    /// <summary>
    /// Tapping the score toggles playback: it either starts Play on the current text, or stops the
    /// running coroutine and clears playTask so editing is allowed again.
    /// </summary>
    private void OnPlay()
    {
        if (playTask == null)
            playTask = StartCoroutine(Play(text.text));
        else
        {
            StopCoroutine(playTask);
            playTask = null;
        }
    }

    /// <summary>
    /// An optional first digit 1-4 sets the speed, each note waits one base beat, and modifier
    /// characters after a note change that wait.
    /// </summary>
    public IEnumerator Play(string score)
    {
        // frameSkip 1 gives the default beat of 0.625 - 0.125 = 0.5 seconds; continueSkip counts
        // how many 'I' joins in a row have had their wait removed.
        byte frameSkip = 1;
        byte continueSkip = 0;
        this.score = score;
        for (i = 0; i < this.score.Length; i++)
        {
            int t = letters.IndexOf(this.score[i]);
            // '+' is skipped here and is only read back as a pitch prefix of the following note;
            // characters outside letters are ignored.
            if (t >= 0 && this.score[i] != '+')
            {
                // A leading '1'..'4' (indices 15..18) only sets the speed: '3' gives frameSkip 3
                // and a beat of 0.625 - 0.375 = 0.25 s. Anywhere else these digits play as notes.
                if (i == 0 && t >= 15 && t <= 18)
                {
                    frameSkip = (byte)(t - 14);
                    continue;
                }
                else if (t < 21)
                {
                    if (i > 0 && score[i - 1] == '+')
                    {
                        if (i > 1 && score[i - 2] == '+')
                            AudioManager.PlayAudio("Sound/GuZheng/" + t.ToString(), false, null, 0, null, (audio) => { audio.pitch = (float)0.122462 + 1; });
                        else
                            AudioManager.PlayAudio("Sound/GuZheng/" + t.ToString(), false, null, 0, null, (audio) => { audio.pitch = (float)0.0594631 + 1; });
                    }
                    else
                        AudioManager.PlayAudio("Sound/GuZheng/" + t.ToString());
                }
                // Indices 21..26 make no sound but still reach this point, so a '0' read here acts
                // as a one-beat rest.
                float fi = (0.625f - (frameSkip * 0.125f));
                // 'O' quadruples the beat.
                if (this.score[i] == 'O')
                    fi *= 4;
                // Consumes the modifiers after the note: each '_' halves the wait, each 'P'
                // divides it by 16, and 'I' drops it so the next note sounds together. For
                // example, at speed 1 "Z__X" plays Z, waits 0.5/2/2 = 0.125 s, then plays X.
                while (i + 1 < this.score.Length)
                {
                    if (this.score[i + 1] == '_')
                    {
                        fi /= 2;
                        i++;
                    }
                    else if (this.score[i + 1] == 'P')
                    {
                        fi /= 16;
                        i++;
                    }
                    else if (this.score[i + 1] == 'I')
                    {
                        i++;
                        // At most four 'I' joins in a row are honoured; the fifth keeps its wait,
                        // so a long run of joined notes still advances in time.
                        if (continueSkip < 4)
                        {
                            continueSkip++;
                            fi = 0;
                        }
                        else
                            break;
                    }
                    else
                        break;
                }
                // A zero wait goes straight to the next character without yielding, and the join
                // counter resets only after a real wait.
                if (fi > 0)
                {
                    continueSkip = 0;
                    yield return new WaitForSeconds(fi);
                }
                else
                    continue;
            }
        }
        // Wait one frame so OnPlay has stored playTask before it is cleared here.
        yield return null;
        playTask = null;
        yield break;
    }

    /// <summary>
    /// Restarts the home scene guzheng that Init stopped.
    /// </summary>
    public override void Destroy()
    {
        GameObject go = GameObject.FindWithTag("3DRoot");
        if (go != null)
            go.GetComponent<JiaYuanLayer>().PlayGuZheng();
    }

    /// <summary>
    /// Screen-reader callback for the score text. Reading it speaks the score, or a usage hint in
    /// the active language when the score is empty; activating it toggles playback like a tap.
    /// </summary>
    void OnScoreGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if(text.text.Length == 0)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "The first character 1-4 represents playback speed. Click this focus to play. Use comma and period keys to rewind/fast forward during playback.";
                }
                else
                    cb.SoundString = "第一个字符为1到4表示播放速度，点击此焦点可播放，播放时逗号和句号键可快退快进";
            }
            else
                cb.SoundString = text.text;
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnPlay();
        }
    }

    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        // Ctrl combinations are ignored so shortcuts do not type score characters. Each key passes
        // the index of its own character in letters; for example Minus is 21 '_' and Equals is 25
        // '+'.
        if (Input.anyKeyDown && !Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.RightControl))
        {
            //字母
            if (Input.GetKeyDown(KeyCode.Z))
                OnInput(0);
            else if (Input.GetKeyDown(KeyCode.X))
                OnInput(1);
            else if (Input.GetKeyDown(KeyCode.C))
                OnInput(2);
            else if (Input.GetKeyDown(KeyCode.V))
                OnInput(3);
            else if (Input.GetKeyDown(KeyCode.B))
                OnInput(4);
            else if (Input.GetKeyDown(KeyCode.A))
                OnInput(5);
            else if (Input.GetKeyDown(KeyCode.S))
                OnInput(6);
            else if (Input.GetKeyDown(KeyCode.D))
                OnInput(7);
            else if (Input.GetKeyDown(KeyCode.F))
                OnInput(8);
            else if (Input.GetKeyDown(KeyCode.G))
                OnInput(9);
            else if (Input.GetKeyDown(KeyCode.Q))
                OnInput(10);
            else if (Input.GetKeyDown(KeyCode.W))
                OnInput(11);
            else if (Input.GetKeyDown(KeyCode.E))
                OnInput(12);
            else if (Input.GetKeyDown(KeyCode.R))
                OnInput(13);
            else if (Input.GetKeyDown(KeyCode.T))
                OnInput(14);
            else if (Input.GetKeyDown(KeyCode.Alpha1))
                OnInput(15);
            else if (Input.GetKeyDown(KeyCode.Alpha2))
                OnInput(16);
            else if (Input.GetKeyDown(KeyCode.Alpha3))
                OnInput(17);
            else if (Input.GetKeyDown(KeyCode.Alpha4))
                OnInput(18);
            else if (Input.GetKeyDown(KeyCode.Alpha5))
                OnInput(19);
            else if (Input.GetKeyDown(KeyCode.Alpha6))
                OnInput(20);
            else if (Input.GetKeyDown(KeyCode.Minus))
                OnInput(21);
            else if (Input.GetKeyDown(KeyCode.P))
                OnInput(22);
            else if (Input.GetKeyDown(KeyCode.Alpha0))
                OnInput(23);
            else if (Input.GetKeyDown(KeyCode.O))
                OnInput(24);
            else if (Input.GetKeyDown(KeyCode.Equals))
                OnInput(25);
            else if (Input.GetKeyDown(KeyCode.I))
                OnInput(26);
            else if (Input.GetKeyDown(KeyCode.Delete))
                OnDelete();
            else if (Input.GetKeyDown(KeyCode.Comma))
            {
                // Comma rewinds 10 characters by moving the shared i, clamped at 0; Play continues
                // from there after its current wait.
                i -= 10;
                if (i < 0)
                    i = 0;

            }
            else if (Input.GetKeyDown(KeyCode.Period))
            {
                // Period skips ahead 10 characters, clamped to the last index of the score being
                // played.
                i += 10;
                if (i >= score.Length)
                    i = score.Length - 1;
            }
        }
    }

    /// <summary>
    /// A two-finger left swipe does the same as Comma, and a right swipe the same as Period.
    /// </summary>
    public override void TwoFingersLeft(int nFingerClick, int nID)
    {
        base.TwoFingersLeft(nFingerClick, nID);
        i -= 10;
        if (i < 0)
            i = 0;

    }

    public override void TwoFingersRight(int nFingerClick, int nID)
    {
        base.TwoFingersRight(nFingerClick, nID);
        i += 10;
        if (i >= score.Length)
            i = score.Length - 1;
    }

    /// <summary>
    /// A character's position in this string is its code: 0..14 are letter notes, 15..20 the digits
    /// '1'..'6', 21 '_', 22 'P', 23 '0', 24 'O', 25 '+' and 26 'I'. Sample paths use this index.
    /// </summary>
    public const string letters = "ZXCVBASDFGQWERT123456_P0O+I";

    /// <summary>
    /// Registers screen-reader elements: the score text with OnScoreGesture, the first 31 Board
    /// children using their label text, and the broadcast button.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, OnScoreGesture, ScreenArea.Screen_PartI, null, text);
        for (int i = 0; i < 31; i++)
        {
            CreateMainMenuElement(transform.Find("Board").GetChild(i).Find("Text").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Board").GetChild(i).GetComponent<Button>());
        }
        CreateMainMenuElement("广播", "Broadcast", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Board/Broad").GetComponent<Button>());
    }
}
