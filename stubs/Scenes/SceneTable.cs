// Stand-in for the engine's scene and prefab files: builds each scene that src/ loads from the plain table in
// stubs/Scenes/*.json. A scene is an object carrying the screen's main script, whose public fields of engine
// types are filled with new blank objects named after the field (as a scene file would hold them); the table adds
// array lengths, prefabs and the components they carry, tags, and the Resources.Load paths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneTable
{
    static readonly Dictionary<string, JsonData> Scenes = new Dictionary<string, JsonData>();
    static readonly Dictionary<string, JsonData> ResourceDefs = new Dictionary<string, JsonData>();
    static readonly Dictionary<string, Object> ResourceCache = new Dictionary<string, Object>();
    static readonly List<(GameObject, string)> Parents = new List<(GameObject, string)>();
    static readonly Dictionary<string, Type> Types = typeof(SceneTable).Assembly.GetTypes()
        .Where(t => !t.IsNested).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    public static void Install()
    {
        if (Scenes.Count == 0)
        {
            var assembly = typeof(SceneTable).Assembly;
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".json")))
            {
                using var reader = new StreamReader(assembly.GetManifestResourceStream(name));
                JsonData table = JsonMapper.ToObject(reader.ReadToEnd());
                foreach (var section in new[] { ("scenes", Scenes), ("resources", ResourceDefs) })
                    if (Has(table, section.Item1))
                        foreach (string key in table[section.Item1].Keys) section.Item2[key] = table[section.Item1][key];
            }
        }
        ResourceCache.Clear();
        Engine.HasScene = Scenes.ContainsKey;
        Engine.BuildScene = Build;
        Resources.Provider = Load;
    }

    static bool Has(JsonData data, string key) => data.IsObject && data.Keys.Contains(key);

    static Object Load(string path)
    {
        if (!ResourceDefs.TryGetValue(path, out JsonData def)
            && !ResourceDefs.TryGetValue(path.Substring(0, path.LastIndexOf('/') + 1) + "*", out def)) return null;
        if (!ResourceCache.TryGetValue(path, out Object asset))
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Type type = Has(def, "type") ? Types[(string)def["type"]] : typeof(GameObject);
            asset = type == typeof(GameObject) ? MakeObject(name, def, true, 0) : (Object)Activator.CreateInstance(type);
            asset.name = name;
            ResourceCache[path] = asset;
        }
        return asset;
    }

    static void Build(string sceneName)
    {
        JsonData def = Scenes[sceneName];
        if (Has(def, "persistent"))
            foreach (string name in def["persistent"].Keys)
                if (GameObject.Find(name) == null)
                    Object.DontDestroyOnLoad(MakeObject(name, def["persistent"][name], false, 0));
        if (Has(def, "objects"))
            foreach (string name in def["objects"].Keys) MakeObject(name, def["objects"][name], false, 0);
        MakeObject(Has(def, "name") ? (string)def["name"] : (string)def["script"], def, false, 0);
        // "parent": the scene object that an object lies on, so that it goes when that one is hidden (in a prefab: a part of it).
        foreach (var (go, parent) in Parents)
            go.transform.SetParent(Engine.Objects.First(g => g.name == parent).transform);
        Parents.Clear();
    }

    // Makes an object with the components, children and tag of its table entry; a prefab is made as an asset,
    // outside the scene. Components are added while the object is inactive, so their fields are filled before
    // Awake runs as the object comes alive.
    static GameObject MakeObject(string name, JsonData def, bool asset, int depth, Type fieldType = null)
    {
        GameObject go = asset ? Engine.CreateAsset(name) : new GameObject(name);
        bool active = go.activeSelf;
        go.SetActive(false);
        if (def != null && Has(def, "tag")) go.tag = (string)def["tag"];
        if (def != null && Has(def, "parent") && !asset) Parents.Add((go, (string)def["parent"]));
        if (def != null && Has(def, "children"))
            foreach (string child in def["children"].Keys)
                MakeObject(child, def["children"][child], asset, depth + 1).transform.SetParent(go.transform, false);
        var added = new List<Component>();
        if (def != null && Has(def, "script")) added.Add(go.AddComponent(Types[(string)def["script"]]));
        if (def != null && Has(def, "components"))
            foreach (JsonData type in def["components"]) added.Add(go.GetComponent(Types[(string)type]) ?? go.AddComponent(Types[(string)type]));
        if (fieldType != null && go.GetComponent(fieldType) == null) added.Add(go.AddComponent(fieldType));
        foreach (Component component in added) Fill(component, def, asset, depth);
        if (def != null && Has(def, "set"))
            foreach (string member in def["set"].Keys) Set(go, member, def["set"][member]);
        go.SetActive(def != null && Has(def, "active") ? (bool)def["active"] : active); // "active": false: off as the scene starts
        return go;
    }

    // Fills the public (or serialized) fields of engine types that are still empty, as a scene file would.
    static void Fill(Component component, JsonData def, bool asset, int depth)
    {
        if (depth > 3) return;
        JsonData fields = def != null && Has(def, "fields") ? def["fields"] : null;
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) continue;
            JsonData spec = fields != null && Has(fields, field.Name) ? fields[field.Name] : null;
            // [HideInInspector] fields are still serialized: filled only when the table names them.
            if (field.IsDefined(typeof(NonSerializedAttribute), false) || (spec == null && field.IsDefined(typeof(HideInInspector), false))) continue;
            Type type = field.FieldType;
            if (type.IsArray && IsEngineType(type.GetElementType()))
            {
                int count = spec != null && Has(spec, "count") ? (int)spec["count"]
                    : def != null && Has(def, "arrays") && Has(def["arrays"], field.Name) ? (int)def["arrays"][field.Name] : 0;
                var array = Array.CreateInstance(type.GetElementType(), count);
                for (int i = 0; i < count; i++)
                {
                    JsonData element = spec != null && Has(spec, "elements") ? spec["elements"][i] : spec;
                    array.SetValue(Blank(field.Name + "[" + i + "]", type.GetElementType(), element, asset, depth, component.transform), i);
                }
                field.SetValue(component, array);
            }
            else if (IsEngineType(type) && field.GetValue(component) == null)
            {
                field.SetValue(component, Blank(field.Name, type, spec, asset, depth, component.transform));
            }
        }
    }

    static bool IsEngineType(Type type) => typeof(Object).IsAssignableFrom(type);

    static Object Blank(string name, Type type, JsonData spec, bool asset, int depth, Transform owner)
    {
        bool prefab = asset || (spec != null && Has(spec, "prefab") && (bool)spec["prefab"]);
        if (spec != null && Has(spec, "resource")) return Load((string)spec["resource"]);
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            var art = (Object)Activator.CreateInstance(type);
            art.name = name;
            return art;
        }
        bool plain = type == typeof(GameObject) || type == typeof(Transform);
        GameObject go = MakeObject(name, spec, prefab, depth + 1, plain ? null : type);
        // A prefab's own parts are its children, so that an instance gets its own copies.
        if (asset && !(spec != null && Has(spec, "prefab")))
            go.transform.SetParent(spec != null && Has(spec, "parent") ? owner.Find((string)spec["parent"]) : owner, false);
        if (type == typeof(GameObject)) return go;
        return type == typeof(Transform) ? go.transform : go.GetComponent(type);
    }

    // "Type.member": value, for the few values a scene file holds that the code reads (sizes, positions).
    static void Set(GameObject go, string member, JsonData value)
    {
        string[] parts = member.Split('.');
        object target = parts[0] == "GameObject" ? go : parts[0] == "Transform" ? go.transform : (object)go.GetComponent(Types[parts[0]]);
        Type type = target.GetType();
        PropertyInfo property = type.GetProperty(parts[1]);
        Type valueType = property != null ? property.PropertyType : type.GetField(parts[1]).FieldType;
        object converted = value.IsArray
            ? (value.Count == 2 && valueType == typeof(Vector2)
                ? new Vector2(Num(value[0]), Num(value[1]))
                : (object)new Vector3(Num(value[0]), Num(value[1]), value.Count > 2 ? Num(value[2]) : 0f))
            : value.IsString ? (string)value : value.IsBoolean ? (bool)value : Convert.ChangeType(Num(value), valueType);
        if (property != null) property.SetValue(target, converted); else type.GetField(parts[1]).SetValue(target, converted);
    }

    static float Num(JsonData value) => value.IsDouble ? (float)(double)value : value.IsLong ? (long)value : (int)value;
}
