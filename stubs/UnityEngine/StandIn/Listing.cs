// Stand-in for the content of Unity scene and prefab files (no Unity counterpart as an API): the
// plain-text listing that AssetBundle.LoadFromFile and Engine.LoadScene read (format in
// AssetBundle.cs), built into trees of unwritten content.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal sealed class Listing
    {
        internal sealed class Entry
        {
            public string path;
            public string tag;
            public string[] scripts;
            public bool inactive;
            public bool empty;
        }

        internal readonly List<Entry> entries = new List<Entry>();

        /// <summary>The "*" line: unlisted object names load as blank objects.</summary>
        internal bool anyName;

        internal static Listing Parse(IEnumerable<string> lines)
        {
            Listing listing = new Listing();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "*")
                {
                    listing.anyName = true;
                    continue;
                }
                int colon = line.IndexOf(':');
                string head = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                Entry entry = new Entry();
                entry.inactive = head.Contains("(inactive)");
                head = head.Replace("(inactive)", "").Trim();
                entry.empty = head.Contains("(empty)");
                head = head.Replace("(empty)", "").Trim();
                int bracket = head.IndexOf('[');
                if (bracket >= 0)
                {
                    entry.tag = head.Substring(bracket + 1).TrimEnd(']').Trim();
                    head = head.Substring(0, bracket).Trim();
                }
                entry.path = head.Trim('/');
                entry.scripts = colon < 0 ? new string[0] : SplitScripts(line.Substring(colon + 1));
                listing.entries.Add(entry);
            }
            return listing;
        }

        /// <summary>The comma-separated scripts of a line; a comma inside a script's "(...)"
        /// values does not split.</summary>
        private static string[] SplitScripts(string text)
        {
            List<string> scripts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i == text.Length || (text[i] == ',' && depth == 0))
                {
                    string script = text.Substring(start, i - start).Trim();
                    if (script.Length > 0)
                    {
                        scripts.Add(script);
                    }
                    start = i + 1;
                }
                else if (text[i] == '(')
                {
                    depth++;
                }
                else if (text[i] == ')')
                {
                    depth--;
                }
            }
            return scripts.ToArray();
        }

        /// <summary>Sets the values a listing gives a component, "isTrigger=true, size=6 4 6": a
        /// property or field of that name, as a bool, number, string or Vector3 ("x y z"); an object
        /// reference (a path below the root) or an event's persistent listener ("Script.Method") is
        /// set in late, once the whole prefab is built.</summary>
        private static void Assign(Component c, string values, string path, List<Action> late)
        {
            foreach (string pair in values.Split(','))
            {
                string[] parts = pair.Split('=');
                string name = parts[0].Trim();
                string text = parts.Length > 1 ? parts[1].Trim() : "";
                // "globalSettings.errorReportType=upload": a member of a [Serializable] field's
                // value (made if still null), as the inspector shows nested fields.
                object owner = c;
                for (int dot = name.IndexOf('.'); dot > 0; dot = name.IndexOf('.'))
                {
                    System.Reflection.FieldInfo outer = owner.GetType().GetField(name.Substring(0, dot), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    object inner = outer.GetValue(owner) ?? Activator.CreateInstance(outer.FieldType);
                    outer.SetValue(owner, inner);
                    owner = inner;
                    name = name.Substring(dot + 1);
                }
                Type componentType = owner.GetType();
                System.Reflection.PropertyInfo property = componentType.GetProperty(name);
                System.Reflection.FieldInfo field = property == null ? componentType.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) : null;
                Type type = property?.PropertyType ?? field?.FieldType;
                if (type == null)
                {
                    Debug.LogError("The listed value '" + name + "' of '" + path + "' is not a member of " + componentType.Name + ".");
                    continue;
                }
                object value;
                if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
                {
                    // "onClick=JYTaskLayer.OnGiveUpButtonClicked": a persistent listener, the method
                    // of that script on this object or its nearest parent; "onClick=X.Method 3"
                    // passes the constant 3 (a number, true/false or text).
                    late.Add(() =>
                    {
                        int space = text.IndexOf(' ');
                        string constant = space < 0 ? null : text.Substring(space + 1).Trim();
                        string call = space < 0 ? text : text.Substring(0, space);
                        int dot = call.LastIndexOf('.');
                        Type targetType = Engine.ScriptType(call.Substring(0, dot));
                        Component target = null;
                        for (Transform t = c.transform; t != null && target == null; t = t.parent)
                        {
                            target = t.gameObjectValue.components.FirstOrDefault(x => targetType != null && targetType.IsInstanceOfType(x));
                        }
                        if (target == null)
                        {
                            Debug.LogError("The listed listener '" + text + "' of '" + path + "' has no target object.");
                            return;
                        }
                        Events.UnityEventBase unityEvent = (Events.UnityEventBase)(property != null ? property.GetValue(c) : field.GetValue(c));
                        int number;
                        bool flag;
                        // A constant is tried as an int, then as a bool, and otherwise passed as
                        // text, so "0.5" arrives as a string. Unity's persistent calls also have a
                        // float argument kind.
                        object argument = constant == null ? null
                            : int.TryParse(constant, out number) ? number
                            : bool.TryParse(constant, out flag) ? (object)flag : constant;
                        unityEvent.AddPersistentListener(target, call.Substring(dot + 1), argument);
                    });
                    continue;
                }
                if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
                {
                    // "PlanBtns=Bg/Plans/1;Bg/Plans/2": an array of references, in that order.
                    late.Add(() =>
                    {
                        Transform root = c.transform.root;
                        string[] paths = text.Split(';');
                        Array array = Array.CreateInstance(type.GetElementType(), paths.Length);
                        for (int i = 0; i < paths.Length; i++)
                        {
                            Transform found = root.Find(paths[i].Trim());
                            array.SetValue(type.GetElementType() == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(type.GetElementType()), i);
                        }
                        field.SetValue(c, array);
                    });
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(type) && text == "None")
                {
                    // "gpsObject=None": a reference the prefab leaves empty (the code sets it), so
                    // it is not filled blank.
                    c.noneFields = c.noneFields.Append(name).ToArray();
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(type))
                {
                    // "group=Bg/Tabs": a reference to the object at that path of the prefab (or a
                    // component of the member's type on it).
                    late.Add(() =>
                    {
                        Transform root = c.transform;
                        while (root.parent != null)
                        {
                            root = root.parent;
                        }
                        Transform found = root.Find(text);
                        object reference = type == typeof(GameObject) ? (object)found.gameObject : found.gameObject.GetComponent(type);
                        if (property != null)
                        {
                            property.SetValue(c, reference);
                        }
                        else
                        {
                            field.SetValue(c, reference);
                        }
                    });
                    continue;
                }
                if (type == typeof(Vector3))
                {
                    float[] xyz = text.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                        .Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    value = new Vector3(xyz[0], xyz[1], xyz[2]);
                }
                else if (type.IsEnum)
                {
                    value = Enum.Parse(type, text);
                }
                else
                {
                    value = Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
                }
                if (property != null)
                {
                    property.SetValue(owner, value);
                }
                else
                {
                    field.SetValue(owner, value);
                }
            }
        }

        private static string RootName(string path)
        {
            int slash = path.IndexOf('/');
            return slash < 0 ? path : path.Substring(0, slash);
        }

        /// <summary>The prefab of that name as an asset tree, a blank one if the listing has
        /// "*", else null.</summary>
        internal GameObject BuildPrefab(string name)
        {
            if (!entries.Any(e => RootName(e.path) == name))
            {
                return anyName ? Blank(name) : null;
            }
            return Build(name);
        }

        /// <summary>Every root object of the listing, as asset trees in listing order.</summary>
        internal List<GameObject> Build()
        {
            return entries.Select(e => RootName(e.path)).Distinct().Select(Build).ToList();
        }

        private static GameObject Blank(string name)
        {
            GameObject root = new GameObject(name, true, true);
            root.unwritten = true;
            return root;
        }

        private GameObject Build(string rootName)
        {
            GameObject root = Blank(rootName);
            List<Action> late = new List<Action>();
            foreach (Entry entry in entries.Where(e => RootName(e.path) == rootName))
            {
                int slash = entry.path.IndexOf('/');
                GameObject go = slash < 0 ? root : root.transformComponent.Find(entry.path.Substring(slash + 1)).gameObjectValue;
                if (entry.inactive)
                {
                    go.activeSelfValue = false;
                }
                if (entry.empty)
                {
                    go.unwritten = false;
                }
                if (entry.tag != null)
                {
                    go.tag = entry.tag;
                }
                foreach (string listed in entry.scripts)
                {
                    int open = listed.IndexOf('(');
                    string script = open < 0 ? listed : listed.Substring(0, open).Trim();
                    Type type = Engine.ScriptType(script);
                    if (type == null)
                    {
                        Debug.LogError("The listed script '" + script + "' of '" + entry.path + "' is not a loaded component type.");
                        continue;
                    }
                    Component added = Engine.AddComponent(go, type, true);
                    if (open >= 0)
                    {
                        Assign(added, listed.Substring(open + 1).TrimEnd(')'), entry.path, late);
                    }
                }
            }
            // References and listeners once every listed object has its scripts.
            late.ForEach(a => a());
            return root;
        }
    }
}
