// Stand-in for Android.Graphics and Android.Graphics.Drawables of the Android host (Mono.Android): only the members the app calls; nothing is drawn.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        public Color(int argb)
        {
            A = (byte)(argb >> 24);
            R = (byte)(argb >> 16);
            G = (byte)(argb >> 8);
            B = (byte)argb;
        }

        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Transparent => new Color(0);

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        /// <summary>
        /// Reads "#RRGGBB" or "#AARRGGBB"; throws on anything else, as Android does.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Color names such as "red" throw here, though Android's parseColor accepts a set of
            // them. An eight-character string such as "#1234567" is read here as 0x01234567 with
            // alpha 0x01, where Android throws because it needs exactly 7 or 9 characters.
            if (colorString == null || colorString.Length < 7 || colorString[0] != '#' ||
                !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }

            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        }

        public static implicit operator int(Color color) => color.ToArgb();

        public static bool operator ==(Color left, Color right) => left.ToArgb() == right.ToArgb();

        public static bool operator !=(Color left, Color right) => !(left == right);

        public bool Equals(Color other) => this == other;

        public override bool Equals(object obj) => obj is Color other && this == other;

        public override int GetHashCode() => ToArgb();

        public override string ToString() => "#" + ToArgb().ToString("X8", CultureInfo.InvariantCulture);
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static Mode SrcIn { get; } = new Mode();
            public static Mode SrcAtop { get; } = new Mode();
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
    }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class Typeface : Java.Lang.Object
    {
        internal Typeface()
        {
        }

        public static Typeface Default { get; } = new Typeface();
    }

    public class Paint : Java.Lang.Object
    {
        public bool FakeBoldText { get; set; }
        public float TextSkewX { get; set; }
        public float TextSize { get; set; } = 14f;

        public Typeface SetTypeface(Typeface typeface) => typeface;
    }

    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        /// <summary>
        /// Top and bottom are dropped here, unlike Android's Rect, which keeps all four edges.
        /// </summary>
        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Right = right;
        }

        public int Left { get; set; }
        public int Right { get; set; }

        public int Width() => Right - Left;
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();

        /// <summary>
        /// This is zero for every drawable here; on Android the base Drawable gives -1 and a
        /// BitmapDrawable gives its bitmap's size.
        /// </summary>
        public virtual int IntrinsicWidth => 0;

        public virtual int IntrinsicHeight => 0;

        public void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
        }
    }

    /// <summary>
    /// A drawable resource (blank here).
    /// </summary>
    public class BitmapDrawable : Drawable
    {
        internal BitmapDrawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        /// <summary>The drawable resource it came from (stand-in only).</summary>
        public int ResourceId { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }

    public enum ShapeType
    {
        Rectangle = 0
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable()
        {
        }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
        }

        public void SetColor(int argb)
        {
        }

        public void SetShape(ShapeType shape)
        {
        }

        public void SetCornerRadius(float radius)
        {
        }

        public void SetStroke(int width, int color)
        {
        }

        public sealed class Orientation : Java.Lang.Object
        {
            public static Orientation TopBottom { get; } = new Orientation();
        }
    }
}
