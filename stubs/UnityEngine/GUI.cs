// Stand-in for Unity's GUI and GUILayout: immediate-mode calls that draw nothing; RepeatButton reads the mouse.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;

        // True while mouse button 0 is down inside the rect; GUI y runs down from the top of the screen.
        public static bool RepeatButton(Rect position, string text)
        {
            if (!Input.GetMouseButton(0)) return false;
            Vector3 m = Input.mousePosition;
            return position.Contains(new Vector2(m.x, Screen.height - m.y));
        }

        static GUI() { Host.onReset += () => color = Color.white; }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { }
    }
}
