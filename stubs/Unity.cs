// A stand-in for Unity's editor API that draws nothing: each control writes its text to the console on Repaint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 zero => default;

        public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

        public Vector2 position
        {
            get => new Vector2(x, y);
            set => (x, y) = (value.x, value.y);
        }

        public Vector2 size => new Vector2(width, height);

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text) => this.text = text;
    }

    public class GUIStyle
    {
    }

    public class GUILayoutOption
    {
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    public class ScriptableObject
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public enum EventType { MouseDown, KeyDown, KeyUp, Repaint }

    public enum KeyCode { None, Escape }

    public class Event
    {
        public static Event current;

        public EventType type;
        public int button;
        public Vector2 mousePosition;
        public KeyCode keyCode;
        public char character;

        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;

        internal static void Write(string text)
        {
            if (current.type == EventType.Repaint) Console.WriteLine(text);
        }
    }

    public static class GUI
    {
        /// <summary>
        /// This stub returns true on a mouse down inside the rect and leaves the event unused,
        /// while Unity's button reports a click on release.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Event.Write("[" + text + "]");
            return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
        }

        public static void SetNextControlName(string name)
        {
        }
    }

    public static class GUIUtility
    {
        // The inspector sits at the screen's origin.
        public static Vector2 GUIToScreenPoint(Vector2 point) => point;
    }

    public static class GUILayout
    {
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
    }

    public static class GUILayoutUtility
    {
        private static Rect _lastRect;

        public static Rect GetLastRect() => _lastRect;

        // Rows 18 high stack from the window's top.
        internal static void Begin(float width) => _lastRect = new Rect(0, -18, width, 18);

        internal static void NextRow() => _lastRect.y += 18;
    }
}

namespace UnityEditor
{
    public abstract class PropertyDrawer
    {
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
        }
    }

    public class SerializedObject
    {
        private readonly object _target;
        private readonly List<Action> _changes = new List<Action>();

        public SerializedObject(ScriptableObject target) => _target = target;

        /// <summary>
        /// Any path gives a property here, while Unity returns null for a path that names no field.
        /// </summary>
        public SerializedProperty FindProperty(string path) => new SerializedProperty(this, path);

        public void ApplyModifiedProperties()
        {
            _changes.ForEach(change => change());
            _changes.Clear();
        }

        internal object Read(string path) => path.Split('.').Aggregate(_target, (owner, name) => Field(owner, name).GetValue(owner));

        /// <summary>
        /// Reads go to the target, so a set value reads back only after ApplyModifiedProperties,
        /// while in Unity the property shows its new value at once.
        /// </summary>
        internal void Change(string path, object value) => _changes.Add(() => Write(_target, path, value));

        // Returns the owner, so that a struct on the path is written back into its owner.
        private static object Write(object owner, string path, object value)
        {
            var names = path.Split('.', 2);
            var field = Field(owner, names[0]);
            field.SetValue(owner, names.Length == 1 ? value : Write(field.GetValue(owner), names[1], value));
            return owner;
        }

        private static FieldInfo Field(object owner, string name) =>
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public class SerializedProperty
    {
        private readonly string _path;

        internal SerializedProperty(SerializedObject serializedObject, string path) =>
            (this.serializedObject, _path) = (serializedObject, path);

        public SerializedObject serializedObject { get; }

        /// <summary>
        /// The raw last field name, where Unity shows a nicified one such as Level for level.
        /// </summary>
        public string displayName => _path.Split('.').Last();

        public string stringValue
        {
            get => (string)serializedObject.Read(_path);
            set => serializedObject.Change(_path, value);
        }

        public int intValue
        {
            get => (int)serializedObject.Read(_path);
            set => serializedObject.Change(_path, value);
        }

        public SerializedProperty FindPropertyRelative(string name) => new SerializedProperty(serializedObject, _path + "." + name);
    }

    public static class EditorGUI
    {
        /// <summary>
        /// The whole rect comes back, while Unity returns the part right of the label.
        /// </summary>
        public static Rect PrefixLabel(Rect position, GUIContent label)
        {
            Event.Write(label.text);
            return position;
        }

        public static void FocusTextInControl(string name)
        {
        }
    }

    public static class EditorGUILayout
    {
        /// <summary>
        /// Each key down with a character appends it, with no focus or editing keys, unlike Unity's
        /// text field.
        /// </summary>
        public static string TextField(string label, string text)
        {
            GUILayoutUtility.NextRow();
            Event.Write(label + text);
            var e = Event.current;
            return e.type == EventType.KeyDown && e.character != '\0' ? text + e.character : text;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition)
        {
            Event.Write("scroll " + scrollPosition.y);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void LabelField(GUIContent label, GUIStyle style, params GUILayoutOption[] options)
        {
            GUILayoutUtility.NextRow();
            Event.Write(label.text);
        }
    }

    public static class EditorStyles
    {
        public static readonly GUIStyle label = new GUIStyle(), boldLabel = new GUIStyle();
    }

    public class EditorWindow : ScriptableObject
    {
        public static EditorWindow focusedWindow { get; private set; }

        public Rect position { get; set; }

        public void ShowAsDropDown(Rect buttonRect, Vector2 windowSize)
        {
            position = new Rect(buttonRect.x, buttonRect.y + buttonRect.height, windowSize.x, windowSize.y);
            focusedWindow = this;
        }

        public void Close() => focusedWindow = null;

        public void SendEvent(Event e)
        {
            Event.current = e;
            GUILayoutUtility.Begin(position.width);
            GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }
}
