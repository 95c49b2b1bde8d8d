/*
 * Builds a short text description of a selected UI control and records the control's GameObject on
 * GesturesBaseLayer.go as it does so. ControlTypesName picks a branch by the exact runtime type:
 * Button, InputField, Toggle, Slider or UIWarpContent. It then picks English or Chinese wording
 * from PlatformAdaptManage.GetInstance.UseEnglish and reports the control's state, such as whether
 * it can be used, the entered text, the toggle state, the slider bounds or the list size. Any
 * other type, and a null object, yields an empty string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
class ControlTypes
{
    public static string ControlTypesName(UnityEngine.Object UIObject)
    {
        // The null check uses Unity's overloaded equality, so a destroyed object also counts as
        // null and falls through to the empty string at the end.
        if (UIObject != null)
        {
            Component com = UIObject as Component;
            // Side effect: records the described object's GameObject on GesturesBaseLayer; a
            // non-Component object records nothing.
            if (com != null)
            {
                GesturesBaseLayer.go = com.gameObject;
            }
            System.Type type = UIObject.GetType();
            // Types are compared with == rather than is, so a subclass of any of these controls
            // matches no branch and gets the empty string.
            if (typeof(Button) == type)
            {
                //普通按钮
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // Every English string begins with a space and the Chinese strings do not, so
                    // callers get different leading text depending on the language.
                    if (!(UIObject as Button).interactable)
                    {
                        return " Button, Not clickable";
                    }
                    return " Button";
                }
                else
                {
                    if (!(UIObject as Button).interactable)
                    {
                        return "按钮不可点击";
                    }
                    return "按钮";
                }
               
            }
            else if (typeof(InputField) == type)
            {

                //输入框
                InputField inputField = UIObject as InputField;
                // This stays empty when nothing has been typed, so only the type and
                // interactability parts appear.
                string inputfield_str = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    if (inputField.text.Length > 0)
                    {
                        // Password fields report only the length and never the text; for example,
                        // a 6-character password gives ", Entered 6 digits of the password".
                        if (inputField.inputType == InputField.InputType.Password)
                        {
                            inputfield_str = string.Format(", Entered {0} digits of the password", inputField.text.Length);
                        }
                        else
                        {
                            inputfield_str = string.Format(", Entered {0}", inputField.text);
                        }
                    }
                    // For example, an empty, enabled, non-password field reads " Input box, Click
                    // to Enter".
                    string interactable_str = inputField.interactable ? ", Click to Enter" : ", Not enterable";
                    return string.Format(" Input box{0}{1}", inputfield_str, interactable_str);
                }
                else
                {
                    if (inputField.text.Length > 0)
                    {
                        if (inputField.inputType == InputField.InputType.Password)
                        {
                            inputfield_str = string.Format("已输入{0}位密码", inputField.text.Length);
                        }
                        else
                        {
                            inputfield_str = string.Format("已输入{0}", inputField.text);
                        }
                    }

                    string interactable_str = inputField.interactable ? "，点击输入" : "不可编辑";
                    return string.Format("输入框{0}{1}", inputfield_str, interactable_str);
                }
            }
            else if (typeof(Toggle) == type)
            {
                //选择框
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    string toggle_str = (UIObject as Toggle).isOn ? "Selected" : "Not selected";
                    // An interactable toggle adds nothing after its state, so a toggle that is on
                    // and enabled reads " Toggle, Selected".
                    string interactable_str = (UIObject as Toggle).interactable ? "" : ", Not clickable";
                    return string.Format(" Toggle, {0}{1}", toggle_str, interactable_str);
                }
                else
                {
                    string toggle_str = (UIObject as Toggle).isOn ? "已选择" : "未选择";
                    string interactable_str = (UIObject as Toggle).interactable ? "" : "不可点击";
                    return string.Format("选择框,{0}{1}", toggle_str, interactable_str);
                }
            }
            else if (typeof(Slider) == type)
            {
                //滑动条
                Slider sd = UIObject as Slider;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // The maximum test runs first, so when minValue equals maxValue the slider is
                    // reported as at its maximum.
                    if (sd.value >= sd.maxValue)
                    {
                        return string.Format(" Slider, Value {0}, Reached the maximum", sd.value);
                    }
                    else if (sd.value <= sd.minValue)
                    {
                        return string.Format(" Slider, Value {0}, Reached the minimum", sd.value);
                    }
                    return string.Format(" Slider, Value {0}", sd.value);
                }
                else
                {
                    if (sd.value >= sd.maxValue)
                    {
                        return string.Format("滑块{0}已最大", sd.value);
                    }
                    else if (sd.value <= sd.minValue)
                    {
                        return string.Format("滑块{0}已最小", sd.value);
                    }
                    return string.Format("滑块{0}", sd.value);
                }
            }
            else if (typeof(UIWarpContent) == type)
            {
                //滚动列表控件
                UIWarpContent component = UIObject as UIWarpContent;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // Zero items gives ", Empty", and the upper limit is added only when MaxCount
                    // is positive; for example, Count 3 with MaxCount 0 gives " List, Total of 3
                    // items".
                    string count_str = ", Empty";
                    string max_count_str = "";
                    if (component.Count > 0)
                    {
                        count_str = string.Format(", Total of {0} items", component.Count);
                    }
                    if (component.MaxCount > 0)
                    {
                        max_count_str = string.Format(", Upper limit {0}", component.MaxCount);
                    }
                    return string.Format(" List{0}{1}", count_str, max_count_str);
                }
                else
                {
                    string count_str = "空";
                    string max_count_str = "";
                    if (component.Count > 0)
                    {
                        count_str = string.Format("，共{0}项", component.Count);
                    }
                    if (component.MaxCount > 0)
                    {
                        max_count_str = string.Format("，上限{0}", component.MaxCount);
                    }
                    return string.Format("列表{0}{1}", count_str, max_count_str);
                }
            }
        }
        // Reached for null input and for any type not matched above.
        return "";
    }
}
