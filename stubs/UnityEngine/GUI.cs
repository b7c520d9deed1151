// Stand-in for Unity's immediate-mode GUI (the engine is not rebuilt here): it records what is drawn
// and hands a typed click to the first button or slider that holds it.
using System.Globalization;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;

        public static void Label(Rect position, string text) { Dibujar("label", position, text); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

        public static bool Button(Rect position, string text)
        {
            Dibujar("button", position, text);
            return Motor.Tomar(position) != null;
        }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

        public static void DrawTexture(Rect position, Texture image) { Dibujar("texture", position, image == null ? "" : image.name); }

        // The slider takes the value under the click.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            Vector2? c = Motor.Tomar(position);
            if (c != null) value = leftValue + (rightValue - leftValue) * (c.Value.x - position.x) / position.width;
            Dibujar("slider", position, value.ToString(CultureInfo.InvariantCulture));
            return value;
        }

        static void Dibujar(string tipo, Rect r, string texto) { Motor.dibujos.Add(new Dibujo { tipo = tipo, rect = r, texto = texto }); }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public class GUIStyle { }

    public class Texture : Object { }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
