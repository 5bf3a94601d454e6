/*
 * A popup window that lists an enum's members with a text filter. Create fills a map from value to
 * name; after that, each OnGUI pass draws the filter box and the matching items. When the filter
 * changes, the view scrolls toward the current selection. A left-click on an item passes it to the
 * callback and closes the window, and Escape closes it without a choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;

namespace Sellerix.Extensions.EnumByString.Editor
{
    internal class EnumDropDown : EditorWindow
    {
        private string _filter;
        private Vector2 _scrollPosition;

        private Enum _selected;
        /// <summary>
        /// The map is keyed by value, so aliases that share a number appear as a single entry.
        /// </summary>
        private Dictionary<Enum, string> _names;
        private Action<Enum> _callback;

        public static EnumDropDown Create(Type type, Enum selected, Action<Enum> callback)
        {
            var enumDropDown = CreateInstance<EnumDropDown>();
            enumDropDown.Set(type, selected, callback);
            return enumDropDown;
        }

        private void Set(Type type, Enum selected, Action<Enum> callback)
        {
            _selected = selected;
            _callback = callback;

            _names = new Dictionary<Enum, string>();
            foreach (Enum e in Enum.GetValues(type))
            {
                _names[e] = Enum.GetName(type, e);
            }
        }

        private void OnGUI()
        {
            var searchChanged = DrawFilter();
            var elements = GetItems(_filter);

            // Update list scroll position
            if (searchChanged)
            {
                _scrollPosition = GetScrollPosition(_selected, elements);
            }

            // Show the list
            _scrollPosition = EditorGUILayout.BeginScrollView(_scrollPosition);
            foreach (var element in elements)
            {
                DrawItem(element);
            }
            EditorGUILayout.EndScrollView();

            // Check for esc key
            var e = Event.current;
            if (e.isKey && e.keyCode == KeyCode.Escape)
            {
                Close();
            }
        }

        private bool DrawFilter()
        {
            GUI.SetNextControlName("SearchBox");
            var search = EditorGUILayout.TextField("Filter: ", _filter);
            // On the first pass _filter is still null, so that pass counts as a change and the
            // list scrolls to the selection when the window opens. Setting it to "" afterwards
            // lets later passes compare normally.
            var searchChanged = search != _filter || _filter == null;
            _filter = search ?? "";

            // Focus is forced back to the box on every pass, so typing filters without a click.
            EditorGUI.FocusTextInControl("SearchBox");

            return searchChanged;
        }

        private void DrawItem((Enum item, string name) element)
        {
            bool isSelected = element.item.Equals(_selected);
            var content = new GUIContent(isSelected ? "> " + element.name : element.name);
            var style = isSelected ? EditorStyles.boldLabel : EditorStyles.label;
            EditorGUILayout.LabelField(content, style, GUILayout.ExpandWidth(true));
            var rect = GUILayoutUtility.GetLastRect();

            var e = Event.current;
            var isMouseDown = e.type == EventType.MouseDown && e.button == 0;
            var isMouseOverSelection = rect.Contains(e.mousePosition);

            // Only a left press inside this row's rect selects it; clicks elsewhere are ignored.
            if (isMouseDown && isMouseOverSelection)
            {
                _callback?.Invoke(element.item);
                Close();
            }
        }

        private (Enum item, string name)[] GetItems(string filter)
        {
            // Matching is a case-insensitive substring test, so an empty filter keeps every item.
            var enumerable = filter != null
                ? _names.Where(pair => pair.Value.ToLower().Contains(filter.ToLower()))
                : _names;

            return enumerable
                .Select(pair => (item: pair.Key, name: pair.Value))
                .ToArray();
        }

        private Vector2 GetScrollPosition(Enum selected, (Enum item, string name)[] elements)
        {
            var index = Array.FindIndex(elements, e => e.item.Equals(selected));
            if (index == -1) index = 0;
            // An empty list returns zero before the division.
            if (elements.Length == 0) return Vector2.zero;

            // The offset is proportional to the selection's position. For example, index 2 of 10
            // in a window 250 high gives a y of 50, and x stays 0.
            return new Vector2(0, (float)index / elements.Length) * position.size;
        }
    }
}
