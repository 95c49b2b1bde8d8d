/*
 * Shows a prompt with a text field and confirm, cancel and close buttons. Confirm runs the OnSure
 * callback and destroys the layer, unless empty input is refused. When the object is named
 * InputSure, it also offers add, reduce and maximum controls that keep a counter, num, and write
 * it into the field. AddComponentTts mirrors these controls as gesture entries, and a down action
 * on any of them destroys the layer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入界面
/// </summary>
public class InputSureLayer : GameBase
{
    [SerializeField]
    private Text tip;
    [SerializeField]
    public InputField input;
    [SerializeField]
    private Button sure;
    [SerializeField]
    private Button close;
    [SerializeField]
    private Button cancel;
    [SerializeField]
    private Button AddBtn;
    [SerializeField]
    private Button ReduceBtn;
    [SerializeField]
    private Button MaxBtn;
    //最大值
    public int maxNum { get; set; } = 255;
    public string Tip { set { tip.text = value; } }
    public InputField Input { get { return input; } }
    private UnityEngine.Events.UnityAction onsure;
    public UnityEngine.Events.UnityAction OnSure { set { onsure = value; } }
    /// <summary>
    /// When false, confirming an empty field only plays a spoken notice and keeps the layer open.
    /// </summary>
    public bool allowEmpty = false;
    private int num = 1;//当前数值
    /// <summary>
    /// Evaluated when the component is created, so the language at that moment decides the spoken
    /// name of the field.
    /// </summary>
    public string inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Quantity" : "数量";
    public override void Init()
    {
        sure.onClick.AddListener(() =>
        {
            if (!allowEmpty && input.text.Equals(""))
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("输入内容为空", "The input content is empty");
            }
            else
            {
                // OnSure must be assigned before confirm is pressed. It runs before Destroy, while
                // input still holds the entered text.
                onsure.Invoke();
                Destroy(gameObject);
            }
        });
        close.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        cancel.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        //按钮字体修改
        sure.transform.Find("name").GetComponent<Text>().text= PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm" : "确定";
        cancel.transform.Find("name").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消";
        //交易界面要显示数量的，所以该输入界面有加减号和最大数量
        if (gameObject.name == "InputSure")
        {
            if (maxNum != 255) //=255为没有总数量或者默认值，最大显示 
            {
                MaxBtn.gameObject.SetActive(true);
                MaxBtn.onClick.AddListener(() =>
                {
                    num = maxNum;
                    input.text = num.ToString();
                    PlatformAdaptManage.GetInstance.PlayTextSound("当前数量：" + num.ToString(), "Current quantity: " + num.ToString());
                });
            }
            // num changes only through these buttons and is not parsed from typed text. An empty
            // field is refilled with the current num without changing it. 999 passes the check and
            // becomes 1000, after which num stays at 1000.
            AddBtn.onClick.AddListener(() =>
            {
                if (string.IsNullOrEmpty(input.text))
                {
                    input.text = num.ToString();//显示当前数量
                }
                else
                {
                    if (num <= 999)
                    {
                        num++;
                    }
                    input.text = num.ToString();
                }
                 PlatformAdaptManage.GetInstance.PlayTextSound("当前数量：" + num.ToString(), "Current quantity: " + num.ToString());
            });
            // Never goes below 1: at 1 the field is rewritten with 1 and the same quantity is
            // spoken.
            ReduceBtn.onClick.AddListener(() =>
            {
                if (string.IsNullOrEmpty(input.text))
                {
                    input.text = num.ToString();
                }
                else
                {
                    if (num > 1)
                    {
                        num--;
                    }
                    input.text = num.ToString();
                }
                PlatformAdaptManage.GetInstance.PlayTextSound("当前数量：" + num.ToString(), "Current quantity: " + num.ToString());
            });
        }
    }

    public override void AddComponentTts()
    {
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(tip.text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(GlobalMethod.GetRichTextString(tip.text),PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST,true);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                Destroy(gameObject);
            }
        }, ScreenArea.Screen_PartI, null, tip);


        CreateMainMenuElement(inputTtsName, "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if ((cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction))
            {

                Destroy(gameObject);
            }
        }, ScreenArea.Screen_PartI, null, input);
        if (gameObject.name == "InputSure")
        {
            // Same condition as in Init, so the Max entry exists only when the button was
            // activated.
            if (maxNum != 255) //=255为没有总数量或者默认值，最大显示 
            {
                CreateMainMenuElement("最大数量", "Maximum quantity", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, MaxBtn
                , GesturesElementControl.GEC_NONE, "设置输入框内容为可以输入的最大数量", "Set the input box content to the maximum quantity that can be entered");
            }
        }
        CreateMainMenuElement("确定", "Confirm", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                sure.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                Destroy(gameObject);
            }
        }, ScreenArea.Screen_PartI, null, sure);

        // This entry invokes close rather than cancel; both listeners only destroy the layer.
        CreateMainMenuElement("取消", "Cancel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                close.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                Destroy(gameObject);
            }
        }, ScreenArea.Screen_PartI, null, cancel);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }

    /// <summary>
    /// A back gesture plays the back sound and fires the first screen's return event instead of
    /// destroying the layer directly.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        screenList[0].TriggerReturnEvent();
    }
}
