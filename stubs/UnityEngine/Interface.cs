// Stand-in for the game engine (UnityEngine), which is not on this machine: the immediate-mode
// GUI on a 640x480 screen and the editor gizmos. Nothing is rendered: each frame's draws are
// recorded for the host to print.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>One thing drawn this frame: what (label, texture, button, field), where, its text, texture and GUI.color.</summary>
    public class Desenho
    {
        public string tipo, texto, textura;
        public Rect rect;
        public Color cor;

        public override string ToString() =>
            tipo + " " + rect + (texto != null ? " \"" + texto + "\"" : "") + (textura != null ? " [" + textura + "]" : "")
            + (cor.r + cor.g + cor.b + cor.a < 4 ? string.Format(CultureInfo.InvariantCulture, " color ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", cor.r, cor.g, cor.b, cor.a) : "");
    }

    public static class Screen
    {
        public static int width => 640;
        public static int height => 480;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>
        /// Empty, as is Apply: no pixel is kept, while Unity's Texture2D stores the pixel and
        /// uploads it on Apply.
        /// </summary>
        public void SetPixel(int x, int y, Color cor) { }

        public void Apply() { }
    }

    public class Font : Object { }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
    }

    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        /// <summary>
        /// Only stored. The draws recorded here keep their rects as given, while Unity transforms
        /// the GUI by this matrix.
        /// </summary>
        public static Matrix4x4 matrix;

        static void Gravar(string tipo, Rect rect, string texto, Texture textura) =>
            Motor.Desenhos.Add(new Desenho { tipo = tipo, rect = rect, texto = texto, textura = textura?.name, cor = color });

        public static void Label(Rect position, string text, GUIStyle style) => Gravar("label", position, text, null);

        public static void DrawTexture(Rect position, Texture image) => Gravar("texture", position, null, image);

        /// <summary>True in the frame of a click inside the rect; the click is then used up.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Gravar("button", position, text == "" ? null : text, style.normal.background);
            if (Motor.clique is Vector2 p && position.Contains(p))
            {
                Motor.clique = null;
                return true;
            }
            return false;
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style) => Button(position, content.text, style);

        /// <summary>Adds the text typed this frame, cut to maxLength.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            if (Motor.digitado != null)
            {
                text += Motor.digitado;
                if (text.Length > maxLength) text = text.Substring(0, maxLength);
                Motor.digitado = null;
            }
            Gravar("field", position, text, style.normal.background);
            return text;
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// The calls below do not use this colour, so the recorded lines carry none, while Unity
        /// draws gizmos in it.
        /// </summary>
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => Motor.Linhas.Add("line " + from + " " + to);

        public static void DrawRay(Vector3 from, Vector3 direction) => Motor.Linhas.Add("ray " + from + " " + (from + direction));

        public static void DrawWireCube(Vector3 center, Vector3 size) => Motor.Linhas.Add("cube " + center + " " + size);
    }
}
