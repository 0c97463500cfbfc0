using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Applies a given Typeface to a span, faking bold and italic from the typeface's style flags.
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
            paint.FakeBoldText = tf.IsBold;
            // A skew of -0.25 leans the text right to imitate italic when no italic face is drawn.
            paint.TextSkewX = tf.IsItalic ? -0.25f : 0f;
            paint.SetTypeface(tf);
        }
    }
}
