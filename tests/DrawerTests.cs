/*
 * Drives the Level drawer through the editor stubs and checks what it prints or stores. Each test
 * draws the field for a fresh Settings asset, may open the list window that Draw returns, and
 * sends that window events. It then compares the captured console text or the two serialized
 * fields. Output printed on Repaint ends each line with a bar, so an expected string lists the
 * drawn controls in order.
 */
using System;
using System.IO;
using Sellerix.Extensions.EnumByString.Editor;
using UnityEditor;
using UnityEngine;
using Xunit;
using static UnityEngine.EventType;

namespace Sellerix.Extensions.EnumByString.Tests
{
    // Default, a second name for Mid, adds no row to the list.
    public enum Level { Low, Mid, High, Top, Default = Mid }

    public class Settings : ScriptableObject
    {
        public EnumByString<Level> level;
    }

    public class LevelDrawer : EnumByStringPropertyDrawer<Level>
    {
    }

    // One class, since the stand-in's editor state is static.
    public class DrawerTests
    {
        private readonly SerializedProperty _property =
            new SerializedObject(ScriptableObject.CreateInstance<Settings>()).FindProperty("level");
        private readonly StringWriter _console = new StringWriter { NewLine = "|" };

        public DrawerTests() => Console.SetOut(_console);

        private SerializedProperty Name => _property.FindPropertyRelative("_stringValue");

        private SerializedProperty Number => _property.FindPropertyRelative("_intFallback");

        /// <summary>
        /// The mouse at (15, 25) lies inside the field rect, so a MouseDown opens the list; the
        /// result is the focused window, null while none is open.
        /// </summary>
        private EditorWindow Draw(EventType type)
        {
            Event.current = new Event { type = type, mousePosition = new Vector2(15, 25) };
            new LevelDrawer().OnGUI(new Rect(10, 20, 200, 18), _property, null);
            return EditorWindow.focusedWindow;
        }

        private void Store(string name)
        {
            Name.stringValue = name;
            // The 3 is Top's value, which the field falls back on when the name matches no member.
            Number.intValue = 3;
            _property.serializedObject.ApplyModifiedProperties();
        }

        // Rows are 18 high, the filter box first.
        private static Event Click(float y, int button = 0) =>
            new Event { type = MouseDown, button = button, mousePosition = new Vector2(5, y) };

        [Fact]
        public void FieldShowsStoredNameElseNumber()
        {
            Store("High");
            Draw(Repaint);
            // Renamed matches no Level name, so the field shows the stored 3 as Top.
            Store("Renamed");
            Draw(Repaint);
            Assert.Equal("level|[High]|level|[Top]|", _console.ToString());
        }

        [Fact]
        public void LeftClickOnRowStoresItAndClosesList()
        {
            var list = Draw(MouseDown);
            Assert.Equal(new Rect(10, 39, 200, 250), list.position);
            // Rows start below the filter box at 18, so y 60 lies in the third row, High (54 to
            // 72); a right click there and a click at 95, past Top's row (72 to 90), store
            // nothing.
            list.SendEvent(Click(60, 1));
            list.SendEvent(Click(95));
            Assert.Null(Name.stringValue);

            list.SendEvent(Click(60));
            Assert.Null(EditorWindow.focusedWindow);
            Assert.Equal(("High", 2), (Name.stringValue, Number.intValue));
        }

        [Fact]
        public void TypingFiltersIgnoringCaseMarksAndScrollsToCurrent()
        {
            Store("High");
            var list = Draw(MouseDown);
            foreach (var character in "Id")
            {
                list.SendEvent(new Event { type = KeyDown, character = character });
                list.SendEvent(new Event { type = Repaint });
            }
            Assert.Equal("Filter: I|scroll 125|Mid|> High|Filter: Id|scroll 0|Mid|", _console.ToString());
        }

        [Fact]
        public void EscapeClosesListWithoutStoring()
        {
            Draw(MouseDown).SendEvent(new Event { type = KeyDown, keyCode = KeyCode.Escape });
            Assert.Null(EditorWindow.focusedWindow);
            Assert.Null(Name.stringValue);
        }
    }
}
