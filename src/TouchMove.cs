/*
 * Turns a touch inside this UI element's rectangle into joystick or turn input, published through
 * static fields that other code reads. Start records the rest position and the bounds, and Update
 * tracks one finger from Began through Moved to Ended or Canceled. In Move style, MoveDir is the
 * unit direction from where the finger landed. In Turn style, RotateDirY is the horizontal
 * movement since the previous Moved event, and TurnId steps through its states. A drag of more
 * than one pixel also stops automatic movement and clears NPC tracing.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{
    public enum ControlStyle : int
    {
        Move = 0,
        Turn ,
    }
    [SerializeField]
    private Transform moveHandle;
    /// <summary>
    /// Static, so every instance and reader shares one value; releasing a Move-style finger sets it
    /// to zero.
    /// </summary>
    public static Vector2 MoveDir;
    public static float RotateDirY;
    public static byte TurnId = 0;//0等待转向 2左 3右 4中 1触碰模式时刷新值图标
    public ControlStyle controlStyle = ControlStyle.Move;
    public static bool forceEnable = false;
    /// <summary>
    /// fingerId of the tracked touch, or -1 when no finger owns this control; only one finger is
    /// tracked at a time.
    /// </summary>
    int m_Id = -1;
    Vector3 m_Center;
    /// <summary>
    /// Rest position from Start, restored when a Move-style finger lifts.
    /// </summary>
    private Vector3 movePos;
    float minX = 0;
    float maxX = 0;
    float minY = 0;
    float maxY = 0;
    void Start()
    {
        m_Center = transform.position;
        movePos = transform.position;
        RectTransform rectTransform = GetComponent<RectTransform>();
        // The bounds span sizeDelta, centred on the start position; a touch must begin strictly
        // inside them.
        minX = transform.position.x - rectTransform.sizeDelta.x * 0.5f;
        maxX = transform.position.x + rectTransform.sizeDelta.x * 0.5f;
        minY = transform.position.y - rectTransform.sizeDelta.y * 0.5f;
        maxY = transform.position.y + rectTransform.sizeDelta.y * 0.5f;
    }

    void Update()
    {
        // Input is read only when IsTtsTop reports the world layer or forceEnable is set, and when
        // touch is enabled or gestures are off.
        if ((GameBase.IsTtsTop(MyWorldLayer.GetInstance) || forceEnable) && (GesturesBaseLayer.TouchEnable || GesturesBaseLayer.GestureEnable == false))
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (m_Id == -1 
                        && touch.position.x > minX && touch.position.x < maxX
                        && touch.position.y > minY && touch.position.y < maxY)
                    {
                        m_Id = touch.fingerId;
                        m_Center = touch.position;
                        if (controlStyle == ControlStyle.Move)
                        {
                            transform.position = new Vector3(touch.position.x, touch.position.y);
                            PlatformAdaptManage.GetInstance.PlayTextSound("移动控制区域", "Walking control area");
                        }
                        else
                        {
                            TurnId = 1;
                            PlatformAdaptManage.GetInstance.PlayTextSound("转向控制", "Direction control");
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (touch.fingerId == m_Id)
                    {
                        m_Id = -1;
                        if (controlStyle == ControlStyle.Turn)
                        {
                            TurnId = 0;
                            RotateDirY = 0;
                            RoleController.GetInstance.PlayForwardName();                            
                        }
                        else
                        {
                            MoveDir = Vector2.zero;
                            transform.position = movePos;
                            if (moveHandle != null)
                                moveHandle.localPosition = Vector3.zero;
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    //移动中
                    if (touch.fingerId == m_Id)
                    {
                        Vector2 moveDir = new Vector2(touch.position.x - m_Center.x, touch.position.y - m_Center.y);
                        if (Mathf.Abs(moveDir.x) > 1 || Mathf.Abs(moveDir.y) > 1)
                        {
                            RoleController.GetInstance.StopAutomove();
                            Global.GetInstance.Fairyland.TraceNpcData = null;
                        }
                        if (controlStyle == ControlStyle.Turn)
                        {
                            // Moving the centre on every event makes RotateDirY a per-event delta
                            // rather than the total drag distance.
                            m_Center = touch.position;
                            RotateDirY = moveDir.x;
                            //0或1时，切换状态，其它值为移动
                            if (TurnId < 2)
                            {
                                // From 0 or 1, the first nonzero delta picks 2 for left or 3 for
                                // right, and a zero delta leaves TurnId unchanged; once TurnId is
                                // 2, 3 or 4, every later move sets 4.
                                if (RotateDirY < 0)
                                    TurnId = 2;
                                else if (RotateDirY > 0)
                                    TurnId = 3;  
                            }
                            else
                            {
                                TurnId = 4;
                            }
                        }
                        else
                        {
                            if (moveDir.x != 0 || moveDir.y != 0)
                            {
                                // Here m_Center stays at the landing point, so a finger going from
                                // (100,100) to (103,104) gives an offset of (3,4) and a MoveDir of
                                // (0.6,0.8).
                                MoveDir = moveDir.normalized;
                                if (moveHandle != null)
                                {
                                    // The handle follows the finger without being clamped to the
                                    // rectangle.
                                    moveHandle.position = new Vector3(touch.position.x, touch.position.y);
                                }
                                   
                            }
                        }
                    }
                }
            }
        }
    }
}
