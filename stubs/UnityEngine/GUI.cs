// Stand-in for the Unity engine, not the engine itself: the immediate-mode GUI. Nothing is
// painted; each control is recorded in Engine.drawn with its rect on the screen, and the controls
// take the frame's click or held mouse inside their rect and inside the window or scroll view
// that holds them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUIUtility
    {
        public static int hotControl;
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedHeight, fixedWidth;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fixedHeight = other.fixedHeight;
            fixedWidth = other.fixedWidth;
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle horizontalScrollbar = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        // One control as the host sees it: kind, screen rect, text or texture, and its value.
        public class Drawn
        {
            public string kind, text;
            public Rect rect;
            public Texture texture;
            public float value;

            public override string ToString() => $"{kind} {rect} {text}{texture?.name}" + (kind == "Slider" || kind == "Toggle" ? $" = {value:0.###}" : "");
        }

        static readonly GUISkin fallback = new GUISkin();
        static GUISkin current;
        static readonly Stack<(Vector2, Rect)> stack = new Stack<(Vector2, Rect)>();
        static readonly List<(Drawn, int, WindowFunction)> windows = new List<(Drawn, int, WindowFunction)>();
        static Vector2 origin;
        static Rect clip;
        static int controls;
        static bool used;

        // A skin set to null falls back to the default one.
        public static GUISkin skin
        {
            get => current ?? fallback;
            set => current = value;
        }

        internal static void Begin()
        {
            Engine.drawn.Clear();
            stack.Clear();
            origin = Vector2.zero;
            clip = new Rect(0, 0, Screen.width, Screen.height);
            controls = 0;
            used = false;
        }

        static Vector3 Mouse => new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);

        static Drawn Record(string kind, Rect r, string text = null, Texture texture = null)
        {
            var d = new Drawn { kind = kind, rect = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height), text = text, texture = texture };
            Engine.drawn.Add(d);
            return d;
        }

        // The frame's click, if no control before took it and it fell inside this one.
        static bool Take(Drawn d, int id)
        {
            if (!Input.down || used || !d.rect.Contains(Mouse) || !clip.Contains(Mouse))
                return false;
            used = true;
            GUIUtility.hotControl = id;
            return true;
        }

        static void Push(Rect screen, Vector2 newOrigin)
        {
            stack.Push((origin, clip));
            float x = System.Math.Max(clip.x, screen.x), y = System.Math.Max(clip.y, screen.y);
            clip = new Rect(x, y, System.Math.Min(clip.x + clip.width, screen.x + screen.width) - x, System.Math.Min(clip.y + clip.height, screen.y + screen.height) - y);
            origin = newOrigin;
        }

        static void Pop() => (origin, clip) = stack.Pop();

        public static void Label(Rect position, string text) => Record("Label", position, text);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            Record("Texture", position, null, image);

        public static bool Button(Rect position, string text) => Take(Record("Button", position, text), ++controls);

        public static bool Toggle(Rect position, bool value, string text)
        {
            var d = Record("Toggle", position, text);
            if (Take(d, ++controls))
                value = !value;
            d.value = value ? 1 : 0;
            return value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) =>
            Slider(position, value, leftValue, rightValue, false);

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) =>
            Slider(position, value, topValue, bottomValue, true);

        // Takes the click, then follows the held mouse until it is released.
        static float Slider(Rect position, float value, float from, float to, bool vertical)
        {
            var d = Record("Slider", position);
            int id = ++controls;
            if (Take(d, id) || GUIUtility.hotControl == id && Input.held)
            {
                var r = d.rect;
                value = Mathf.Lerp(from, to, vertical ? (Mouse.y - r.y) / r.height : (Mouse.x - r.x) / r.width);
            }
            d.value = value;
            return value;
        }

        // As in Unity, the window's function is not called where the window is declared: here it
        // runs once the OnGUI that declared it has returned.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            windows.Add((Record("Window", clientRect, text), id, func));
            return clientRect;
        }

        internal static void EndWindows()
        {
            foreach (var (d, id, func) in windows.ToArray())
            {
                Push(d.rect, new Vector2(d.rect.x, d.rect.y));
                try
                {
                    func(id);
                }
                catch (System.Exception e)
                {
                    Engine.Log(e);
                }
                Pop();
            }
            windows.Clear();
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            var r = new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height);
            Push(r, new Vector2(r.x - scrollPosition.x, r.y - scrollPosition.y));
            return scrollPosition;
        }

        public static void EndScrollView() => Pop();
    }
}
