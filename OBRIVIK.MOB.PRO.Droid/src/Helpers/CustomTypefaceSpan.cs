using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Applies a given Typeface to a span; the typeface draws its own bold and italic, so none is faked.
    /// </summary>
    public class CustomTypefaceSpan : TypefaceSpan
    {
        private readonly Typeface newType;

        public CustomTypefaceSpan(string family, Typeface type) : base(family)
        {
            newType = type;
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ApplyCustomTypeFace(ds, newType);
        }

        private static void ApplyCustomTypeFace(Paint paint, Typeface tf)
        {
            paint.FakeBoldText = false;
            paint.TextSkewX = 0f;
            paint.SetTypeface(tf);
        }
    }
}
