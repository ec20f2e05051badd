/*
 * Helpers that build scene content in code: each creates one named GameObject, optionally under a
 * parent and inactive, and adds the component asked for. Image, Button and Source also attach a
 * new sprite or audio clip named after the object. Set and FillFields use reflection to fill a
 * component's fields from outside.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What a scene file gives Unity: objects, components, filled inspector fields and button
/// bindings. Art and sounds are blank placeholders.
/// </summary>
public static class SceneBuilder
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        // The active flag is the object's own, so under an inactive parent the object stays
        // inactive in hierarchy even when active is true.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        // With active false the object is already inactive when the component is added, so its
        // Awake waits until the object becomes active in hierarchy.
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, bool active = true)
    {
        var image = Add<Image>(name, parent, active);
        image.sprite = Sprite(name);
        return image;
    }

    public static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>().sprite = Sprite(name);
        var button = go.AddComponent<Button>();
        // Listeners are added in argument order and run in that order.
        foreach (var action in onClick)
            button.onClick.AddListener(action);
        return button;
    }

    public static Sprite Sprite(string name)
    {
        var sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    public static AudioSource Source(string name, GameObject parent, float seconds)
    {
        var source = Add<AudioSource>(name, parent);
        // The clip has one channel at 1,000 samples a second, so seconds * 1000 samples last that
        // long: 20 seconds gives 20,000. The cast drops any fraction.
        source.clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        return source;
    }

    /// <summary>
    /// Sets a serialized field, private ones too.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // GetField gives null when the runtime type has no such instance field, and SetValue then
        // throws NullReferenceException. Private fields declared in base classes are not found.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Gives every empty public Button, Slider, Text and GameObject field of target an object named
    /// after the field, under parent.
    /// </summary>
    public static void FillFields(object target, GameObject parent)
    {
        foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Fields already set keep their value. Types are matched exactly, so fields declared
            // as subclasses of these types are not filled.
            if (field.GetValue(target) != null)
                continue;
            if (field.FieldType == typeof(Button))
                field.SetValue(target, Button(field.Name, parent));
            else if (field.FieldType == typeof(Slider))
                field.SetValue(target, Add<Slider>(field.Name, parent));
            else if (field.FieldType == typeof(Text))
                field.SetValue(target, Text(field.Name, parent));
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(target, Obj(field.Name, parent));
        }
    }
}
