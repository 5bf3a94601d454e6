/*
 * Draws an inspector field for an enum that is stored as a member name in "_stringValue" plus a
 * number in "_intFallback". The shown value comes from the name when it parses, otherwise from the
 * number. Clicking the button opens an EnumDropDown under the field. Picking an item writes both
 * fields and applies the change to the serialized object.
 */
using System;
using UnityEditor;
using UnityEngine;

namespace Sellerix.Extensions.EnumByString.Editor
{
    public class EnumByStringPropertyDrawer<T> : PropertyDrawer
        where T : struct, Enum
    {
        public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
        {
            var strProp = property.FindPropertyRelative("_stringValue");
            var intProp = property.FindPropertyRelative("_intFallback");

            // --- Compute current display value ---
            T enumValue;
            // The name wins over the number. For example, an empty string with a number of 2 shows
            // the member whose value is 2.
            if (!Enum.TryParse(strProp.stringValue, out enumValue))
                enumValue = (T)Enum.ToObject(typeof(T), intProp.intValue);


            // --- Draw dropdown button ---
            if (GUI.Button(EditorGUI.PrefixLabel(position, new GUIContent(property.displayName)), enumValue.ToString()))
            {
                var dropdown = EnumDropDown.Create(typeof(T), enumValue, (e) =>
                {
                    Apply(e, true);
                });

                // ShowAsDropDown expects screen coordinates, so the field rect is converted first.
                // The popup is as wide as the field and 250 high.
                position.position = GUIUtility.GUIToScreenPoint(position.position);
                position.height += 1;
                dropdown.ShowAsDropDown(position, new Vector2(position.width, 250));
            }

            return;

            // This runs later from the dropdown callback, so it captures the properties. Without
            // ApplyModifiedProperties the choice would stay pending and not be written.
            void Apply(Enum item, bool apply)
            {
                strProp.stringValue = item.ToString();
                // The field is an int, so a wider number keeps its low 32 bits.
                intProp.intValue = unchecked((int)Convert.ToInt64(item));

                if (apply)
                {
                    property.serializedObject.ApplyModifiedProperties();
                }
            }
        }
    }
}
