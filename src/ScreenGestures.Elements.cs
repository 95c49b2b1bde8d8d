/*
 * Builds and edits the gesture menu tree rooted at menuLayer, and sets which item of a layer is
 * selected. Each ScreenElement holds its children in menuElementList, so the tree is nested lists
 * searched depth-first by id through FindScreenElement. The add, insert and delete methods resolve
 * the parent layer and change its list. They also keep that layer's nCurSound index and
 * menuLayer's currentElem and currentMenuLayer pointers in line with the edit, so navigation never
 * focuses a removed node. Index, jump and skip methods move the selection. For layers of the
 * Dynamic type they hand off to the element's dynamicGestures object instead of nCurSound, and
 * most of them finish by calling ExecuteCurAction to announce the new item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenGestures
{

    /// <summary>
    /// 获取当前菜单元素
    /// </summary>
    public ScreenElement GetCurElement()
    {
        // The as cast also yields null when currentElem is set but is not a ScreenElement, so
        // callers get null for any focus that is not a real menu element.
        if ( menuLayer.currentElem != null )
        {
            return menuLayer.currentElem as ScreenElement;
        }
        return null;
    }


    /// <summary>
    /// 菜单层新建一个菜单
    /// </summary>
    /// <param name="nElemId">指定的菜单id,为0则 创建顶层菜单</param>
    /// <param name="Elem"></param>
    /// <param name="ComponentType">菜单的类型</param>
    private MenuBaseLayer CreateScreenElement(int nElemId, ScreenElement Elem, GesturesComponentType ComponentType)
    {
        // Resolves the layer that Elem will go under but does not add Elem to any list; the
        // callers do that. An nElemId of 0 or below, or an id that matches no element, falls back
        // to the root menuLayer. Example: nElemId 7 with no element 7 in the tree gives the root,
        // and Elem's parent is cleared.
        MenuBaseLayer BaseLayer = null;

        // FindScreenElement leaves BaseLayer null when the search finds nothing, and the next
        // check turns that into the root.
        if (nElemId > 0)
            FindScreenElement(nElemId, menuLayer as MenuBaseLayer, ref BaseLayer);

        if (BaseLayer == null)
        {
            BaseLayer = menuLayer as MenuBaseLayer;
            Elem.SetParentNode(null);
        }

        // Root-level elements keep the null parent set above. Only elements placed under another
        // ScreenElement get a parent link, which ResetCurrentLayerMenu, TriggerReturnEvent and
        // IsMainMenu later walk.
        if (BaseLayer != menuLayer)   //是自定义父菜单
        {
            ScreenElement _ParentLayer = BaseLayer as ScreenElement;
            if (_ParentLayer != null)
            {
                Elem.SetParentNode(_ParentLayer);
            }
        }

        Elem.ComponentType = ComponentType;
        return BaseLayer;
    }

    /// <summary>
    /// 添加菜单元素
    /// </summary>
    public int AddScreenElement(int nElemId, ScreenElement Elem, GesturesComponentType ComponentType)
    {
        // Appends Elem at the end of the resolved layer.
        MenuBaseLayer BaseLayer = CreateScreenElement(nElemId, Elem, ComponentType);
        // Throws before the list is touched when the parent is a Dynamic element, so dynamic
        // layers get no fixed children this way.
        NoSupport(BaseLayer);
        BaseLayer.menuElementList.Add(Elem);
        // Runs only when the target is the layer being browsed. GetMenuBaseLayer also defaults
        // currentMenuLayer to the root if it was null. currentElem is re-pointed at the item under
        // nCurSound, and an index out of range, such as -1 for an empty layer, clears the focus.
        if (BaseLayer != null && BaseLayer == GetMenuBaseLayer())
        {
            int Index = BaseLayer.nCurSound;
            if (Index >= 0 && Index < BaseLayer.menuElementList.Count)
                menuLayer.currentElem = BaseLayer.menuElementList[Index];
            else
                menuLayer.currentElem = null;
        }
        // The returned id comes from the element itself; nothing here assigns ids.
        return Elem.GetElmentID;
    }

    /// <summary>
    /// Rejects a Dynamic parent by throwing. The root passes when menuLayer is not a ScreenElement,
    /// because the cast then gives null.
    /// </summary>
    private void NoSupport(MenuBaseLayer FindMenu)
    {
        ScreenElement _elem = FindMenu as ScreenElement;
        if (_elem != null)
        {
            if (_elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                throw new Exception("This way is not supported ,Dynaimic layer add menu!!!");
            }
        }
    }

    /// <summary>
    /// 插入菜单元素
    /// </summary>
    /// <param name="pos">插入序号，从1开始</param>
    /// <param name="nElemId"></param>
    /// <param name="Elem"></param>
    /// <param name="ComponentType"></param>
    public int InsertScreenElement(int pos, int nElemId, ScreenElement Elem, GesturesComponentType ComponentType)
    {
        // Same parent resolution and Dynamic check as AddScreenElement, but places Elem at a
        // 1-based position.
        MenuBaseLayer BaseLayer = CreateScreenElement(nElemId, Elem, ComponentType);
        NoSupport(BaseLayer);
        // Converts the 1-based pos to a list index. A pos of 1 or less inserts at the front, and a
        // pos past the end appends. Example: pos 5 in a list of 2 gives index 4, which is at least
        // Count, so Elem is appended.
        pos--;
        if (pos < 0)
        {
            pos = 0;
        }
        if (BaseLayer.menuElementList.Count <= pos)
        {
            BaseLayer.menuElementList.Add(Elem);
        }
        else
        {
            BaseLayer.menuElementList.Insert(pos, Elem);
        }
        // Shifts the selection so it stays on the same item. Example: nCurSound 2, insert at index
        // 1, so nCurSound becomes 3, still the item that was selected. An nCurSound of -1 and an
        // append past the end leave it unchanged.
        if (BaseLayer.nCurSound >= pos)
            BaseLayer.nCurSound += 1;

        // Unlike AddScreenElement, this clears the focus instead of re-pointing it; the next
        // announce sets it again from nCurSound.
        if (BaseLayer == GetMenuBaseLayer())
            menuLayer.currentElem = null;

        return Elem.GetElmentID;
    }

    /// <summary>
    /// 归零当前菜单层坐标
    /// </summary>
    private void ResetCurrentLayerMenu(int nElemId)
    {
        // Walks up from the focused element. If nElemId is that element or any of its ancestors,
        // the focus lies inside the subtree being removed, so currentElem is cleared.
        // currentMenuLayer is also cleared when it was the same object.
        MenuBaseLayer Layer = menuLayer.currentElem;

        while (Layer != null)
        {
            ScreenElement _Elem = Layer as ScreenElement;
            if (_Elem != null)
            {
                if (_Elem.GetElmentID == nElemId)
                {
                    if (menuLayer.currentMenuLayer == menuLayer.currentElem)
                        menuLayer.currentMenuLayer = null;

                    menuLayer.currentElem = null;
                    break;
                }
            }
            Layer = Layer.parentNode;
        }


        // Same walk for the browsed layer. Once it is cleared, GetMenuBaseLayer falls back to the
        // root on its next call.
        Layer = menuLayer.currentMenuLayer;
        while (Layer != null)
        {
            ScreenElement _Elem = Layer as ScreenElement;
            if (_Elem != null)
            {
                if (_Elem.GetElmentID == nElemId)
                {
                    menuLayer.currentMenuLayer = null;
                    return;
                }
            }
            Layer = Layer.parentNode;
        }
    }

    /// <summary>
    /// 删除菜单元素
    /// </summary>
    /// <param name="nElemId">指定的菜单id</param>
    /// <param name="ParentElementId">ref 被删除菜单的父菜单id</param>
    /// <param name="ParentMenu"></param>
    public void DelSreenElement(int nElemId, ref int ParentElementId, MenuBaseLayer ParentMenu = null)
    {
        // Searches depth-first from ParentMenu, or from the root when it is null. Each item is
        // checked, then its subtree is searched before the next sibling. On a match, focus is
        // reset and the item is removed from its layer, and ParentElementId becomes that layer's
        // id, or 0 when the layer is not a ScreenElement. When nothing matches, ParentElementId is
        // left untouched.
        MenuBaseLayer Menu = ParentMenu;
        if (ParentMenu == null)
            Menu = menuLayer as MenuBaseLayer;

        if (nElemId <= 0 || Menu == null)
            return;

        // The break right after Remove means the enumeration never advances over the changed list.
        foreach (ScreenElement item in Menu.menuElementList)
        {
            if (item.GetElmentID == nElemId)
            {
                ResetCurrentLayerMenu(nElemId);
                Menu.menuElementList.Remove(item);
                ScreenElement _Elem = Menu as ScreenElement;
                if (_Elem != null)
                    ParentElementId = _Elem.GetElmentID;
                else
                    ParentElementId = 0;

                // An emptied layer gets nCurSound -1, meaning nothing is selected. The Execute
                // methods clamp this back to 0 when items reappear.
                if (Menu.menuElementList.Count == 0)
                {
                    Menu.nCurSound = -1;
                }
                break;

            }
            else
            {
                DelSreenElement(nElemId, ref ParentElementId, item);
            }
        }
    }

    /// <summary>
    /// 删除某菜单下指定的子菜单
    /// </summary>
    /// <param name="elemId">父菜单</param>
    /// <param name="nPos">指定位置 >=1</param>
    /// <param name="ParentElementId">ref被删除菜单的父菜单id</param>
    /// <param name="ParentMenu"></param>
    public void DelPosElement(int elemId, int nPos, ref int ParentElementId, MenuBaseLayer ParentMenu)
    {
        // Removes the child at 1-based nPos. With elemId 0 the position is in Menu itself, or the
        // root when ParentMenu is null. With elemId above 0 the element is found depth-first and
        // the position is in its children. Example: elemId 0 and nPos 2 remove the root's second
        // item. A position past the end removes nothing but still sets ParentElementId.
        MenuBaseLayer Menu = ParentMenu;
        if (ParentMenu == null)
            Menu = menuLayer as MenuBaseLayer;
        int _Index = nPos - 1;
        if (_Index < 0)
            _Index = 0;

        if (Menu == null)
            return;

        if (elemId == 0)
        {
            if (_Index < Menu.menuElementList.Count)
            {
                ResetCurrentLayerMenu(Menu.menuElementList[_Index].GetElmentID);
                Menu.menuElementList.RemoveAt(_Index);
            }

            ScreenElement _Elem = Menu as ScreenElement;
            if (_Elem != null)
                ParentElementId = _Elem.GetElmentID;
            else
                ParentElementId = 0;

            if (Menu.menuElementList.Count == 0)
            {
                Menu.nCurSound = -1;
            }
            return;
        }
        // A negative elemId falls through both branches and changes nothing.
        if (elemId > 0)
        {
            foreach (ScreenElement item in Menu.menuElementList)
            {
                if (elemId == item.GetElmentID)
                {
                    if (_Index < item.menuElementList.Count)
                    {
                        ResetCurrentLayerMenu(item.menuElementList[_Index].GetElmentID);
                        item.menuElementList.RemoveAt(_Index);
                    }
                    {
                        // ParentElementId reports the element whose child was removed.
                        ScreenElement _Elem = item;
                        if (_Elem != null)
                            ParentElementId = _Elem.GetElmentID;
                        else
                            ParentElementId = 0;
                    }
                    if (item.menuElementList.Count == 0)
                    {
                        item.nCurSound = -1;
                    }
                    break;
                }
                else
                {
                    // Searches the subtree of a non-matching item before moving on to its next
                    // sibling.
                    DelPosElement(elemId, nPos, ref ParentElementId, item);
                }
            }
        }
    }
    /// <summary>
    /// 删除所有菜单元素
    /// </summary>
    /// <param name="nElemId">指定的菜单id</param>
    /// <param name="ParentMenu"></param>
    public void DelAllChildElement(int nElemId, MenuBaseLayer ParentMenu)
    {
        // Finds the element by id with the same depth-first order and empties its children,
        // keeping the element itself. ResetCurrentLayerMenu clears the focus when it is on that
        // element or anywhere below it.
        MenuBaseLayer Menu = ParentMenu;
        if (ParentMenu == null)
            Menu = menuLayer as MenuBaseLayer;

        if (nElemId <= 0 || Menu == null)
            return;

        foreach (ScreenElement item in Menu.menuElementList)
        {
            if (item.GetElmentID == nElemId)
            {
                ResetCurrentLayerMenu(nElemId);
                item.menuElementList.Clear();
                break;

            }
            else
            {
                DelAllChildElement(nElemId, item as MenuBaseLayer);
            }
        }
    }
    /// <summary>
    /// 删除所有菜单元素
    /// </summary>
    public void DelAllElement()
    {
        // Clears the whole tree and every pointer, so the next GetMenuBaseLayer returns the empty
        // root.
        menuLayer.menuElementList.Clear();
        menuLayer.parentNode = null;
        menuLayer.currentMenuLayer = null;
        menuLayer.currentElem = null;
        menuLayer.dynamicElem = null;
    }
    /// <summary>
    /// 设置当前菜单的序号(指向对应item的子菜单)
    /// </summary>
    public bool ResetCurIndex(int parentElemId, int nIndex)
    {
        // A parentElemId of 0 means the root. Returns false when the id is not found.
        MenuBaseLayer BaseLayer = null;
        if (parentElemId == 0)
        {
            BaseLayer = menuLayer as MenuBaseLayer;
        }
        else
        {
            FindScreenElement(parentElemId, menuLayer as MenuBaseLayer, ref BaseLayer);
        }

        if (BaseLayer == null)
            return false;

        ScreenElement _Elem = BaseLayer as ScreenElement;
        // _Elem is null for the root. For the root and for Common or MainCommon layers, any index
        // from -1 to Count inclusive is accepted. Example: with 3 items, 3 is stored and -1 clears
        // the selection.
        if (_Elem == null || _Elem.ComponentType == GesturesComponentType.ComponentType_Common || _Elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
        {
            //能介入进来的必定 不是child
            if (nIndex >= -1 && nIndex <= BaseLayer.menuElementList.Count)
            {
                BaseLayer.nCurSound = nIndex;
                return true;
            }
        }
        else if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
        {
            // Dynamic layers take the index with no range check, yet the method still returns
            // false for them.
            _Elem.dynamicGestures.SoundIndex = nIndex;
        }

        return false;
    }

    /// <summary>
    /// 取当前菜单父菜单的序号
    /// </summary>
    public int GetCurIndex(int parentElemId)
    {
        // Returns -100 for an unknown id or for a layer that is neither Common, MainCommon nor
        // Dynamic.
        MenuBaseLayer BaseLayer = null;
        if (parentElemId == 0)
            BaseLayer = menuLayer as MenuBaseLayer;
        else
            FindScreenElement(parentElemId, menuLayer as MenuBaseLayer, ref BaseLayer);

        if (BaseLayer == null)
            return -100;

        ScreenElement _Elem = BaseLayer as ScreenElement;
        if (_Elem == null || _Elem.ComponentType == GesturesComponentType.ComponentType_Common || _Elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
        {
            return BaseLayer.nCurSound;
        }
        else if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
        {
            return _Elem.dynamicGestures.SoundIndex;
        }

        return -100;
    }

    /// <summary>
    /// 打印菜单输出
    /// </summary>
    /// <param name="ParentMenu"></param>
    /// <param name="nHead"></param>
    public void PrintMenuDetail(MenuBaseLayer ParentMenu = null, int nHead = 0)
    {
        // A depth of 0 always restarts at the root, so a ParentMenu passed with nHead 0 is
        // ignored.
        if (nHead == 0)
            ParentMenu = menuLayer;

        string strHead = "";
        for (int i = 0; i < nHead; i++)
            strHead += "   ";

        // Each level is indented by three more spaces. Example: a grandchild of the root is logged
        // with six spaces.
        int itemCount = nHead + 1;
        foreach (ScreenElement item in ParentMenu.menuElementList)
        {
            String strText = item.SoundText;
            Debug.Log(string.Format("{0} Node:{1},Action:{2},Text:{3}", strHead, item.GetElmentID, item.cbObject.ActionType, strText));
            if (item.menuElementList.Count > 0)
            {
                PrintMenuDetail(item, itemCount);
            }
        }
    }
    /// <summary>
    /// 取相应界面朗读数据
    /// </summary>
    public string GetSoundString()
    {
        // Reads the text of the layer being browsed (currentMenuLayer), not of the selected item.
        // The root and types other than Common or MainCommon give "".
        MenuBaseLayer ParentElem = menuLayer.currentMenuLayer;
        if (ParentElem != null)
        {
            ScreenElement _Elem = ParentElem as ScreenElement;
            if (_Elem != null)
            {
                if (_Elem.ComponentType == GesturesComponentType.ComponentType_Common || _Elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
                {
                    switch (_Elem.cbObject.ActionType)
                    {
                        case GesturesActionType.AT_SOUNDTEXT:
                            return _Elem.SoundText;
                        case GesturesActionType.AT_CALLBACKTEXT:
                            {
                                // The callback fills SoundString. Clearing it after reading keeps
                                // a later call from reusing stale text.
                                _Elem.cb(ref _Elem.cbObject);
                                string strSound = _Elem.cbObject.SoundString;
                                _Elem.cbObject.SoundString = null;
                                return strSound;
                            }
                    }
                }
            }
        }

        return "";
    }

    /// <summary>
    /// 跳转到指定菜单
    /// </summary>
    /// <param name="parentElemId">父菜单id</param>
    /// <param name="nIndex">item序号</param>
    public int JumpToLayer(int parentElemId, int nIndex, bool autoSpeak)
    {
        // Negative ids are refused. Returns parentElemId when a ScreenElement layer was entered,
        // otherwise -1.
        if (parentElemId < 0)
        {
            return -1;
        }

        MenuBaseLayer BaseLayer = null;
        if (parentElemId == 0)
        {
            BaseLayer = menuLayer as MenuBaseLayer;
        }
        else
        {
            FindScreenElement(parentElemId, menuLayer as MenuBaseLayer, ref BaseLayer);
        }

        ScreenElement _Elem = BaseLayer as ScreenElement;
        if (BaseLayer != null && _Elem != null)
        {
            // Enters the layer and stores nIndex unchecked; ExecuteCurAction clamps it later.
            // Setting bJumpToSkip tells a TriggerReturnEvent that is running this from a callback
            // not to climb up afterwards.
            if (_Elem.ComponentType == GesturesComponentType.ComponentType_Common || _Elem.ComponentType == GesturesComponentType.ComponentType_MainCommon)
            {
                //能介入进来的必定 不是child
                menuLayer.currentElem = null;
                menuLayer.currentMenuLayer = BaseLayer;
                menuLayer.currentMenuLayer.nCurSound = nIndex;
                menuLayer.dynamicElem = null;
                menuLayer.bJumpToSkip = true;
            }
            else if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                // 上下层都指定为这个用户菜单
                menuLayer.currentMenuLayer = _Elem;
                menuLayer.dynamicElem = _Elem;
                // For a Dynamic element it becomes both the browsed layer and dynamicElem, and
                // focus moves to its DyanmicChild. This is the state the Execute methods test to
                // hand off to dynamicGestures.
                menuLayer.currentElem = _Elem.dynamicGestures.DyanmicChild;
                // An nIndex of -1 keeps the stored SoundIndex, capped to the last item. Example:
                // Count 4 and SoundIndex 7 give 3.
                if (nIndex == -1)
                {
                    nIndex = _Elem.dynamicGestures.SoundIndex > _Elem.dynamicGestures.Count - 1 ? _Elem.dynamicGestures.Count - 1 : _Elem.dynamicGestures.SoundIndex;
                }
                _Elem.dynamicGestures.SoundIndex = nIndex;
                menuLayer.bJumpToSkip = true;
            }

            if (autoSpeak)
            {
                this.ExecuteCurAction();
            }
            return parentElemId;
        }
        else if (BaseLayer != null && parentElemId == 0)
        {
            // Jump to the root when the root is not a ScreenElement. bJumpToSkip is not set here,
            // and the method returns -1.
            menuLayer.currentElem = null;
            menuLayer.currentMenuLayer = BaseLayer;
            menuLayer.currentMenuLayer.nCurSound = nIndex;
            menuLayer.dynamicElem = null;
        }

        if(autoSpeak)
        {
            this.ExecuteCurAction();
        }

        return -1;
    }

    /// <summary>
    /// 设置正常跳转
    /// </summary>
    public void NoJump()
    {
        // Used from a TriggerReturnEvent callback to stop that method's default climb to the
        // parent layer.
        menuLayer.bJumpToSkip = true;
    }

    /// <summary>
    /// 跳转到最开始的item
    /// </summary>
    public void SkipToFirstItem()
    {
        // Dynamic layers delegate. Otherwise the selection moves back to the nearest earlier
        // unflagged item, repeatedly, until it reaches index 0 or only flagged items remain before
        // it.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        ScreenElement _Elem = BaseLayer as ScreenElement;
        if (_Elem != null)
        {
            if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                _Elem.dynamicGestures.SkipToFirstItem();
                return;
            }
        }

        // Example: items [skip, skip, C] with nCurSound 2. i goes 1, then 0, then -1, so i resets
        // to 2, isloop stops the loop, and C stays selected.
        bool isloop = false;
        while (isloop == false && BaseLayer.nCurSound > 0)
        {
            int i = BaseLayer.nCurSound - 1;
            while (ElementSkip(BaseLayer.menuElementList[i]))
            {
                i--;
                if(i == -1)
                {
                    i = BaseLayer.nCurSound;
                    isloop = true;
                    break;
                }
            }
            BaseLayer.nCurSound = i;
        }
        ExecuteCurAction();
    }
    /// <summary>
    /// 跳转到结尾的item
    /// </summary>
    public void SkipToEndItem()
    {
        // Mirror of SkipToFirstItem, moving forward toward the last unflagged item.
        MenuBaseLayer BaseLayer = GetMenuBaseLayer();
        ScreenElement _Elem = BaseLayer as ScreenElement;
        if (_Elem != null)
        {
            if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
            {
                _Elem.dynamicGestures.SkipToEndItem();
                return;
            }
        }

        bool isloop = false;
        // Example: [A, skip, C] at 0. i goes from 1 to 2, so nCurSound becomes 2 and the loop ends
        // at the last index.
        while(isloop == false && BaseLayer.nCurSound < BaseLayer.menuElementList.Count - 1)
        {
            int i = BaseLayer.nCurSound + 1;
            while (ElementSkip(BaseLayer.menuElementList[i]))
            {
                i++;
                if(i == BaseLayer.menuElementList.Count)
                {
                    i = BaseLayer.nCurSound;
                    isloop = true;
                    break;
                }
            }
            BaseLayer.nCurSound = i;
        }
        ExecuteCurAction();
    }

    /// <summary>
    /// Only Dynamic layers page back. Other element layers just re-announce, and the root, which is
    /// not a ScreenElement, returns without speaking.
    /// </summary>
    public void SkipToPreItems()
    {
        ScreenElement _Elem = GetMenuBaseLayer() as ScreenElement;
        if (null == _Elem)
            return;

        if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
        {
            _Elem.dynamicGestures.SkipToPreItems();
        }

        ExecuteCurAction();
    }

    /// <summary>
    /// Same as SkipToPreItems but pages forward.
    /// </summary>
    public void SkipToNextItems()
    {
        ScreenElement _Elem = GetMenuBaseLayer() as ScreenElement;
        if (null == _Elem)
            return;

        if (_Elem.ComponentType == GesturesComponentType.ComponentType_Dynamic)
        {
            _Elem.dynamicGestures.SkipToNextItems();
        }

        ExecuteCurAction();
    }

}
