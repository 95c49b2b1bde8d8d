// Stand-in for UnityEngine.AssetBundle, AssetBundleManifest and AssetBundleRequest (Unity
// engine). A bundle file here is a plain-text listing (UTF-8) instead of packed assets:
//
//   # comment; blank lines are skipped
//   Login: LoginLayer                  a prefab named Login carrying the script LoginLayer
//   Login/Bg/List: UIWarpContent       a child of that prefab (by path) carrying a script
//   Battle [3DRoot]: BattleLayer       a tag in brackets sets the object's tag
//   9001: BoxCollider(isTrigger=true, size=6 4 6)
//                                      values in brackets set the component's members (bool,
//                                      number, string, enum name, Vector3 as "x y z")
//   GameEnvironment: GameEnvironment(globalSettings.errorReportType=upload)
//                                      "a.b": member b of the [Serializable] value of field a
//   Renwu/Bg/Fetch: Button(onClick=JYTaskLayer.OnFetchTaskButtonClicked)
//                                      an event member gets a persistent listener: that method
//                                      of the script on the object or its nearest parent
//                                      ("...Method 3": called with the constant 3)
//   Renwu: JYTaskLayer(connectedTaskPanel=Bg/List/Panel)
//                                      an object member refers to the object at that path below
//                                      the prefab's root (or its component of the member's type)
//   MyWorld: MyWorldLayer(gpsObject=None)
//                                      "None": the reference is left empty (not filled blank)
//   SkillPlanLayer: SkillPlanLayer(PlanBtns=Bg/Plans/1;Bg/Plans/2)
//                                      an array member refers to the objects at those paths
//   Message                            no colon: an object without scripts
//   Login/SelectServer (inactive)      "(inactive)" builds the object with activeSelf false
//   GameEnvironment/NormalLayer (empty) "(empty)": a container the code fills, not unwritten
//                                      content (a missing child found by path is null)
//   *                                  any other object name loads as a blank object
//                                      (bundles of models and effects)
//
// Scripts are named by class name (or full name) and found in the loaded assemblies. Listed
// objects are unwritten content (see Engine). A bundle answers an object name it does not list
// with null, unless it has the "*" line; it answers every other asset type (Sprite, AudioClip,
// Texture2D...) with a blank placeholder of that name, since the art is not part of the code.
//
// The manifest bundle (the one the game loads under the name of its output folder) uses the same
// lines as "bundle: dependency, dependency": LoadAsset("AssetBundleManifest") reads them as the
// bundle names and their direct dependencies.
//
// A scene bundle ("scenes/<scene>.unity3d") lists the root objects of that scene;
// SceneManager.LoadSceneAsync(scene) builds them (a scene without a loaded bundle loads empty).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>Bundles loaded and not unloaded, by file name without extension.</summary>
        internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        internal Listing listing;
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Reads a listing; a missing or unreadable file gives null.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileNameWithoutExtension(path);
            bundle.listing = Listing.Parse(lines);
            loaded.Add(bundle);
            return bundle;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, name == "AssetBundleManifest" ? typeof(AssetBundleManifest) : typeof(GameObject));
        }

        /// <summary>A listed prefab (built once, held outside the scene), the manifest, or a blank
        /// art placeholder; null for an object name the bundle does not hold.</summary>
        internal Object LoadAsset(string name, Type type)
        {
            string key = type.FullName + ":" + name;
            Object asset;
            if (assets.TryGetValue(key, out asset))
            {
                return asset;
            }
            if (type == typeof(AssetBundleManifest))
            {
                asset = new AssetBundleManifest(listing);
            }
            else if (type == typeof(GameObject) || type == typeof(Object))
            {
                asset = listing.BuildPrefab(name);
            }
            else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
            }
            if ((object)asset != null)
            {
                asset.name = name;
                assets[key] = asset;
            }
            return asset;
        }

        /// <summary>Loads at once; the request is done when returned.</summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest(LoadAsset(name, type));
        }

        /// <summary>Forgets the listing; with unloadAllLoadedObjects the prefabs and placeholders
        /// loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in assets.Values)
                {
                    DestroyImmediate(asset);
                }
            }
            assets.Clear();
        }
    }

    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, string[]> dependencies = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundleManifest(Listing listing)
        {
            foreach (Listing.Entry entry in listing.entries)
            {
                dependencies[entry.path] = entry.scripts;
            }
        }

        /// <summary>The bundle's dependencies and theirs, each once.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Collect(assetBundleName, all);
            return all.ToArray();
        }

        private void Collect(string bundle, List<string> all)
        {
            string[] direct;
            if (!dependencies.TryGetValue(bundle, out direct))
            {
                return;
            }
            foreach (string dependency in direct)
            {
                if (!all.Contains(dependency) && !string.Equals(dependency, bundle, StringComparison.OrdinalIgnoreCase))
                {
                    all.Add(dependency);
                    Collect(dependency, all);
                }
            }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) : base(() => true)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }
}
