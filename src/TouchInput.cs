/*
 * Turns Unity touch and accelerometer input into per-frame values that other code polls through
 * static members: a shake flag, a joystick-style move direction, a coarse TouchType state for the
 * first finger and an integer gesture code. LateUpdate clears the shake and gesture flags, then
 * walks Input.touches once, keeping a FingerData per finger id. Began registers a finger and
 * groups fingers that land close together in time. Moved and stationary frames drive the hold,
 * slide-hold and move detection. Ended or Canceled classifies the whole stroke with
 * GetEndGestureType, then drops all state for that finger.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Collections;

public class TouchInput : MonoBehaviour
{
    /// <summary>
    /// Per-touch record: the Time.time when the finger went down and one position per frame from
    /// Began through Ended, so posList[0] is always the start point.
    /// </summary>
    private class FingerData
    {
        public float beginTime = 0;
        public List<Vector2> posList = new List<Vector2>();
    }

    #region 手指操作相关
    /// <summary>
    /// Fingers that have stayed within 50 pixels of their start for over 0.5 seconds and are
    /// currently reported as holding.
    /// </summary>
    List<int> holdingFingerList = new List<int>();
    /// <summary>
    /// Fingers that have moved 50 pixels or more from their start; membership blocks any later hold
    /// for the rest of that touch.
    /// </summary>
    List<int> unholdFingerList = new List<int>();
    /// <summary>
    /// Fingers whose slide-then-pause gesture has already fired, so GetSlideHoldGestureType reports
    /// it at most once per touch.
    /// </summary>
    List<int> slideHoldingFingerList = new List<int>();
    Dictionary<int, FingerData> fingerDict = new Dictionary<int, FingerData>();
    /// <summary>
    /// Finger whose strokes produce gesture codes: the first finger counted into the current group;
    /// the other fingers in the group only raise curFingerCount.
    /// </summary>
    int curFingerId;
    /// <summary>
    /// Number of fingers grouped into the current gesture. Codes are emitted only while it is
    /// between 1 and 3. It drops to 0 when the lead finger lifts or when a finger lands next to one
    /// that has been down too long.
    /// </summary>
    int curFingerCount;
    /// <summary>
    /// True from a hold start until that hold ends or breaks; it keeps new fingers from changing
    /// the grouping in the meantime.
    /// </summary>
    bool isHolding;
    /// <summary>
    /// Anchor of the joystick-style drag; Vector2.zero means no drag is active.
    /// </summary>
    Vector2 moveStartPos = Vector2.zero;
    /// <summary>
    /// Encoded as area * 1000 + finger count * 100 + gesture type. For example, area value 1, two
    /// fingers and type value 15 give 1215, and 0 means no gesture this frame. Decoding stays
    /// unambiguous only while type values stay below 100.
    /// </summary>
    static int gesture;
    /// <summary>
    /// 这个游戏帧内的滑动方向
    /// </summary>
    static int moveDir = 0;
    static bool shake = false;
    /// <summary>
    /// Previous frame's accelerometer x, and the Time.time of the last reported shake.
    /// </summary>
    float lastshakex, lastshaketime;
    /// <summary>
    /// Finger that went down while it was the only touch; only this finger changes FingerState.
    /// </summary>
    int firstFingerId;
    /// <summary>
    /// Finger that started the joystick drag; set to -1 after it lifts.
    /// </summary>
    int moveFingerId;
    /// <summary>
    /// Time.time of the last single tap and of the last double tap, where 0 means none is pending.
    /// Both feed the 0.25 second windows that turn taps into double or triple taps and that choose
    /// between the hold variants.
    /// </summary>
    float lastClickTime;
    float lastClickTwoTime;
    /// <summary>
    /// Rebuilds the code with the same formula LateUpdate uses and compares it with the stored
    /// value, so it stays true only until the next LateUpdate clears the code.
    /// </summary>
    public static bool GetGestureInput(ScreenSplit area,FingerCount count , GestureType type)
    {
        return (int)area * 1000 + (int)count * 100 + (int)type == gesture;
    }

    /// <summary>
    /// True whenever a gesture code or a shake is set, until the next LateUpdate clears both.
    /// </summary>
    public static bool anyGesture
    {
        get { return gesture > 0 || shake; }
    }

    /// <summary>
    /// 获得移动方向，0：不移动，1：右，2：左，3：下，4：上
    /// </summary>
    public static int MoveDir
    {
        get
        {
            // Keeps its last value while the drag finger stays down. It returns to 0 only when
            // that finger lifts or comes back within 10 pixels of the anchor.
            return moveDir;
        }
    }

    /// <summary>
    /// 目前处于哪种触屏状态
    /// </summary>
    public static TouchType FingerState { get; set; }

    /// <summary>
    /// 触屏事件的每种状态判断所需的触屏时间设置
    /// </summary>
    public static float TouchTime { get; set; }

    /// <summary>
    /// 是否摇晃手机
    /// </summary>
    public static bool Shake
    {
        get
        {
            return shake;
        }
    }

    #endregion

    /// <summary>
    /// A single 0.25 second delay reused by every WaitClickTwo run, matching the double-tap window.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.25f);
    void Start()
    {
        // Read once here; TouchTime is the press length after which the first finger's state
        // becomes TOUCH.
        TouchTime = GamePrefs.TouchTime;
        lastshakex = Input.acceleration.x;
    }
    //刷新事件需要做在LateUpdate里面，否则FingerData里的数据时效性会被破坏
    void LateUpdate()
    {
        // Both are one-frame flags: whatever is set below stays readable by other scripts until
        // this method runs again next frame.
        shake = false;
        gesture = 0;

        float x = Input.acceleration.x;
        // A shake needs x to rise by more than 50 * deltaTime in one frame (about 0.83 at 60
        // frames per second) and at least 2 seconds since the previous shake. A fall in x never
        // counts.
        if ((Time.time - lastshaketime) > 2 && (x - lastshakex) > 50 * Time.deltaTime)
        {
            shake = true;
            lastshaketime = Time.time;
        }
        lastshakex = x;

        // Each touch is handled once per frame; when several touches set gesture in the same
        // frame, the last one processed wins.
        foreach (Touch item in Input.touches)
        {
            switch (item.phase)
            {
                case TouchPhase.Began:
                    if (Input.touchCount == 1)
                    {
                        // A finger that starts alone becomes the FingerState finger; a finger
                        // joining others leaves it unchanged.
                        firstFingerId = item.fingerId;
                    }

                    // Outside a hold, a new finger joins the group only if every finger already
                    // down started within the last 0.15 seconds. An older finger resets the count
                    // to 0, and then this finger is not counted.
                    if (!isHolding)
                    {
                        bool noholding = true;
                        foreach (var kv in fingerDict)
                        {
                            if (Time.time - kv.Value.beginTime > 0.15f)
                            {
                                curFingerCount = 0;
                                noholding = false;
                                break;
                            }
                        }
                        if (noholding)
                        {
                            // Post-increment means the finger that raises the count from 0 to 1
                            // becomes the lead. For example, three fingers landing 0.05 seconds
                            // apart leave curFingerCount at 3, with the first one as curFingerId.
                            if (curFingerCount++ == 0)
                            {
                                curFingerId = item.fingerId;
                            }
                        }
                    }

                    // Registered only after the grouping check, so this finger's own fresh start
                    // time is never tested there; a reused finger id gets a new record.
                    fingerDict[item.fingerId] = new FingerData();
                    fingerDict[item.fingerId].beginTime = Time.time;
                    fingerDict[item.fingerId].posList.Add(item.position);

                    // The joystick anchor is set only when this is the sole touch and no drag is
                    // active.
                    if (Input.touchCount == 1 && moveStartPos == Vector2.zero)
                    {
                        moveStartPos = item.position;
                        moveFingerId = item.fingerId;
                    }
                    break;
                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    // Touches with no record are ignored, because the entry is created only in
                    // Began.
                    if (fingerDict.ContainsKey(item.fingerId))
                    {
                        fingerDict[item.fingerId].posList.Add(item.position);
                        // Only the FingerState finger changes the state on lift: a slide ends as
                        // SLIDEEND, and anything else returns to NONE.
                        if (item.fingerId == firstFingerId)
                        {
                            if (FingerState == TouchType.SLIDE)
                            {
                                FingerState = TouchType.SLIDEEND;
                            }
                            else
                            {
                                FingerState = TouchType.NONE;
                            }
                        }

                        // Only the lead finger of a group of one to three fingers classifies its
                        // stroke, and its start position picks the screen half.
                        if (curFingerCount >= 1 && curFingerCount <= 3 && item.fingerId == curFingerId)
                        {
                            FingerData data = fingerDict[item.fingerId];
                            // This local shadows the static field, which is why the assignment
                            // below is qualified with TouchInput.
                            var gesture = GetEndGestureType(data, item.fingerId);
                            if (gesture != GestureType.HoldCancel)
                            {
                                ScreenSplit area = GetArea(data.posList[0]);
                                // A double tap is not reported yet; WaitClickTwo reports it later,
                                // and only if no third tap follows.
                                if (gesture == GestureType.ClickTwo)
                                {
                                    StartCoroutine(WaitClickTwo(area, (FingerCount)curFingerCount));
                                }
                                else
                                {
                                    TouchInput.gesture = (int)area * 1000 + curFingerCount * 100 + (int)gesture;
                                    // Ending a hold releases the grouping lock that was set when
                                    // the hold began.
                                    switch (gesture)
                                    {
                                        case GestureType.HoldEnd:
                                        case GestureType.HoldTwoEnd:
                                        case GestureType.HoldThreeEnd:
                                            isHolding = false;
                                            break;
                                    }
                                }
                            }
                        }

                        // All per-finger state is dropped so the id can be reused by a new touch.
                        if (unholdFingerList.Contains(item.fingerId))
                        {
                            unholdFingerList.Remove(item.fingerId);
                        }
                        holdingFingerList.Remove(item.fingerId);
                        if (slideHoldingFingerList.Contains(item.fingerId))
                        {
                            slideHoldingFingerList.Remove(item.fingerId);
                        }
                        fingerDict.Remove(item.fingerId);

                        // Lifting the lead finger closes the group, so the next Began starts a new
                        // count.
                        if (curFingerCount > 0 && curFingerId == item.fingerId)
                        {
                            curFingerCount = 0;
                        }

                        // Lifting the drag finger stops the joystick, which then reports no
                        // direction.
                        if (item.fingerId == moveFingerId && moveStartPos != Vector2.zero)
                        {
                            moveStartPos = Vector2.zero;
                            moveDir = 0;
                            moveFingerId = -1;
                        }
                    }
                    break;
                default:
                    // Moved and Stationary phases. A sample is appended every frame, so posList
                    // grows by one entry per frame the finger stays down.
                    if (fingerDict.ContainsKey(item.fingerId))
                    {
                        fingerDict[item.fingerId].posList.Add(item.position);
                        // The joystick responds only after the drag finger has been down for 0.5
                        // seconds.
                        if (Time.time - fingerDict[item.fingerId].beginTime > 0.5f && item.fingerId == moveFingerId && moveStartPos != Vector2.zero)
                        {
                            UpdateMoveData(item.position);
                        }

                        FingerData data = fingerDict[item.fingerId];
                        if (item.fingerId == firstFingerId)
                        {
                            // State walk for the first finger: NONE or SLIDEEND becomes BEGIN;
                            // BEGIN becomes SLIDE once the finger is over 10 pixels from its
                            // start; BEGIN or SLIDE becomes TOUCH once the press lasts longer than
                            // TouchTime. BEGIN and TOUCH can both be reached in the same frame.
                            if (FingerState == TouchType.NONE || FingerState == TouchType.SLIDEEND)
                            {
                                FingerState = TouchType.BEGIN;
                            }
                            else if (FingerState == TouchType.BEGIN && Vector2.Distance(data.posList[0], data.posList[data.posList.Count - 1]) > 10)
                            {
                                FingerState = TouchType.SLIDE;
                            }
                            if ((FingerState == TouchType.SLIDE || FingerState == TouchType.BEGIN) && Time.time - data.beginTime > TouchTime)
                            {
                                FingerState = TouchType.TOUCH;
                            }
                        }

                        GestureType gType;
                        // Within 50 pixels of its start the finger can become a hold; moving
                        // further away ends any hold and rules one out for the rest of the touch.
                        if (Vector2.Distance(data.posList[0], item.position) < 50)
                        {
                            // A hold starts at most once per touch, after 0.5 seconds. For
                            // example, a finger pressed at t = 3.0 that stays within 50 pixels is
                            // added on the first frame after t = 3.5.
                            if (!holdingFingerList.Contains(item.fingerId) && !unholdFingerList.Contains(item.fingerId)
                                && Time.time - data.beginTime > 0.5f)
                            {
                                holdingFingerList.Add(item.fingerId);
                                ScreenSplit area = GetArea(item.position);
                                if (curFingerCount >= 1 && curFingerCount <= 3 && item.fingerId == curFingerId)
                                {
                                    // The last two digits depend on whether this press started
                                    // within 0.25 seconds of the last double tap or of the last
                                    // single tap. This is the same three-way split
                                    // GetEndGestureType uses for the hold-end types.
                                    if (data.beginTime - lastClickTwoTime < 0.25f)
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 40;
                                    }
                                    else if (data.beginTime - lastClickTime < 0.25f)
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 37;
                                    }
                                    else
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 34;
                                    }
                                    // Blocks regrouping in Began until the hold ends or breaks.
                                    isHolding = true;
                                }
                            }
                        }
                        else
                        {
                            // Added once; membership in unholdFingerList is what keeps this touch
                            // from becoming a hold again.
                            if (!unholdFingerList.Contains(item.fingerId))
                            {
                                unholdFingerList.Add(item.fingerId);
                            }
                            // A hold whose finger moves away gets its own code, again split three
                            // ways by tap timing, and isHolding is released.
                            if (holdingFingerList.Contains(item.fingerId))
                            {
                                holdingFingerList.Remove(item.fingerId);
                                ScreenSplit area = GetArea(item.position);
                                if (curFingerCount >= 1 && curFingerCount <= 3 && item.fingerId == curFingerId)
                                {
                                    if (fingerDict[item.fingerId].beginTime - lastClickTwoTime < 0.25f)
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 42;
                                    }
                                    else if (fingerDict[item.fingerId].beginTime - lastClickTime < 0.25f)
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 39;
                                    }
                                    else
                                    {
                                        gesture = (int)area * 1000 + curFingerCount * 100 + 36;
                                    }
                                    isHolding = false;
                                }
                            }
                        }

                        //slide
                        gType = GetSlideHoldGestureType(fingerDict[item.fingerId], item.fingerId);
                        // HoldCancel is the "nothing found" result. Any other result is recorded
                        // so it fires only once, and it overwrites a hold code set above in the
                        // same frame.
                        if (gType != GestureType.HoldCancel)
                        {
                            slideHoldingFingerList.Add(item.fingerId);
                            if (curFingerCount >= 1 && curFingerCount <= 3 && item.fingerId == curFingerId)
                            {
                                gesture = (int)GetArea(item.position) * 1000 + curFingerCount * 100 + (int)gType;
                            }
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Maps the offset from the drag anchor to moveDir by its signed angle to Vector2.up, in 90
    /// degree sectors: [-45, 45) gives 1, [45, 135) gives 2, [-135, -45) gives 4, and the rest
    /// gives 3. For example, an offset of (0, 20) gives angle 0 and moveDir 1, while (0, -20) gives
    /// 180 and moveDir 3. Offsets shorter than 10 pixels are a dead zone.
    /// </summary>
    void UpdateMoveData(Vector2 pos)
    {
        Vector2 offset = pos - moveStartPos;
        if (offset.magnitude < 10)
        {
            moveDir = 0;
            return;
        }
        else
        {
            // Any offset beyond the dead zone also stops automatic movement and clears the traced
            // NPC, each only when its instance exists.
            float angle = Vector2.SignedAngle(offset, Vector2.up);
            //点击摇杆操作时停止自动寻路
            if (RoleController.GetInstance != null)
            {
                RoleController.GetInstance.StopAutomove();
            }
			if (Global.GetInstance.Fairyland!=null)
            {
                Global.GetInstance.Fairyland.TraceNpcData = null;
            }
            if (angle < -135)
            {
                moveDir = 3;
            }
            else if (angle < -45)
            {
                moveDir = 4;
            }
            else if (angle < 45)
            {
                moveDir = 1;
            }
            else if (angle < 135)
            {
                moveDir = 2;
            }
            else
            {
                moveDir = 3;
            }
        }
    }

    /// <summary>
    /// Runs after a double tap. It waits 0.25 seconds and then until end of frame, after
    /// LateUpdate, so the code it sets survives into the next frame's Update. It reports
    /// ClickTwoEnd only if a third tap has not cleared lastClickTwoTime and no finger is down.
    /// </summary>
    IEnumerator WaitClickTwo(ScreenSplit area, FingerCount fingerCount)
    {
        yield return wait;
        yield return new WaitForEndOfFrame();
        if (lastClickTwoTime > 0 && Input.touchCount == 0)
        {
            gesture = (int)area * 1000 + (int)fingerCount * 100 + (int)GestureType.ClickTwoEnd;
            lastClickTwoTime = 0;
        }
    }

    /// <summary>
    /// Unity screen y starts at the bottom edge, so y below half the screen height is the lower
    /// half; exactly half counts as Top.
    /// </summary>
    ScreenSplit GetArea(Vector2 pos)
    {
        return pos.y < Screen.height * 0.5f ? ScreenSplit.Bottom : ScreenSplit.Top;
    }

    /// <summary>
    /// Classifies a finished stroke. A held finger yields one of three hold-end types by tap
    /// timing. Otherwise, a stroke longer than 0.5 seconds or one that fits no pattern yields
    /// HoldCancel, which the caller treats as no gesture. The tap checks also update the shared tap
    /// times.
    /// </summary>
    GestureType GetEndGestureType(FingerData fingerData, int fingerId)
    {
        if (holdingFingerList.Contains(fingerId))
        {
            holdingFingerList.Remove(fingerId);
            if (fingerData.beginTime - lastClickTwoTime < 0.25f)
            {
                return GestureType.HoldThreeEnd;
            }
            else if (fingerData.beginTime - lastClickTime < 0.25f)
            {
                return GestureType.HoldTwoEnd;
            }
            {
                return GestureType.HoldEnd;
            }
        }
        else
        {
            if (Time.time - fingerData.beginTime > 0.5f)
            {
                return GestureType.HoldCancel;
            }
            List<Vector2> posList = fingerData.posList;
            // Each step between consecutive samples counts as close if it is shorter than 3
            // pixels; otherwise it counts as left, right, up or down by its dominant axis, with
            // ties going horizontal.
            int left = 0, right = 0, up = 0, down = 0, close = 0;
            byte fisrtDirection = 0;//0none 1left 2right 3up 4down
            byte secondDirection = 0;
            byte curDirection = 0;
            int cur = 0;
            for (int i = 0; i < posList.Count - 1; i++)
            {
                float x = posList[i + 1].x - posList[i].x;
                float y = posList[i + 1].y - posList[i].y;
                byte dir = 0;
                if (x * x + y * y < 9)
                {
                    close++;
                }
                else if (Mathf.Abs(x) >= Mathf.Abs(y))
                {
                    if (x > 0)
                    {
                        right++;
                        dir = 2;
                    }
                    else
                    {
                        left++;
                        dir = 1;
                    }
                }
                else
                {
                    if (y > 0)
                    {
                        up++;
                        dir = 3;
                    }
                    else
                    {
                        down++;
                        dir = 4;
                    }
                }
                // cur counts steps that match the previous step's direction and is reset only when
                // the first direction is fixed. For example, with steps right, right, right, the
                // first sets curDirection to 2, the second raises cur to 1, and the third raises
                // it to 2 and fixes fisrtDirection = 2. secondDirection needs cur to pass 1 again
                // with a different direction and is never replaced afterwards.
                if (dir == curDirection)
                {
                    cur++;
                    if (cur > 1)
                    {
                        if (fisrtDirection == 0)
                        {
                            fisrtDirection = dir;
                            cur = 0;
                        }
                        else if (secondDirection == 0 && dir != fisrtDirection)
                        {
                            secondDirection = dir;
                        }
                    }
                }
                else
                {
                    curDirection = dir;
                }
            }
            // At least 70 percent of the steps, rounded down, and never below 1; for example, 11
            // samples give 10 steps and least = 7.
            int least = Mathf.Max((int)((posList.Count - 1) * 0.7f), 1);

            //click
            if (Time.time - fingerData.beginTime < 0.2f && close >= least)
            {
                // A tap lasts under 0.2 seconds with mostly close steps. Within 0.25 seconds of a
                // double tap it becomes a triple tap and both times reset; within 0.25 seconds of
                // a single tap it becomes a double tap. Otherwise only lastClickTime is stored and
                // the stroke falls through to the slide checks, so a lone tap that stayed put ends
                // as HoldCancel and emits nothing.
                if (Time.time - lastClickTwoTime < 0.25f)
                {
                    lastClickTime = 0;
                    lastClickTwoTime = 0;
                    return GestureType.ClickThree;
                }
                else if (Time.time - lastClickTime < 0.25f)
                {
                    lastClickTime = 0;
                    lastClickTwoTime = Time.time;
                    return GestureType.ClickTwo;
                }
                else
                {
                    lastClickTime = Time.time;
                }
            }

            // A slide needs a net displacement over 20 pixels. When a second direction was found,
            // the pair picks a two-part slide. Otherwise, or when the pair matches no branch, one
            // direction must cover at least least steps, tested in the order left, right, up,
            // down.
            if (Vector2.Distance(posList[0], posList[posList.Count - 1]) > 20)
            {
                //slide DoubleDirection
                if (secondDirection > 0)
                {
                    if (fisrtDirection == 1)
                    {
                        if (secondDirection == 2)
                        {
                            return GestureType.SlideLeftRight;
                        }
                        else if (secondDirection == 3)
                        {
                            return GestureType.SlideLeftUp;
                        }
                        else if (secondDirection == 4)
                        {
                            return GestureType.SlideLeftDown;
                        }
                    }
                    else if (fisrtDirection == 2)
                    {
                        if (secondDirection == 1)
                        {
                            return GestureType.SlideRightLeft;
                        }
                        else if (secondDirection == 3)
                        {
                            return GestureType.SlideRightUp;
                        }
                        else if (secondDirection == 4)
                        {
                            return GestureType.SlideRightDown;
                        }
                    }
                    else if (fisrtDirection == 3)
                    {
                        if (secondDirection == 1)
                        {
                            return GestureType.SlideUpLeft;
                        }
                        else if (secondDirection == 2)
                        {
                            return GestureType.SlideUpRight;
                        }
                        else if (secondDirection == 4)
                        {
                            return GestureType.SlideUpDown;
                        }
                    }
                    else if (fisrtDirection == 4)
                    {
                        if (secondDirection == 1)
                        {
                            return GestureType.SlideDownLeft;
                        }
                        else if (secondDirection == 2)
                        {
                            return GestureType.SlideDownRight;
                        }
                        else if (secondDirection == 3)
                        {
                            return GestureType.SlideDownUp;
                        }
                    }
                }

                if (left >= least)
                {
                    return GestureType.SlideLeft;
                }
                if (right >= least)
                {
                    return GestureType.SlideRight;
                }
                if (up >= least)
                {
                    return GestureType.SlideUp;
                }
                if (down >= least)
                {
                    return GestureType.SlideDown;
                }
            }
            return GestureType.HoldCancel;
        }
    }

    /// <summary>
    /// Detects a slide followed by a pause while the finger is still down, and only once the touch
    /// is at least 0.7 seconds old. Scanning back from the newest sample, pointCount becomes the
    /// latest sample more than 50 pixels from the current position, and posList.Count - pointCount
    /// must be at least 4. For example, 20 samples with that point at index 15 pass, and steps 0 to
    /// 14 are analysed. If no sample is that far away, the difference is 1 and the result is
    /// HoldCancel.
    /// </summary>
    GestureType GetSlideHoldGestureType(FingerData fingerData, int fingerId)
    {
        if (slideHoldingFingerList.Contains(fingerId) || Time.time - fingerData.beginTime < 0.7f)
        {
            return GestureType.HoldCancel;
        }
        List<Vector2> posList = fingerData.posList;
        int pointCount = posList.Count - 1;
        for (int i = posList.Count - 1; i >= 0; i--)
        {
            if (Vector2.Distance(posList[i], posList[pointCount]) > 50)
            {
                pointCount = i;
                break;
            }
        }
        if (posList.Count - pointCount < 4)
        {
            return GestureType.HoldCancel;
        }
        int left = 0, right = 0, up = 0, down = 0;
        byte fisrtDirection = 0;//0none 1left 2right 3up 4down
        byte secondDirection = 0;
        byte curDirection = 0;
        int cur = 0;
        for (int i = 0; i < pointCount; i++)
        {
            float x = posList[i + 1].x - posList[i].x;
            float y = posList[i + 1].y - posList[i].y;
            byte dir = 0;
            // Unlike the end-of-stroke version there is no close category: every step counts
            // toward a direction, however small, except a step with no movement at all.
            if (Mathf.Abs(x) >= Mathf.Abs(y))
            {
                if (x > 0)
                {
                    right++;
                    dir = 2;
                }
                else if (x < 0)
                {
                    left++;
                    dir = 1;
                }
            }
            else
            {
                if (y > 0)
                {
                    up++;
                    dir = 3;
                }
                else
                {
                    down++;
                    dir = 4;
                }
            }
            // Same run tracking as GetEndGestureType, limited to the steps before the pause.
            if (dir == curDirection)
            {
                cur++;
                if (cur > 1)
                {
                    if (fisrtDirection == 0)
                    {
                        fisrtDirection = dir;
                        cur = 0;
                    }
                    else if (secondDirection == 0 && dir != fisrtDirection)
                    {
                        secondDirection = dir;
                    }
                }
            }
            else
            {
                curDirection = dir;
            }
        }
        // Same thresholds as the end-of-stroke classifier, measured from the first sample to the
        // start of the pause; for example, pointCount 10 gives least = 7.
        int least = Mathf.Max((int)(pointCount * 0.7f), 1);
        if (Vector2.Distance(posList[0], posList[pointCount]) > 20)
        {
            //slide DoubleDirection
            if (secondDirection > 0)
            {
                if (fisrtDirection == 1)
                {
                    if (secondDirection == 2)
                    {
                        return GestureType.SlideLeftRightHold;
                    }
                    else if (secondDirection == 3)
                    {
                        return GestureType.SlideLeftUpHold;
                    }
                    else if (secondDirection == 4)
                    {
                        return GestureType.SlideLeftDownHold;
                    }
                }
                else if (fisrtDirection == 2)
                {
                    if (secondDirection == 1)
                    {
                        return GestureType.SlideRightLeftHold;
                    }
                    else if (secondDirection == 3)
                    {
                        return GestureType.SlideRightUpHold;
                    }
                    else if (secondDirection == 4)
                    {
                        return GestureType.SlideRightDownHold;
                    }
                }
                else if (fisrtDirection == 3)
                {
                    if (secondDirection == 1)
                    {
                        return GestureType.SlideUpLeftHold;
                    }
                    else if (secondDirection == 2)
                    {
                        return GestureType.SlideUpRightHold;
                    }
                    else if (secondDirection == 4)
                    {
                        return GestureType.SlideUpDownHold;
                    }
                }
                else if (fisrtDirection == 4)
                {
                    if (secondDirection == 1)
                    {
                        return GestureType.SlideDownLeftHold;
                    }
                    else if (secondDirection == 2)
                    {
                        return GestureType.SlideDownRightHold;
                    }
                    else if (secondDirection == 3)
                    {
                        return GestureType.SlideDownUpHold;
                    }
                }
            }

            if (left >= least)
            {
                return GestureType.SlideLeftHold;
            }
            if (right >= least)
            {
                return GestureType.SlideRightHold;
            }
            if (up >= least)
            {
                return GestureType.SlideUpHold;
            }
            if (down >= least)
            {
                return GestureType.SlideDownHold;
            }
        }
        return GestureType.HoldCancel;
    }
}
