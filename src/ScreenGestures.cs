/*
 * Runs spoken gesture navigation over the menu tree. One MenuLayer holds the shared state: the
 * layer being browsed (currentMenuLayer), the focused element (currentElem), the dynamic element
 * in use (dynamicElem) and the bJumpToSkip flag. ExecuteNextAction and ExecutePreAction move the
 * layer's nCurSound past skip-flagged items, then speak or run the chosen item, while
 * ExecuteCurAction repeats the current one. TriggerClickEvent enters an item's children or dynamic
 * list, and TriggerReturnEvent runs the item's down callback and climbs back to the parent layer.
 * Dynamic layers have no fixed children, so while one is entered these methods pass the gesture to
 * its dynamicGestures object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//手势菜单管理
public partial class ScreenGestures
{
    /// <summary>
    /// Root of the menu tree and holder of all navigation state; the other methods read and write
    /// it directly.
    /// </summary>
    private MenuLayer menuLayer = new MenuLayer();

    /// <summary>
    /// 获取菜单层
    /// </summary>
    /// <returns></returns>
    private MenuBaseLayer GetMenuBaseLayer()
    {
        // Has a side effect: the first call after the pointer is cleared sets currentMenuLayer to
        // the root, which IsMainMenu and later calls then see.
        MenuBaseLayer BaseLayer = null;
        if (null == menuLayer.currentMenuLayer)
        {
            BaseLayer              = menuLayer as MenuBaseLayer;
            menuLayer.currentMenuLayer = BaseLayer;
        }
        else
        {
            BaseLayer = menuLayer.currentMenuLayer;
        }
        return BaseLayer;
    }

    /// <summary>
    /// 查找菜单元素
    /// </summary>
    /// <param name="nElemId">菜单元素的id</param>
    /// <param name="Menu">查找的菜单层</param>
    /// <param name="FindMenu">返回找到的菜单层</param>
    private void FindScreenElement(int nElemId, MenuBaseLayer Menu, ref MenuBaseLayer FindMenu)
    {
        // Depth-first: each item is checked, then its subtree. A match found deeper returns only
        // from that level, so the outer loop keeps scanning. With duplicate ids, the last match in
        // scan order is the one left in FindMenu.
        if (null == Menu)
            return;

        if (nElemId <= 0)
            return;

        foreach (ScreenElement item in Menu.menuElementList)
        {
            if (nElemId == item.GetElmentID)
            {
                FindMenu = item as MenuBaseLayer;
                return;
            }
            else
            {
                FindScreenElement(nElemId, item, ref FindMenu);
            }
        }
    }

    /// <summary>
    /// Tests the GEC_LR_SKIP bit of ElemCtrl, so it still reports a skip when other bits are set
    /// too.
    /// </summary>
    protected bool ElementSkip(ScreenElement elem) 
    {
        if ((elem.cbObject.ElemCtrl & GesturesElementControl.GEC_LR_SKIP) != 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 执行下一个菜单项目
    /// </summary>
    public void ExecuteNextAction()
    {
        int itemCount = 0;
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        itemCount = BaseLayer.menuElementList.Count;
        //动态菜单处理
        if (itemCount == 0 && menuLayer.currentElem != null && menuLayer.dynamicElem != null)
        {
            // A dynamic layer has an empty list. When focus sits on its DyanmicChild, the step
            // goes to dynamicGestures.NextItem and nCurSound is left alone.
            ScreenElement _Parent = menuLayer.dynamicElem as ScreenElement;
            if (_Parent != null)
            {
                if (_Parent.ComponentType == GesturesComponentType.ComponentType_Dynamic && _Parent.dynamicGestures != null &&
                    menuLayer.currentElem == _Parent.dynamicGestures.DyanmicChild)
                {
                    menuLayer.currentElem = _Parent.dynamicGestures.DyanmicChild;
                    _Parent.dynamicGestures.NextItem();
                    return;
                }
            }
        }

        ScreenElement elem;

        // Each pass steps one item forward, then clamps. Example: nCurSound -1 is not incremented
        // and becomes 0, the first item. With 3 items, moving from 2 to 3 clamps back to 2 and
        // plays the edge sound.
        while (true)
        {
            if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
            {
                BaseLayer.nCurSound++;
            }

            if (BaseLayer.nCurSound < 0)
            {
                BaseLayer.nCurSound = 0;
            }

            if (BaseLayer.nCurSound > itemCount - 1)
            {
                BaseLayer.nCurSound = itemCount - 1;
                //音效处理
                AudioManager.PlayAudio("Sound/System/edge", false, null, (UInt16)SoundHierarchy.System, null, null, false);
            }

            if (itemCount > 0)
            {

                if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
                {
                    elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
                    menuLayer.dynamicElem = null;

                    // A flagged item in the middle continues the loop to the next one. A flagged
                    // item at index 0 matches neither branch and is selected as it is.
                    if (ElementSkip(elem))
                    {
                        if(BaseLayer.nCurSound > 0 && BaseLayer.nCurSound < itemCount - 1)
                        {
                            continue;
                        }
                        else if (BaseLayer.nCurSound == itemCount - 1)
                        {
                            // Flagged last item: the code scans back for the last item whose
                            // ElemCtrl is not exactly GEC_LR_SKIP. Example: [A, B, skip] from 1
                            // lands on B with the edge sound. If no item qualifies, the last item
                            // stays.
                            for(int i = itemCount - 1; i >= 0; i--)
                            {
                                if (BaseLayer.menuElementList[i].cbObject.ElemCtrl != GesturesElementControl.GEC_LR_SKIP)
                                {
                                    BaseLayer.nCurSound = i;
                                    elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
                                    AudioManager.PlayAudio("Sound/System/edge", false, null, (UInt16)SoundHierarchy.System, null, null, false);
                                    break;
                                }
                            } 
                        }
                    }
                    break;
                }
                else
                {
                    return;
                }
            }
            else
            {
                // An empty layer with no dynamic state does nothing.
                return;
            }
        }


        // Fills cbObject so the callback knows the index and that the move was to the right.
        menuLayer.currentElem = elem;
        elem.cbObject.SoundIndex = BaseLayer.nCurSound;
        elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;
        elem.cbObject.Direction = GesturesDirection.GD_RIGHT;
        switch (elem.cbObject.ActionType)
        {
            case GesturesActionType.AT_SOUNDTEXT:
                {
                    // Detail mode speaks the text, the control-type name, then ". " for English or
                    // "。" otherwise, then DetailText; the {3} before {2} in the format gives that
                    // order. Without detail mode only the text and control-type name are spoken.
                    // An empty SoundText speaks nothing.
                    if (elem.SoundText.Length != 0)
                    {
                        if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                        else
                            PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                    }
                    break;
                }
            // Action items only run their callback; nothing is spoken here.
            case GesturesActionType.AT_ACTION:
                {
                    if (elem.cb != null)
                    {
                        elem.cb(ref elem.cbObject);
                    }
                    break;
                }
            case GesturesActionType.AT_CALLBACKTEXT:
                {
                    //优先使用回调函数的朗读信息，没有则读配置表的
                    if (elem.cb != null)
                    {
                        // SoundString is cleared and UpdateType set before the call. A non-null
                        // SoundString afterwards therefore means the callback supplied text this
                        // time, which wins over SoundText.
                        elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_SoundText;
                        elem.cbObject.SoundString = null;
                        //执行回调，获得朗读内容
                        elem.cb(ref elem.cbObject);
                        //如果有朗读数据，就是用此数据
                        if (elem.cbObject.SoundString != null)
                        {
                            if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.cbObject.SoundString, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                            else
                                PlatformAdaptManage.GetInstance.PlayTextSound(elem.cbObject.SoundString + ControlTypes.ControlTypesName(elem.cbObject.UIObject));

                            break;
                        }
                        elem.cbObject.SoundString = null;

                    }
                    // Fallback when there is no callback or it gave no text: speak the configured
                    // SoundText.
                    if (elem.SoundText.Length != 0)
                    {
                        if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                        else
                            PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 执行上一个菜单项目
    /// </summary>
    public void ExecutePreAction()
    {
        // Mirror of ExecuteNextAction with Direction left. Its dynamic check returns whenever
        // dynamicElem is Dynamic, even without dynamicGestures, and unlike ExecuteNextAction it
        // does not require focus to be on DyanmicChild.
        int itemCount = 0;
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();

        itemCount = BaseLayer.menuElementList.Count;


        //动态菜单处理
        if (itemCount == 0 && menuLayer.currentElem != null && menuLayer.dynamicElem != null)
        {
            ScreenElement ParentElem = menuLayer.dynamicElem as ScreenElement;
            if (ParentElem != null)
            {
                if (ParentElem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
                {
                    if (ParentElem.dynamicGestures != null)
                    {
                        menuLayer.currentElem = ParentElem.dynamicGestures.DyanmicChild;
                        ParentElem.dynamicGestures.PreItem();
                    }
                    return;
                }
            }
        }
        ScreenElement elem;
        while (true)
        {


            // Example: from 0, the step gives -1, which clamps to 0 with the edge sound. An
            // nCurSound of -1 is not decremented and also becomes 0 with the edge sound.
            if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
            {
                BaseLayer.nCurSound--;
            }

            if (BaseLayer.nCurSound < 0)
            {
                BaseLayer.nCurSound = 0;
                //音效处理
                AudioManager.PlayAudio("Sound/System/edge", false, null, (UInt16)SoundHierarchy.System, null, null, false);
            }
            else if (BaseLayer.nCurSound > itemCount - 1)
            {
                BaseLayer.nCurSound = itemCount - 1;

            }

            if (itemCount > 0)
            {
                elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
                menuLayer.dynamicElem = null;

                if (ElementSkip(elem))
                {
                    // A flagged item in the middle keeps moving back. A flagged last item is
                    // selected as it is.
                    if(BaseLayer.nCurSound > 0 && BaseLayer.nCurSound < itemCount - 1)
                    {
                        continue;
                    }
                    else if(BaseLayer.nCurSound == 0)
                    {
                        // Flagged first item: the code scans forward to the first item whose
                        // ElemCtrl is not exactly GEC_LR_SKIP and plays the edge sound.
                        for(int i = 0; i < itemCount; i++)
                        {
                            if (BaseLayer.menuElementList[i].cbObject.ElemCtrl != GesturesElementControl.GEC_LR_SKIP)
                            {
                                BaseLayer.nCurSound = i;
                                elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
                                AudioManager.PlayAudio("Sound/System/edge", false, null, (UInt16)SoundHierarchy.System, null, null, false);
                                break;
                            }
                        }
                    }
                }
                break;
            }
            else
            {
                return;
            }

        }
        // Same announce steps as ExecuteNextAction, with Direction left.
        menuLayer.currentElem = elem;
        elem.cbObject.SoundIndex = BaseLayer.nCurSound;
        elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;
        elem.cbObject.Direction = GesturesDirection.GD_LEFT;
        switch (elem.cbObject.ActionType)
        {
            case GesturesActionType.AT_SOUNDTEXT:
                {
                    if (elem.SoundText.Length != 0)
                    {
                        if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                        else
                            PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                    }
                    break;
                }
            case GesturesActionType.AT_ACTION:
                {

                    if (elem.cb != null)
                    {
                        elem.cb(ref elem.cbObject);
                    }
                    break;
                }
            case GesturesActionType.AT_CALLBACKTEXT:
                {
                    //优先使用回调函数的朗读信息，没有则读配置表的
                    if (elem.cb != null)
                    {
                        elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_SoundText;
                        elem.cbObject.SoundString = null;
                        //执行回调，获得朗读内容
                        elem.cb(ref elem.cbObject);
                        //如果有朗读数据，就是用此数据
                        if (elem.cbObject.SoundString != null)
                        {
                            if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.cbObject.SoundString, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                            else

                                PlatformAdaptManage.GetInstance.PlayTextSound(elem.cbObject.SoundString + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                            break;
                        }
                        elem.cbObject.SoundString = null;

                    }
                    if (elem.SoundText.Length != 0)
                    {
                        if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                        else

                            PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 执行当前菜单项目
    /// </summary>
    public void ExecuteCurAction()
    {
        // Re-announces the selected item without moving, and ignores skip flags. It never sets
        // Direction, so the callback sees the direction from the last gesture.
        int itemCount = 0;
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();

        itemCount = BaseLayer.menuElementList.Count;

        //动态菜单处理
        if (itemCount == 0 && menuLayer.currentElem != null && menuLayer.dynamicElem != null)
        {
            ScreenElement ParentElem = menuLayer.dynamicElem as ScreenElement;
            if (ParentElem != null)
            {
                if (ParentElem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
                {
                    if (ParentElem.dynamicGestures != null)
                    {
                        // The same dynamic hand-off, to CurItem.
                        menuLayer.currentElem = ParentElem.dynamicGestures.DyanmicChild;
                        ParentElem.dynamicGestures.CurItem();
                    }
                    return;
                }
            }
        }
        // Clamps the index. Example: 5 with 3 items becomes 2, and -1 becomes 0. An empty layer
        // ends with nCurSound -1.
        if (BaseLayer.nCurSound < 0)
        {
            BaseLayer.nCurSound = 0;
        }
        else if (BaseLayer.nCurSound > itemCount - 1)
        {
            BaseLayer.nCurSound = itemCount - 1;
        }

        if (itemCount > 0)
        {
            // Also clears dynamicElem, so the Execute methods stop routing to a dynamic list.
            ScreenElement elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
            menuLayer.dynamicElem = null;
            menuLayer.currentElem = elem;
            elem.cbObject.SoundIndex = BaseLayer.nCurSound;
            elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;

            switch (elem.cbObject.ActionType)
            {
                case GesturesActionType.AT_SOUNDTEXT:
                    {
                        if (elem.SoundText.Length != 0)
                        {
                            if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                            else
                                PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));

                        }
                        break;
                    }
                case GesturesActionType.AT_ACTION:
                    {
                        if (elem.cb != null)
                        {
                            elem.cb(ref elem.cbObject);
                        }
                        break;
                    }
                case GesturesActionType.AT_CALLBACKTEXT:
                    {
                        // Same callback-first, SoundText-fallback speech as ExecuteNextAction.
                        if (elem.cb != null)
                        {
                            elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_SoundText;
                            elem.cbObject.SoundString = null;
                            elem.cb(ref elem.cbObject);
                            if (elem.cbObject.SoundString != null)
                            {
                                if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.cbObject.SoundString, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                                else
                                    PlatformAdaptManage.GetInstance.PlayTextSound(elem.cbObject.SoundString + ControlTypes.ControlTypesName(elem.cbObject.UIObject));

                                break;
                            }
                            elem.cbObject.SoundString = null;
                        }
                        if (elem.SoundText.Length != 0)
                        {
                            if (Global.GetInstance.Fairyland.IsDetail && elem.DetailText != null)
                                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{3}{2}", elem.SoundText, ControlTypes.ControlTypesName(elem.cbObject.UIObject), elem.DetailText, PlatformAdaptManage.GetInstance.UseEnglish ? ". " : "。"));
                            else
                                PlatformAdaptManage.GetInstance.PlayTextSound(elem.SoundText + ControlTypes.ControlTypesName(elem.cbObject.UIObject));
                        }
                        break;
                    }
            }
        }

    }

    /// <summary>
    /// Matches exact runtime types only, so subclasses of Button, Toggle or InputField are not
    /// handled. Returns true only when a control that allows interaction was acted on.
    /// </summary>
    protected bool ResponseEvent(UnityEngine.Object UIObject)
    {
        if (null != UIObject)
        {
            System.Type ObjType = UIObject.GetType();
            if (ObjType == typeof(Button))
            {
                if ((UIObject as Button).interactable)
                {
                    (UIObject as Button).onClick.Invoke();
                    return true;
                }
            }
            else if (ObjType == typeof(Toggle))
            {
                if (true == (UIObject as Toggle).interactable)
                {
                    (UIObject as Toggle).isOn = !(UIObject as Toggle).isOn;
                     // Speaks the toggle's new state, passing both a Chinese and an English
                     // phrase.
                     PlatformAdaptManage.GetInstance.PlayTextSound((UIObject as Toggle).isOn ? "已选择" : "未选择",
                        (UIObject as Toggle).isOn ? "Selected" : "Not selected");
                    return true;
                }
            }
            else if (ObjType == typeof(InputField))
            {
                if (true == (UIObject as InputField).interactable)
                {
                    // Hands the field to the platform layer to start text input.
                    PlatformAdaptManage.GetInstance.ActiveInputField((UIObject as InputField));
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 触发Enter消息
    /// </summary>
    public void TriggerClickEvent()
    {
        // Acts only when nCurSound points at an item of the browsed layer. Otherwise only the
        // dynamic forwarding at the end can run.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        int itemCount = BaseLayer.menuElementList.Count;
        if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
        {
            ScreenElement elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
            //dir Menu have tts conlrol,so if need use dir menu,you have to pass a bool
            //variable to  indicate whether use  tts for this menu or not. at the time we
            //use different method to distinguish current dir Menu
            if (MyWorldLayer.GetInstance != null)
            {
                // A false from JudgeTTs aborts before any state changes.
                if (!MyWorldLayer.GetInstance.JudgeTTs(elem))
                {
                    return;
                }
            }

            // A Common or MainCommon item with children becomes the browsed layer. A leaf stays in
            // the current layer.
            if (elem.ComponentType == GesturesComponentType.ComponentType_MainCommon || elem.ComponentType == GesturesComponentType.ComponentType_Common)
            {

                if (elem.menuElementList.Count > 0)
                {
                    menuLayer.currentMenuLayer = elem;
                }
            }
            else if (elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                // A Dynamic item is entered only when its list has items. It also becomes
                // dynamicElem, which the Execute methods check.
                if (elem.dynamicGestures != null && elem.dynamicGestures.Count > 0)
                {
                    menuLayer.currentMenuLayer = elem;
                    menuLayer.dynamicElem = elem;
                }
            }

            // Direction up tells the callback this was an activation.
            menuLayer.currentElem = elem;
            elem.cbObject.SoundIndex = BaseLayer.nCurSound;
            elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;
            elem.cbObject.Direction = GesturesDirection.GD_UP;
            //先判断是 固定菜单项 还是动态菜单项
            if (elem.ComponentType == GesturesComponentType.ComponentType_Common || elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
            {

                // Callback-text items get Update_cb_function, so the callback can tell activation
                // from a request for speech.
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_function;
                }

                //执行按键动作
                if (elem.cb != null && (elem.cbObject.UIObject == null || elem.cbObject.UIObject.GetType() != typeof(InputField)))
                {
                    // A callback takes precedence, except for InputField targets. Those always go
                    // to ResponseEvent so the field gets focus; without a callback, ResponseEvent
                    // presses or toggles the UI object.
                    elem.cb(ref elem.cbObject);
                }
                else
                {
                    ResponseEvent(elem.cbObject.UIObject);
                }

            }
            else if (elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_function;
                }
                //执行按键动作
                if (elem.cb != null && (elem.cbObject.UIObject == null || elem.cbObject.UIObject.GetType() != typeof(InputField)))
                {
                    elem.cb(ref elem.cbObject);
                }
                else
                {
                    ResponseEvent(elem.cbObject.UIObject);
                }

                //触发下一层菜单
                AudioManager.PlayAudio("Sound/System/click2", false, null, (UInt16)SoundHierarchy.Button, null, null, false);

                // When the list was entered above, the browsed layer is this element with no
                // children and dynamicElem is set. ExecuteCurAction therefore hands off to
                // dynamicGestures.CurItem. The callback then runs a second time with the same
                // cbObject.
                menuLayer.currentElem = elem.dynamicGestures.DyanmicChild;
                ExecuteCurAction();
                if (elem.cb != null)
                {
                    elem.cb(ref elem.cbObject);
                }
                return;
            }
            // Announces the selected item of the layer just entered.
            if (elem.menuElementList.Count > 0)
            {
                //朗读下一层菜单
                ExecuteCurAction();
            }
        }

        // Inside a dynamic layer the browsed layer has no items. The click is forwarded as a
        // callback action to dynamicGestures, but only when focus is a direct child of
        // dynamicElem.
        ScreenElement dynamicParent = BaseLayer as ScreenElement;
        if (itemCount == 0 && dynamicParent != null)
        {
            if (dynamicParent.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                if (menuLayer.dynamicElem != null && menuLayer.currentElem.parentNode == menuLayer.dynamicElem)
                {
                    //执行回调
                    dynamicParent.dynamicGestures.ExecuteDynamicAction((int)GesturesActionIndex.AI_DIR_Callback,
                        GesturesDirection.GD_UP, ActionCallBackUpdate.Update_cb_function);
                }
            }
        }
    }

    /// <summary>
    /// 朗读详情
    /// </summary>
    public void SpeakElementDetail()
    {
        // Speaks DetailText of the selected item. Nothing happens for a null detail or an index
        // out of range.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        int itemCount = BaseLayer.menuElementList.Count;
        if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
        {
            ScreenElement elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
            if (elem.DetailText != null)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(elem.DetailText);
            }
        }
    }

    /// <summary>
    /// 退出回车
    /// </summary>
    public void TriggerReturnEvent()
    {
        // Runs the selected item's callback with Direction down, then climbs one layer and
        // announces the item that was entered.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        ScreenElement dynamicParent = BaseLayer as ScreenElement;
        int itemCount = BaseLayer.menuElementList.Count;

        if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
        {
            ScreenElement elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
            elem.cbObject.SoundIndex = BaseLayer.nCurSound;
            elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;
            elem.cbObject.Direction = GesturesDirection.GD_DOWN;
            if (elem.ComponentType == GesturesComponentType.ComponentType_Common || elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
            {
                //执行按键动作
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_DownAction;
                }
                if (elem.cb != null)
                {
                    // The flag is cleared before the callback. If the callback calls JumpToLayer
                    // or NoJump, both of which set it, the climb below is skipped and the flag
                    // reset.
                    menuLayer.bJumpToSkip = false;
                    elem.cb(ref elem.cbObject);
                    if (menuLayer.bJumpToSkip)
                    {
                        menuLayer.bJumpToSkip = false;
                        return;
                    }
                }
            }
            else if (elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                //执行按键动作
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_DownAction;
                }
                //执行按键动作
                if (elem.cb != null)
                {
                    menuLayer.bJumpToSkip = false;
                    elem.cb(ref elem.cbObject);
                    if (menuLayer.bJumpToSkip)
                    {
                        menuLayer.bJumpToSkip = false;
                        return;
                    }
                }

            }
        }

        if (itemCount == 0 && dynamicParent != null)
        {
            if (dynamicParent.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                if (menuLayer.dynamicElem != null && menuLayer.currentElem.parentNode == menuLayer.dynamicElem)
                {
                    // The same jump check around the dynamic list's callback. Without a jump, the
                    // parent of the dynamic layer becomes both the browsed layer and dynamicElem,
                    // and is then announced.
                    menuLayer.bJumpToSkip = false;
                    //执行回调
                    dynamicParent.dynamicGestures.ExecuteDynamicAction((int)GesturesActionIndex.AI_DIR_Callback,
                        GesturesDirection.GD_UP, ActionCallBackUpdate.Update_cb_DownAction);
                    if (menuLayer.bJumpToSkip)
                    {
                        menuLayer.bJumpToSkip = false;
                        return;
                    }
                    menuLayer.currentMenuLayer = BaseLayer.parentNode;
                    menuLayer.dynamicElem = BaseLayer.parentNode;
                    menuLayer.currentElem = null;
                    ExecuteCurAction();
                    return;
                }
            }

        }

        // Climbs only when the focus has a parent. The entered layer becomes currentElem, and the
        // parent's nCurSound still points at it, so it is announced again. Example: root item 2
        // entered, then return announces root item 2. For a top-level layer the parent is null,
        // which GetMenuBaseLayer maps back to the root.
        menuLayer.dynamicElem = null;
        if (menuLayer.currentElem != null && menuLayer.currentElem.parentNode != null)
        {
            menuLayer.currentMenuLayer = BaseLayer.parentNode;
            menuLayer.currentElem = BaseLayer;
            ExecuteCurAction();
        }
    }

    /// <summary>
    /// 退出回车
    /// </summary>
    public void TriggerReturnEventCb()
    {
        // Runs the same down callbacks as TriggerReturnEvent but never climbs a layer and ignores
        // bJumpToSkip.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        ScreenElement dynamicParent = BaseLayer as ScreenElement;
        int itemCount = BaseLayer.menuElementList.Count;

        if (BaseLayer.nCurSound >= 0 && BaseLayer.nCurSound < itemCount)
        {
            ScreenElement elem = BaseLayer.menuElementList[BaseLayer.nCurSound];
            elem.cbObject.SoundIndex = BaseLayer.nCurSound;
            elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_None;
            elem.cbObject.Direction = GesturesDirection.GD_DOWN;
            if (elem.ComponentType == GesturesComponentType.ComponentType_Common || elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
            {
                //执行按键动作
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_DownAction;
                }
                if (elem.cb != null)
                {
                    elem.cb(ref elem.cbObject);
                }
            }
            else if (elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                //执行按键动作
                if (elem.cbObject.ActionType == GesturesActionType.AT_CALLBACKTEXT)
                {
                    elem.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_DownAction;
                }
                //执行按键动作
                if (elem.cb != null)
                {
                    elem.cb(ref elem.cbObject);
                }

            }
        }

        if (itemCount == 0 && dynamicParent != null)
        {
            if (dynamicParent.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                if (menuLayer.dynamicElem != null && menuLayer.currentElem.parentNode == menuLayer.dynamicElem)
                {
                    //执行回调
                    dynamicParent.dynamicGestures.ExecuteDynamicAction((int)GesturesActionIndex.AI_DIR_Callback,
                        GesturesDirection.GD_UP, ActionCallBackUpdate.Update_cb_DownAction);
                }
            }

        }

    }

    /// <summary>
    /// 是否在主菜单
    /// </summary>
    /// <returns></returns>
    public bool IsMainMenu()
    {
        // Judges the focused element, or the browsed layer when nothing is focused.
        MenuBaseLayer Layer = menuLayer.currentElem;
        if (Layer == null)
            Layer = menuLayer.currentMenuLayer;

        ScreenElement _curMenu = Layer as ScreenElement;

        // No focus at all, or no focus while browsing the root (not a ScreenElement), counts as
        // the main menu.
        if (null == menuLayer.currentElem && null == menuLayer.currentMenuLayer)
            return true;
        else if (null == _curMenu && null == menuLayer.currentElem)
            return true;
        else
        {
            // Otherwise only a top-level element, one with no parent, of type Dynamic or
            // MainCommon counts. A top-level Common element returns false.
            if (_curMenu != null && Layer.parentNode == null)
            {
                if (_curMenu.ComponentType == GesturesComponentType.ComponentType_Dynamic || _curMenu.ComponentType == GesturesComponentType.ComponentType_MainCommon)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 焦点是否属于指定父菜单
    /// </summary>
    /// <param name="MenuId"></param>
    /// <returns></returns>
    public bool IsFocusBelongToParent(int MenuId)
    {
        // Checks one level only: true when the focused element's direct parent has this id.
        // Grandparents do not count, and ids of 0 or below always give false.
        if (MenuId <= 0)
            return false;

        if (menuLayer.currentElem != null)
        {
            ScreenElement CurElem = menuLayer.currentElem as ScreenElement;
            if (CurElem != null)
            {
                if (CurElem.parentNode != null)
                {
                    return (CurElem.parentNode.GetElmentID == MenuId);
                }
            }
        }
        return false;
    }

}
