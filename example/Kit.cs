// Helpers that build a scene the way Unity's loader leaves it: objects named after their class or id,
// serialized arrays, lists and strings never null, and every engine-type field the scene leaves
// unset given a blank placeholder named after the field, under the object that holds it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Kit
{
    static readonly List<GameObject> prefabs = new List<GameObject>();

    /// <summary>A new object with the component, under the parent if one is given.</summary>
    public static T Add<T>(string name, Component parent = null) where T : Component
    {
        GameObject g = typeof(RectTransform).IsAssignableFrom(typeof(T)) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? (T)(Component)g.transform : g.AddComponent<T>();
    }

    /// <summary>A new object named after the component's class.</summary>
    public static T Add<T>(Component parent = null) where T : Component { return Add<T>(typeof(T).Name, parent); }

    /// <summary>Places the object at (x, y).</summary>
    public static T At<T>(this T component, float x, float y) where T : Component
    {
        component.transform.localPosition = new Vector3(x, y, 0);
        return component;
    }

    /// <summary>Keeps the object out of the live scene, as an asset to instantiate.</summary>
    public static T Prefab<T>(T component) where T : Component
    {
        prefabs.Add(component.gameObject);
        return component;
    }

    /// <summary>Fills what the scene left unset, then turns the prefabs into assets.</summary>
    public static void Finish()
    {
        Assembly game = typeof(GameClass).Assembly;
        foreach (GameObject g in Engine.Objects.Concat(prefabs).Distinct().ToList())
            foreach (MonoBehaviour c in g.GetComponents<MonoBehaviour>())
                if (c.GetType().Assembly == game) Fill(c);
        foreach (GameObject p in prefabs) Engine.Asset(p);
        prefabs.Clear();
    }

    static void Fill(MonoBehaviour component)
    {
        Assembly engine = typeof(GameObject).Assembly;
        FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        foreach (FieldInfo f in fields.OrderBy(f => f.Name == "mainPanel" ? 0 : 1))
        {
            object value = f.GetValue(component);
            if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null) continue;
            Type t = f.FieldType;
            UIClass screen = component as UIClass;
            Transform parent = screen != null && screen.mainPanel != null && f.Name != "mainPanel" ? screen.mainPanel : component.transform;
            if (t == typeof(string)) value = "";
            else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
            else if (t.Assembly != engine) continue;
            else if (t == typeof(GameObject)) { GameObject g = new GameObject(f.Name); g.transform.SetParent(parent); value = g; }
            else if (typeof(Transform).IsAssignableFrom(t)) value = Placeholder(f.Name, t, parent);
            else if (typeof(Component).IsAssignableFrom(t)) value = Placeholder(f.Name, t, parent);
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t)) { UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t); o.name = f.Name; value = o; }
            else continue;
            f.SetValue(component, value);
        }
    }

    static Component Placeholder(string name, Type type, Transform parent)
    {
        GameObject g = new GameObject(name, typeof(RectTransform).IsAssignableFrom(type) ? typeof(RectTransform) : typeof(Transform));
        g.transform.SetParent(parent);
        if (typeof(Transform).IsAssignableFrom(type)) return g.transform;
        Component c = g.AddComponent(type);
        Selectable s = c as Selectable;
        if (s != null) s.targetGraphic = g.AddComponent<Image>();
        return c;
    }
}
