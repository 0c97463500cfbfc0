// Stand-in for Android.Text, Android.Text.Method and Android.Text.Style of the Android host (Mono.Android): only the members the app calls.
using System;

namespace Android.Text
{
    public interface ITextWatcher
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public interface IEditable : Java.Lang.ICharSequence
    {
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        private readonly string text;

        public SpannableString(string source)
        {
            // A null source gives empty text here, where the platform throws.
            text = source ?? string.Empty;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Spans are checked but not stored, and a bad range throws IndexOutOfRangeException,
            // where the platform stores the span and throws IndexOutOfBoundsException.
            if (start < 0 || end > text.Length || start > end)
            {
                throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            }
        }

        public override string ToString() => text;
    }

    public class SpannableStringBuilder : SpannableString, IEditable
    {
        public SpannableStringBuilder(string text) : base(text)
        {
        }
    }

    public enum SpanTypes
    {
        ExclusiveExclusive = 33
    }

    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        NumberVariationPassword = 16,
        TextVariationPassword = 128
    }

    public class TextChangedEventArgs : EventArgs
    {
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }

    public class TextPaint : Android.Graphics.Paint
    {
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
    }

    public class TypefaceSpan : CharacterStyle
    {
        public TypefaceSpan(string family)
        {
        }

        public override void UpdateDrawState(TextPaint ds)
        {
        }
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
        }

        public override void UpdateDrawState(TextPaint ds)
        {
        }
    }

    public class AbsoluteSizeSpan : CharacterStyle
    {
        public AbsoluteSizeSpan(int size)
        {
        }

        public override void UpdateDrawState(TextPaint ds)
        {
        }
    }
}
