/*
 * Closes on its button and, for speech, registers one callback element per child of Bg/Rule that
 * reads that child's current text with symbols replaced, then jumps to the first element.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldBossExplainLayer : GameBase
{
    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(   
        ()=> {
            GameObject.Destroy(this.gameObject);
        });

    }

    public override void AddComponentTts()
    {
        for (int i = 0; i < transform.Find("Bg/Rule").childCount; ++i)
        {
            // Children are looked up by name, so they must be named "0", "1" and so on, in order.
            Text textTemp = transform.Find(string.Format("Bg/Rule/{0}", i)).GetComponent<Text>();

            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = GlobalMethod.ReplaceSymbol(textTemp.text);
                }
            }, ScreenArea.Screen_PartI, null, textTemp.transform);
        }

        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}
