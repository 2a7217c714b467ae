// Stands in for Unity's API outside the engine: only what the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661
public class Object
{
    public string name;
    bool mDestroyed;

    static bool Dead(Object o) => o is null || o.mDestroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destruction is immediate here, with OnDestroy sent before returning; Unity defers it to the
    /// end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.mDestroyed = true;
        if (obj is GameObject go)
        {
            go.transform.SetParent(null);
            foreach (Component c in go.GetComponentsInChildren<Component>())
            {
                c.mDestroyed = c.gameObject.mDestroyed = true;
                c.Send("OnDestroy");
            }
        }
    }

    /// <summary>
    /// Rebuilds only prefabs loaded by Resources.Load from their text lines; Unity clones any
    /// object with its current state.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)(Object)Resources.Build(original as GameObject);
}

public class GameObject : Object
{
    public Transform transform;
    public int layer;
    public bool activeSelf = true;
    internal string[] lines;
    readonly List<Component> mComponents = new List<Component>();

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        foreach (Type t in components.Where(t => t != typeof(RectTransform)))
        {
            AddComponent(t);
        }
    }

    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        mComponents.Add(c);
        // Awake is sent before Build sets fields or wires children; Unity calls it after the whole
        // instance loads.
        c.Send("Awake");
        return c;
    }
    public Component GetComponent(Type type) => mComponents.Find(type.IsInstanceOfType);
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    /// <summary>
    /// Includes inactive children, whereas Unity's overload without arguments skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => mComponents.OfType<T>()
        .Concat(Enumerable.Range(0, transform.childCount).SelectMany(i => transform.GetChild(i).gameObject.GetComponentsInChildren<T>())).ToArray();
    public void SendMessage(string methodName) => mComponents.ToList().ForEach(c => c.Send(methodName));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    internal void Send(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Runs the coroutine to the end at once, following nested IEnumerators; Unity resumes it once
    /// per frame.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
            if (routine.Current is IEnumerator nested)
            {
                StartCoroutine(nested);
            }
        }
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Vector3 forward = new Vector3(0, 0, 1);
    readonly List<Transform> mChildren = new List<Transform>();

    public Vector3 right => Vector3.Cross(Vector3.up, forward).normalized;
    public Vector3 up => Vector3.Cross(forward, right);
    public Transform parent { get; private set; }
    public int childCount => mChildren.Count;
    public Transform GetChild(int index) => mChildren[index];
    public void LookAt(Vector3 worldPosition) => forward = (worldPosition - position).normalized;
    public Transform Find(string n) => n.Split('/').Aggregate(this, (t, s) => t?.mChildren.Find(c => c.gameObject.name == s));
    public void SetParent(Transform p)
    {
        parent?.mChildren.Remove(this);
        parent = p;
        p?.mChildren.Add(this);
    }
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition, sizeDelta;
    public Vector3 anchoredPosition3D { set => anchoredPosition = value; }
    public Vector2 offsetMin { set { sizeDelta = sizeDelta + anchoredPosition - value; anchoredPosition = value; } }
    public Vector2 offsetMax { set => sizeDelta = value - anchoredPosition; }
    public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    Vector2 Corner => (parent is RectTransform p ? p.Corner : Vector2.zero) + anchoredPosition;
    /// <summary>
    /// Corners come from summing anchoredPosition up the parents plus sizeDelta; Unity also applies
    /// anchors, pivot, rotation and scale.
    /// </summary>
    public void GetWorldCorners(Vector3[] corners)
    {
        Vector2 c = Corner;
        corners[0] = c;
        corners[1] = c + new Vector2(0, sizeDelta.y);
        corners[2] = c + sizeDelta;
        corners[3] = c + new Vector2(sizeDelta.x, 0);
    }
}

public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        bool text = typeof(T) == typeof(TextAsset);
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (text ? ".txt" : ".prefab"));
        return !File.Exists(file) ? null : (T)(text ? new TextAsset { text = File.ReadAllText(file) } : (Object)new GameObject(path) { lines = File.ReadAllLines(file) });
    }

    internal static GameObject Build(GameObject prefab)
    {
        GameObject root = null;
        foreach (string line in prefab.lines.Where(l => l.Contains(':') && !l.StartsWith("#")))
        {
            string path = line.Remove(line.IndexOf(':'));
            string[] tokens = line.Substring(path.Length + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject go = new GameObject(root is null ? prefab.name : path.Split('/').Last(), tokens.Where(t => !t.Contains('=')).Select(FindType).ToArray());
            go.transform.SetParent(root is null ? null : path.Contains('/') ? root.transform.Find(path.Remove(path.LastIndexOf('/'))) : root.transform);
            root ??= go;
            go.layer = go.transform is RectTransform ? 5 : 0;
            Component target = null;
            foreach (string[] pair in tokens.Select(t => t.Split('=')))
            {
                if (pair.Length == 1)
                {
                    target = go.GetComponent(FindType(pair[0]));
                    continue;
                }
                float[] v = pair[1].Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                target.GetType().GetField(pair[0]).SetValue(target, v.Length == 2 ? new Vector2(v[0], v[1]) : v[0]);
            }
        }
        foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
        {
            // Null public Component fields are filled from a child with the field's name; Unity
            // takes them from the serialized prefab.
            foreach (FieldInfo f in b.GetType().GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(b) == null))
            {
                f.SetValue(b, b.transform.Find(f.Name)?.gameObject.GetComponent(f.FieldType));
            }
        }
        return root;
    }

    static Type FindType(string name) => new[] { "UnityEngine.", "UnityEngine.UI.", "TMPro.", "" }
        .SelectMany(ns => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ns + name))).First(t => t != null);
}
