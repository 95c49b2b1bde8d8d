/*
 * Drives an on-screen announcement layer: pop-up messages that stack upward and vanish after a
 * while, a queued scrolling ticker that can also start music or a note sequence, a timed
 * region-name label, and a hover tooltip that hides itself. PlayMsg clones a hidden template and
 * hands it to BigSizeAction, which pushes older messages up through the shared msgList targets
 * that each MoveMsgAction follows. PlayBroad fills broadList and starts PlayBroadAction only while
 * the ticker background is hidden, so a single coroutine drains the queue. PlayDetail and
 * HideDetailAction share hideTime as a countdown that later calls refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BroadController : MonoBehaviour
{
    /// <summary>
    /// Pending ticker texts; index 0 is played next, so an inserted item jumps ahead of everything
    /// already queued.
    /// </summary>
    private List<string> broadList;

    /// <summary>
    /// Target local position for each live pop-up message; BigSizeAction raises these targets and
    /// each MoveMsgAction moves its message toward its own entry.
    /// </summary>
    private Dictionary<Transform, Vector3> msgList;

    private void Start()
    {
        broadList = new List<string>();

        msgList = new Dictionary<Transform, Vector3>();
    }

    public void PlayMsg(string text, bool isPlayTts = true)
    {
        // The "Msg" child is a template; a clone is made under this transform and activated, while
        // the template itself is left as it is.
        var msg = Instantiate(transform.Find("Msg").gameObject, transform);
        msg.SetActive(true);
        msg.GetComponentInChildren<Text>().text = text;
        // Passing false shows the message without sending it to speech.
        if (isPlayTts)
        {
            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(text)), PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT);
        }
        StartCoroutine(BigSizeAction(msg.transform));
    }

    private IEnumerator BigSizeAction(Transform msg)
    {
        // Waits until the end of the frame before the new message's sizeDelta is read for its
        // height.
        yield return new WaitForEndOfFrame();
        if (msgList.Count > 0)
        {
            // Keys are copied to an array first because assigning through the indexer while
            // enumerating Keys would invalidate the enumerator.
            var keys = new Transform[msgList.Count];
            msgList.Keys.CopyTo(keys,0);
            for (int i = 0; i < keys.Length; i++)
            {
                // Each clone starts at the template's local position y, so with 40-high messages
                // the first one's target moves from y to y+45 when a second arrives and to y+90
                // when a third arrives.
                msgList[keys[i]] += new Vector3(0,msg.GetComponent<RectTransform>().sizeDelta.y+5, 0);
            }
        }
        // The new message's own spot becomes its target, so it stays put while the older ones
        // slide up.
        msgList[msg] = msg.localPosition;

        StartCoroutine(MoveMsgAction(msg));

        var perSize = new Vector3(0.05f, 0.05f, 0);
        // Grows 0.05 per axis each frame until x reaches 1; from a scale of 0 this takes 20
        // frames, and z is left unchanged.
        while (msg.localScale.x < 1)
        {
            msg.localScale += perSize;
            yield return null;
        }
        // The message stays at full size for 2 seconds after growing, then it is removed and
        // destroyed.
        yield return new WaitForSeconds(2);
        // Removal stops MoveMsgAction's lookups: Destroy takes effect only at the end of the frame,
        // so msg is not yet null when it next runs.
        msgList.Remove(msg);
        Destroy(msg.gameObject);
    }

    private IEnumerator MoveMsgAction(Transform msg)
    {
        // The outer loop keeps the coroutine alive until the object is destroyed, so a target that
        // a later message raises is still followed.
        while (msg != null)
        {
            // The key check must come before the lookup: once the message is removed, msgList no
            // longer holds it.
            while (msgList.ContainsKey(msg) && msg.localPosition.y != msgList[msg].y)
            {
                // Moves at most 5 units per frame, so the sliding speed depends on frame rate.
                msg.localPosition = Vector3.MoveTowards(msg.localPosition, msgList[msg], 5);
                yield return null;
            }
            yield return null;
        }
    }

    public void PlayAudio()
    {
        AudioManager.PlayAudio("Sound/Game/guangboxiaoxi", false);
    }

    public void PlayBroad(string text, bool isInsert = false)
    {
		text = text.Replace("\n","："); //这样做法显得没那么突兀
        if (isInsert)
        {
            broadList.Insert(0, text);
        }
        else
        {
            broadList.Add(text);
        }
        // PlayBroadAction activates the background before its first yield, so a second call in the
        // same frame already sees it active and only queues its text.
        if (!transform.Find("BroadBg").gameObject.activeInHierarchy)
        {
            StartCoroutine(PlayBroadAction());
        }
    }

    private IEnumerator PlayBroadAction()
    {
        transform.Find("BroadBg").gameObject.SetActive(true);
        while (broadList.Count > 0)
        {
            var broad = transform.Find("BroadBg/Broad").GetComponent<RectTransform>();

            if (broadList[0].Contains("@BGM = "))
            {
                // The marker becomes a newline and the text is split on it; PlayBroad has already
                // replaced real newlines, so "Hello@BGM = :QW" splits into "Hello" and ":QW". A
                // leading ':' marks a note string for PlayGuzheng, and anything else names a clip
                // under Sound/Wish.
                var msgArray = broadList[0].Replace("@BGM = ", "\n").Split('\n');
                var guzhengScore = msgArray[1];
                if (guzhengScore.StartsWith(":"))
				{
					StartCoroutine(PlayGuzheng(guzhengScore.Remove(0, 1)));
				}
                else
				{
                    AudioManager.PlayAudio("Sound/Wish/"+ guzhengScore, false);
				}
                // The queued entry is replaced by the text before the marker, so only that part is
                // shown and spoken.
                broadList[0] = msgArray[0];
            }
            else
            {
                // Plain announcements play the notification sound instead of music.
                AudioManager.PlayAudio("Sound/Game/guangboxiaoxi", false);
            }

            broad.GetComponent<Text>().text = broadList[0];
            
            var chatJyLayer = GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy");
            // When the ChatJy layer exists, it receives the text; otherwise the text goes to the
            // platform TTS queue.
            if (chatJyLayer != null)
            {
                chatJyLayer.GetComponent<ChatJyLayer>().PlayAutoSpeakMsg(GlobalMethod.GetRichTextString(broadList[0]), false);
            }
            else
            {
                PlatformAdaptManage.GetInstance.PlayQuqueTextSound(GlobalMethod.GetRichTextString(broadList[0]), PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT);
            }

            // The entry is removed before scrolling starts, so an item inserted at index 0 during
            // the scroll plays next.
            broadList.RemoveAt(0);
            broad.localPosition = new Vector3();
            // One frame passes after the text is set before sizeDelta is read for the end point.
            yield return null;
            // The end point is the screen width plus the text's own width left of the start, so
            // the text fully leaves the screen; at 2 units per frame, a 1920-wide screen and
            // 400-wide text take 1160 frames.
            Vector3 dest = new Vector3(-Screen.width - broad.sizeDelta.x, 0, 0);
            while (broad.localPosition != dest)
            {
                broad.localPosition =
                    Vector3.MoveTowards(broad.localPosition, dest, 2);
                yield return null;
            }
        }
        // Hiding the background lets the next PlayBroad start a new drain.
        transform.Find("BroadBg").gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays a note string one character at a time, waiting between notes; each character is looked
    /// up by its index in the fixed character string, and characters not found there are skipped.
    /// </summary>
    public IEnumerator PlayGuzheng(string score)
	{
        byte outerScore = 1, t_beat = 0;
        for (int i = 0; i < score.Length; i++)
        {
			int soundCode = "ZXCVBASDFGQWERT123456_P0O+I".IndexOf(score[i]);
			// '+' only acts as a prefix for the following note, so it neither plays nor waits.
			if (soundCode < 0 || score[i] == '+')
			{
				continue;
			}
			// Only as the first character, index 15 to 18 (the characters '1' to '4') sets
			// outerScore to 1 to 4, which sets the base gap between notes.
			if (i == 0 && soundCode >= 15 && soundCode <= 18)
			{
				outerScore = (byte)(soundCode - 14); 
				continue;
			}
			// Indexes 0 to 20 play the clip named by that index; higher ones such as '_', 'P',
			// '0', 'O' and 'I' make no sound but still go through the timing below.
			if (soundCode < 21)
			{
				// One preceding '+' plays the clip with the smaller pitch factor, and two play it
				// with the larger one.
				if (i > 0 && score[i - 1] == '+')
				{
					if (i > 1 && score[i - 2] == '+')
					{
						AudioManager.PlayAudio("Sound/GuZheng/" + soundCode, false, null, 0, null, (AudioSource audio) =>
						{
							audio.pitch = 1.122462F;
						});
					}
					else
					{
						AudioManager.PlayAudio("Sound/GuZheng/" + soundCode, false, null, 0, null, (AudioSource audio) =>
						{
							audio.pitch = 1.059463F;
						});
					}
				}
				else
				{
					AudioManager.PlayAudio("Sound/GuZheng/" + soundCode, false);
				}
			} 
            // The base wait is 0.625 - outerScore * 0.125 seconds: 0.5 for the default outerScore
            // of 1 and 0.125 for 4. 'O' multiplies it by 4, giving 2 seconds by default.
            float a = 0.625f - outerScore * 0.125f;
			if (score[i] == 'O')
			{
				a *= 4;
			}
            // Trailing marks change this note's wait and are consumed by advancing i: each '_'
            // halves it and 'P' divides it by 16, so "Q__" waits 0.125 seconds with outerScore 1.
            while(i < score.Length - 1)
            {
                if (score[i+1] == '_')
                {
                    a = a / 2;
                    i += 1;
                }
                else if (score[i + 1] == 'P')
                {
                    a = a / 16;
                    i += 1;
                }
                else if(score[i+1] == 'I')
                {
                    // 'I' sets the wait to 0 so the next note sounds in the same frame; t_beat
                    // counts these links, and after four in a row the next 'I' keeps the normal
                    // wait.
                    i += 1;
                    if (t_beat >= 4)
                    {
                        break;
                    }
                    t_beat += 1;
                    a = 0;
                }
                else
                {
                    break;
                }
            }
            // Any real wait resets t_beat, so the four-link limit applies to each run of
            // simultaneous notes.
            if (a > 0)
            {
                t_beat = 0;
                yield return new WaitForSeconds(a);
            }
        }
	}

    public void ShowRegionName(string regionName)
    {
        // The string overloads let StopCoroutine find the running instance by name; stopping it
        // first keeps an earlier 3-second timer from clearing a newer name.
        StopCoroutine("ShowRegionNameAction");
        StartCoroutine("ShowRegionNameAction", regionName);
    }

    [SerializeField]
    private Text regionNameText;

    private IEnumerator ShowRegionNameAction(string regionName)
    {
        regionNameText.text = regionName;
        yield return new WaitForSeconds(3);
        regionNameText.text = "";
    }

    //自动收回指令
    private float hideTime;

    public void PlayDetail(EXUI target, string text, string tts = "none")
    {
        // "Detail" is one shared tooltip, so each call overwrites the text and hover target left
        // by the previous call.
        var broad = transform.Find("Detail").GetComponent<RectTransform>();
        GameObject detailObj = broad.gameObject;

        broad.GetComponentInChildren<Text>().text = text;

        // Clearing first keeps exit listeners from piling up across calls, and it also drops any
        // other runtime listeners on this target's onPointerExit; the new listener hides the
        // tooltip and then removes itself.
        target.onPointerExit.RemoveAllListeners();
        target.onPointerExit.AddListener(() => {
            detailObj.SetActive(false);
            target.onPointerExit.RemoveAllListeners();
        });

        var pos = target.transform.position;
        // Layout runs only when a main camera exists; without one, the tooltip keeps its previous
        // position and size.
        if (Camera.main != null)
        {
            // The pivot follows the target's viewport quadrant, so the box opens toward the screen
            // centre. Upper-left also shifts the point down by the target's height.
            Vector3 posView = Camera.main.ScreenToViewportPoint(pos);
            if (posView.x <= 0.5f && posView.y <= 0.5f)
            {
                broad.pivot = new Vector2(0, 0);
            }
            else if (posView.x <= 0.5f && posView.y > 0.5f)
            {
                broad.pivot = new Vector2(0, 1);
                pos = new Vector3(pos.x, pos.y - target.GetComponent<RectTransform>().rect.size.y);
            }
            else if (posView.x > 0.5f && posView.y > 0.5f)
            {
                broad.pivot = new Vector2(1, 1);
            }
            else if (posView.x > 0.5f && posView.y <= 0.5f)
            {
                broad.pivot = new Vector2(1, 0);
            }
            broad.position = new Vector3(pos.x, pos.y, pos.y);

            broad.localRotation = Quaternion.Euler(0, 0, 0);
            broad.localScale = new Vector3(1, 1, 1);

            // Height starts at 80 and adds 22 for every full 9 characters in a line plus 22 per
            // line break; a 20-character line followed by a 2-character line gives 80 + 44 + 22 =
            // 146.
            float height = 80;

            var lines = text.Split('\n');
            for (int l = 0; l < lines.Length; l++)
            {
                if (lines[l].Length > 9)
                { //一行超9个字则加行高
                    height += (lines[l].Length / 9) * 22;
                }
                if (l > 0)
                { //每个换行符加行高
                    height += 22;
                }
            }
            broad.GetComponent<RectTransform>().sizeDelta = new Vector2(broad.GetComponent<RectTransform>().rect.width, height);
        }

        // A tts of "none" (the default) speaks the shown text, an empty tts stays silent, and any
        // other value is spoken instead of the text.
        if (tts == "none")
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(GlobalMethod.GetRichTextString(text), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
        }
        else if(tts != "")
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(tts, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
        }

        // Each call restarts the 6-second countdown; the hide coroutine starts only when the
        // tooltip was hidden, so repeated calls while it is shown just extend the running
        // countdown.
        hideTime = 6;
        if (!detailObj.activeSelf)
        {
            detailObj.SetActive(true);
            StartCoroutine(HideDetailAction(detailObj));
        }
    }

    private IEnumerator HideDetailAction(GameObject detailObj)
    {
        while (hideTime > 0)
        {
            // Quits without hiding if the tooltip was already hidden, for example by the
            // pointer-exit listener.
            yield return new WaitForEndOfFrame();
            if (!detailObj.activeSelf)
            {
                yield break;
            }
            hideTime -= Time.deltaTime;
        }
        detailObj.SetActive(false);
    }
}
