// Plays the editor's part: draws a field, opens its list, types "eA", picks the match, draws the field again.
using Sellerix.Extensions.EnumByString.Editor;
using Sellerix.Extensions.EnumByString.Example;
using UnityEditor;
using UnityEngine;
using static UnityEngine.EventType;

var property = new SerializedObject(ScriptableObject.CreateInstance<Settings>()).FindProperty("planet");
Send(Repaint);
Send(MouseDown);
Send(Repaint);
Send(KeyDown, 'e');
Send(KeyDown, 'A');
Send(Repaint);
Send(MouseDown, y: 27);
Send(Repaint);

// As in the editor, an event goes to the open list, else to the field at the top left.
void Send(EventType type, char character = '\0', float y = 5)
{
    var e = new Event { type = type, character = character, mousePosition = new Vector2(5, y) };
    if (EditorWindow.focusedWindow != null)
    {
        EditorWindow.focusedWindow.SendEvent(e);
        return;
    }
    Event.current = e;
    new PlanetDrawer().OnGUI(new Rect(0, 0, 300, 18), property, null);
}

namespace Sellerix.Extensions.EnumByString.Example
{
    public enum Planet { Mercury, Venus, Earth, Mars }

    public class Settings : ScriptableObject
    {
        public EnumByString<Planet> planet;
    }

    public class PlanetDrawer : EnumByStringPropertyDrawer<Planet>
    {
    }
}
