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
                entry.scripts = colon < 0 ? new string[0]
                    : line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
                listing.entries.Add(entry);
            }
            return listing;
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
                foreach (string script in entry.scripts)
                {
                    Type type = Engine.ScriptType(script);
                    if (type == null)
                    {
                        Debug.LogError("The listed script '" + script + "' of '" + entry.path + "' is not a loaded component type.");
                        continue;
                    }
                    Engine.AddComponent(go, type, true);
                }
            }
            return root;
        }
    }
}
