/*
 * The scene the game runs in, as data: Build creates the GameManager object, sets its inspector
 * fields and those of the other components from data/scene.json, and fills every other serialised
 * field as Unity's scene would hold it: a reference to a component or GameObject gets a child
 * object of its own (an existing scene component of that type where one is held once), a sprite
 * gets a blank placeholder, a string is empty and a data class is created. The file's "counts"
 * give array lengths, "objects" the scene's other root objects, "components" the components that
 * a prefab or object carries, "children" the child objects that the code reaches with GetChild,
 * and "names" the names of an array's objects where the code reads them. Loading the scene again
 * (after a reset) builds it anew.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScene
{
    static JObject scene;
    static readonly Dictionary<Type, Component> held = new Dictionary<Type, Component>();
    static readonly Queue<Component> toWire = new Queue<Component>();

    public static string DataPath
    {
        get { return Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(AppContext.BaseDirectory, "scene.json"); }
    }

    /// <summary>Builds the scene; Engine.Begin then runs Awake and Start.</summary>
    public static GameManager Build()
    {
        Engine.Reset();
        SceneManager.OnLoad = name =>
        {
            Build();
            Engine.Begin();
        };
        held.Clear();
        scene = JObject.Parse(File.ReadAllText(DataPath));
        var gm = (GameManager)Create(typeof(GameManager), "GameManager", null);
        foreach (var name in Names(scene["objects"]))
        {
            Create(Find(name), name, null);
        }
        while (toWire.Count > 0)
        {
            Wire(toWire.Dequeue());
        }
        foreach (var section in ((JObject)scene["wire"] ?? new JObject()).Properties())
        {
            foreach (var set in ((JObject)section.Value).Properties())
            {
                Assign(section.Name, set.Name, (string)set.Value);
            }
        }
        for (int i = 0; i < gm.productControl.Length; i++)
        {
            gm.productControl[i].index = i;
        }
        return gm;
    }

    static Component Create(Type type, string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        var c = type == typeof(Transform) || type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
        Fill(go);
        return c;
    }

    /// <summary>Adds what a new object carries by its field's key, and queues its own behaviours for wiring.</summary>
    static void Fill(GameObject go)
    {
        foreach (var c in go.GetComponents().OfType<MonoBehaviour>())
        {
            if (!held.ContainsKey(c.GetType())) held[c.GetType()] = c;
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var data = scene["set"]?[t.Name];
                if (data != null) JsonUtility.FromJsonOverwrite(data.ToString(), c);
            }
            toWire.Enqueue(c);
        }
    }

    static object Make(Type type, string key, string name, Transform parent, bool shared)
    {
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.transform.SetParent(Holder(name, parent), false);
            foreach (var t in Names(scene["components"]?[key])) go.AddComponent(Find(t));
            Children(go, key);
            Fill(go);
            go.SetActive(!Names(scene["inactive"]).Contains(key));
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (shared && held.TryGetValue(type, out var c)) return c;
            var made = Create(type, name, Holder(name, parent));
            Children(made.gameObject, key);
            made.gameObject.SetActive(!Names(scene["inactive"]).Contains(key));
            return made;
        }
        if (type == typeof(Sprite)) return new Sprite(name);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type)) return Activator.CreateInstance(type);
        return null;
    }

    static void Children(GameObject go, string key)
    {
        foreach (var t in Names(scene["children"]?[key]))
        {
            var child = new GameObject(t);
            child.transform.SetParent(go.transform, false);
            if (t != "GameObject") child.AddComponent(Find(t));
        }
    }

    static Transform Holder(string name, Transform parent)
    {
        var h = new GameObject(name + "Slot");
        h.transform.SetParent(parent, false);
        return h.transform;
    }

    static IEnumerable<string> Names(JToken t) { return t == null ? new string[0] : t.Values<string>(); }

    static Type Find(string name)
    {
        return Type.GetType(name) ?? typeof(GameObject).Assembly.GetTypes().Concat(typeof(UnityEngine.UI.Text).Assembly.GetTypes()).First(t => t.Name == name);
    }

    static IEnumerable<FieldInfo> Serialised(Type t)
    {
        for (; t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
            }
        }
    }

    /// <summary>Fills the null serialised fields of c as Unity's loaded scene would hold them.</summary>
    static void Wire(Component c)
    {
        var type = c.GetType();
        foreach (var f in Serialised(type))
        {
            string key = type.Name + "." + f.Name;
            var ft = f.FieldType;
            if (f.GetValue(c) != null && !(ft.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(ft.GetElementType()) && ((Array)f.GetValue(c)).Length == 0)) continue;
            if (ft == typeof(string)) f.SetValue(c, string.Empty);
            else if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                int n = typeof(UnityEngine.Object).IsAssignableFrom(et) ? (int?)scene["counts"]?[key] ?? (ft.IsArray ? 12 : 0) : 0;
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                for (int i = 0; i < n; i++) list.Add(Make(et, key, (string)scene["names"]?[key]?[i] ?? f.Name + i, c.transform, false));
                if (ft.IsArray)
                {
                    var a = Array.CreateInstance(et, n);
                    list.CopyTo(a, 0);
                    f.SetValue(c, a);
                }
                else f.SetValue(c, list);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(ft)) f.SetValue(c, Make(ft, key, f.Name, c.transform, true));
            else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute)) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
        }
    }

    /// <summary>Points a field at a named object of the scene: "Type.field": "objectName" or "objectName/Type".</summary>
    static void Assign(string typeName, string field, string target)
    {
        var owner = held[Find(typeName)];
        var f = owner.GetType().GetField(field);
        var parts = target.Split('/');
        var go = Engine.Objects.First(g => g.name == parts[0]);
        f.SetValue(owner, parts.Length > 1 ? (object)go.GetComponent(Find(parts[1])) : go);
    }
}
