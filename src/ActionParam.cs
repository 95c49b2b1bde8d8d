/*
 * Carries named arguments and one optional value between actions, and ActionResult adds a
 * NetReader for returned data. The constructor picks the mode: the parameterless one builds a
 * case-insensitive dictionary, while the value one leaves the dictionary null, so named reads
 * return null and named writes are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Action参数类
/// </summary>
public class ActionParam
{
    private Dictionary<string, object> _param;
    private object _value;
    public bool HasValue { get; private set; } = false;
    public ActionParam()
    {
        // OrdinalIgnoreCase makes "Id" and "id" the same key.
        _param = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }
    public ActionParam(object value)
    {
        _value = value;
        HasValue = true;
    }
    public KeyValuePair<string, object>[] ToArray()
    {
        if (_param == null) return new KeyValuePair<string, object>[] { };
        return _param.ToArray();
    }
    /// <summary>
    /// Visits entries in dictionary order and stops at the first callback that returns false.
    /// </summary>
    public void Foreach(Func<string,object,bool> func)
    {
        if (_param == null) return;
        foreach (var item in _param)
        {
            if (func(item.Key, item.Value) == false) return;
        }
    }
    /// <summary>
    /// Casts the boxed entry directly, so a missing key with a value-type T throws instead of
    /// giving default.
    /// </summary>
    public T Get<T>(string name)
    {
        return (T)this[name];
    }
    public string GetStringNotNull(string name)
    {
        string str = (string)this[name];
        return str == null ? "" : str;
    }
    public object this[string name]
    {
        get
        {
            if (_param == null) return null;
            if (_param.ContainsKey(name) == false) return null;
            return _param[name];
        }
        set
        {
            if (_param == null) return;
            _param[name] = value;
        }
    }
    public void SetValue<T>(T value)
        where T : new()
    {
        _value = value;
    }
    public T GetValue<T>()
        where T : new()
    {
        return (T)_value;
    }
}
/// <summary>
/// Action返回值类
/// </summary>
public class ActionResult : ActionParam
{
    public ActionResult() : base() { }
    public ActionResult(object value) : base(value) { }
    public NetReader reader { get; set; }
}
