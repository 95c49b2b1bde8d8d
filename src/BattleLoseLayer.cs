/*
 * Shows the lose screen and wires its close button and three option buttons. Init gives each
 * button a click handler: close destroys the layer's own object, the first two load the Skill and
 * Equipment scenes, and the third calls PattnerEnc.ReqGetList. AddComponentTts registers the
 * message text and each option label as spoken menu elements, then jumps to the first element.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleLoseLayer : GameBase
{
    [SerializeField]
    Button closeBtn;
    [SerializeField]
    Button optionBtn1;
    [SerializeField]
    Button optionBtn2;
    [SerializeField]
    Button optionBtn3;
    public override void Init()
    {
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        optionBtn1.onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("Skill");
        });
        optionBtn2.onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("Equipment");
        });
        optionBtn3.onClick.AddListener(() =>
        {
            PattnerEnc.ReqGetList();
        });
    }

    public override void AddComponentTts()
    {
        // Each element's spoken text is read from its label when it is registered, so later label
        // changes are not picked up.
        CreateMainMenuElement(transform.Find("Bg/ContentBg/Text").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI, null, transform.Find("Bg/ContentBg/Text"));
        CreateMainMenuElement(optionBtn1.transform.Find("Text").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI, null, optionBtn1);
        CreateMainMenuElement(optionBtn2.transform.Find("Text").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI, null, optionBtn2);
        CreateMainMenuElement(optionBtn3.transform.Find("Text").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI, null, optionBtn3);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}
