/*
 * Sets up one of two chat hongbao types: a password type with an optional masked span, or a CYJL
 * type that takes exactly four characters. Init makes the close button destroy the dialog.
 * SetCipherHongbao or SetCYJLHongbao then shows the matching panel, looks up its input fields,
 * registers the tip, inputs and sure button through CreateMainMenuElement and calls JumpToLayer.
 * The sure button's handler checks the input and passes it to HongBaoEnc.UseChatHongbao.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatHongbao : GameBase
{
    [SerializeField] Text tip;
    [SerializeField] Button sure;
    [SerializeField] Button close;
    [SerializeField] GameObject cipherPanel;
    [SerializeField] GameObject cyjl_Panel;

    /// <summary>
    /// The input fields are assigned only in the Set methods, and the sure button that calls the
    /// Send methods is wired there too, so a Send always runs after its matching Set.
    /// </summary>
    InputField cipher_inputField;
    InputField cCount_inputField;
    InputField cLength_inputField;
    InputField idiom_inputField;
    int num = 1;

    public override void Init()
    {
        close.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }

    public override void AddComponentTts() { }

    public void SetCipherHongbao()
    {
        // Only one of the two panels is visible, chosen by which Set method the caller invokes.
        cipherPanel.SetActive(true);
        cyjl_Panel.SetActive(false);
        sure.onClick.AddListener(() =>
        {
            SendCipherHongbao();
        });
        cipher_inputField = transform.Find("Bg/Cipher/InputField").GetComponent<InputField>();
        cCount_inputField = transform.Find("Bg/Cipher/InputField1").GetComponent<InputField>();
        cLength_inputField = transform.Find("Bg/Cipher/InputField2").GetComponent<InputField>();

        tip.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter the password (3-10 characters)" : "请输入口令（3-10字）";

        CreateMainMenuElement("请输入口令，限制3到10个字", 
            "Please enter the password, limited to 3 to 10 characters", 
            GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, tip);
        CreateMainMenuElement("口令", "Password", 
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cipher_inputField);
        CreateMainMenuElement("遮挡字符序号", 
            "Mask Character Index", 
            GesturesActionType.AT_SOUNDTEXT, null, 
            ScreenArea.Screen_PartI, null, cCount_inputField, GesturesElementControl.GEC_NONE, 
            "从第几个字符开始遮挡，填0或不填则不遮挡", 
            "Start masking from which character? Fill 0 or leave empty for no masking.");
        CreateMainMenuElement("遮挡字符长度", 
            "Mask Character Length", 
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cLength_inputField, 
            GesturesElementControl.GEC_NONE, "遮挡几个字符，填0或不填则不遮挡", 
            "How many characters to mask? Fill 0 or leave empty for no masking.");
        CreateMainMenuElement("确定发送", "Confirm Send", 
            GesturesActionType.AT_SOUNDTEXT, null, 
            ScreenArea.Screen_PartI, null, sure);

        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    public void SetCYJLHongbao()
    {
        cipherPanel.SetActive(false);
        cyjl_Panel.SetActive(true);
        sure.onClick.AddListener(() =>
        {
            SendCYJLHongbao();
        });
        tip.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter a four-character idiom" : "请输入四字成语";

        idiom_inputField = transform.Find("Bg/CYJL/InputField").GetComponent<InputField>();

        CreateMainMenuElement("请输入一个四字成语", "Please enter a four-character idiom", 
            GesturesActionType.AT_CALLBACKTEXT, null, 
            ScreenArea.Screen_PartI, null, tip);
        CreateMainMenuElement("成语", "Idiom", 
            GesturesActionType.AT_SOUNDTEXT, null, 
            ScreenArea.Screen_PartI, null, idiom_inputField);
        CreateMainMenuElement("确定发送", "Confirm Send",
            GesturesActionType.AT_SOUNDTEXT, null, 
            ScreenArea.Screen_PartI, null, sure);

        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    void SendCipherHongbao()
    {
        // Both values are 1-byte numbers. Empty, non-numeric or above-255 text fails TryParse and
        // leaves 0, which means no masking.
        byte index = 0;
        byte length = 0;
        byte.TryParse(cCount_inputField.text, out index);
        byte.TryParse(cLength_inputField.text, out length);

        // Checks run in order and the first failure shows a message and stops, so nothing is sent
        // until the password is 3 to 10 characters long and has no '*' or ','.
        if(cipher_inputField.text.Length< 3 || cipher_inputField.text.Length > 10)
        {
            GameBase.Msg("请输入合理的口令，限制3到10字", "Please enter a valid password, limited to 3-10 characters");
            return;
        }
        if(cipher_inputField.text.Contains("*"))
        {
            GameBase.Msg("口令中不能含有符号*", "Password cannot contain the symbol *");
            return;
        }
        if (cipher_inputField.text.Contains(","))
        {
            GameBase.Msg("口令中不能含有符号,", "Password cannot contain the symbol ,");
            return;
        }
        if (index > cipher_inputField.text.Length)
        {
            GameBase.Msg("请输入合理的遮挡字符起始位置，限制" + cipher_inputField.text.Length + "以内", "Please enter a valid mask start position, limited to within " + cipher_inputField.text.Length);
            return;
        }
        // The mask length may be at most half the password length, rounded down. A 7-character
        // password allows at most 3, so an entry of 4 is rejected.
        if (length > cipher_inputField.text.Length/2)
        {
            GameBase.Msg("请输入合理的遮挡字符长度，限制"+ (cipher_inputField.text.Length / 2) + "以内", "Please enter a valid mask length, limited to within " + (cipher_inputField.text.Length / 2));
            return;
        }
        //发送口令红包
        if (index == 0 || length == 0)
        {
            HongBaoEnc.UseChatHongbao(20034, 1, cipher_inputField.text, 0, 0);
        }
        else
        {
            // The typed position counts from 1 and is sent counting from 0: position 2 with length
            // 3 goes out as 1, 3.
            HongBaoEnc.UseChatHongbao(20034, 1, cipher_inputField.text, (byte)(index - 1), length);
        }
    }

    void SendCYJLHongbao()
    {
        // The idiom must be exactly four characters as string Length counts them, and it is always
        // sent without a mask.
        if (idiom_inputField.text.Length != 4)
        {
            GameBase.Msg("请输入合理的四字成语", "Please enter a valid four-character idiom");
            return;
        }
        HongBaoEnc.UseChatHongbao(20035, 2, idiom_inputField.text, 0, 0);
    }
}
