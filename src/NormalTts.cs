/*
 * A GameBase layer that is shown and hidden rather than destroyed. It registers as top listener on
 * enable, unregisters and runs CloseCb on disable, and on a tap plays a back sound and triggers
 * the first screen area's return event.
 */
using UnityEngine;
using System;

public class NormalTts : GameBase
{
    public Action CloseCb;
    private void OnEnable()
    {
        AddGesturesListener(this);
    }

    private void OnDisable()
    {
        RemoveGesturesListener(this);
        if (null != CloseCb)
        {
            CloseCb.Invoke();
        }
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        bool isMenu = IsMainMenu(ScreenArea.Screen_PartI);
        screenList[0].TriggerReturnEventCb();
        if (isMenu)
        {
            gameObject.SetActive(false);
        }
    }
}
