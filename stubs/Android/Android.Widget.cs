// Stand-in for Android.Widget of the Android host (Mono.Android): only the members the app calls; widgets hold state and raise their events, drawing nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    /// <summary>
    /// Setting Text tells the text watchers and the TextChanged/AfterTextChanged events, as
    /// typing does; OnEditorAction raises EditorAction, as the keyboard's action key does.
    /// </summary>
    public class TextView : View
    {
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        private readonly Drawable[] compoundDrawables = new Drawable[4];
        private string text = string.Empty;
        private InputTypes inputType = InputTypes.ClassText;

        public TextView(Context context) : base(context)
        {
        }

        public string Text
        {
            get => text;
            set => Change(value ?? string.Empty);
        }

        public string Hint { get; set; }

        public Typeface Typeface { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public InputTypes InputType
        {
            get => inputType;
            set
            {
                inputType = value;
                // Only these two password variations choose the password transformation; Android's
                // TextView also does so for the web password variation.
                var variation = value & (InputTypes)0xFF0;
                TransformationMethod = variation == InputTypes.TextVariationPassword || variation == InputTypes.NumberVariationPassword
                    ? PasswordTransformationMethod.Instance
                    : null;
            }
        }

        public GravityFlags Gravity { get; set; }

        public ImeAction ImeOptions { get; set; }

        public int CurrentTextColor { get; private set; } = Color.Black;

        public TextPaint Paint { get; } = new TextPaint();

        public Drawable TextCursorDrawable { get; } = new ColorDrawable(Color.Black);

        public Drawable TextSelectHandle { get; } = new ColorDrawable(Color.Black);

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        private void Change(string value)
        {
            var old = text;
            foreach (var watcher in watchers.ToArray())
            {
                watcher.BeforeTextChanged(new SpannableString(old), 0, old.Length, value.Length);
            }

            text = value;
            foreach (var watcher in watchers.ToArray())
            {
                watcher.OnTextChanged(new SpannableString(text), 0, old.Length, value.Length);
            }

            TextChanged?.Invoke(this, new TextChangedEventArgs());
            foreach (var watcher in watchers.ToArray())
            {
                watcher.AfterTextChanged(new SpannableStringBuilder(text));
            }

            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
        }

        /// <summary>
        /// Android keeps the text as a Spannable when asked; the buffer type is ignored here.
        /// </summary>
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// Empty here, as are the highlight color, height and action label setters below; Android's
        /// TextView applies each.
        /// </summary>
        public void SetHintTextColor(Color color)
        {
        }

        public void SetHighlightColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // Units other than Px are scaled by density alone; Android applies the font scale to
            // Sp and the screen's dots per inch to Pt, In and Mm.
            Paint.TextSize = unit == ComplexUnitType.Px ? size : size * (Context?.Resources.DisplayMetrics.Density ?? 1f);
        }

        public void SetHeight(int pixels)
        {
        }

        public void SetImeActionLabel(string label, ImeAction actionId)
        {
        }

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
        {
            var drawables = new[] { start, top, end, bottom };
            for (var i = 0; i < 4; i++)
            {
                drawables[i]?.SetBounds(0, 0, drawables[i].IntrinsicWidth, drawables[i].IntrinsicHeight);
                compoundDrawables[i] = drawables[i];
            }
        }

        public Drawable[] GetCompoundDrawables() => (Drawable[])compoundDrawables.Clone();

        public void AddTextChangedListener(ITextWatcher watcher) => watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => watchers.Remove(watcher);

        /// <summary>The keyboard's action key: raises EditorAction.</summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            // Nothing more happens when no handler takes the action; Android's TextView then moves
            // focus on Next and hides the keyboard on Done.
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode, null));
        }

        public sealed class BufferType : Java.Lang.Object
        {
            public static BufferType Spannable { get; } = new BufferType();
        }

        public class EditorActionEventArgs : EventArgs
        {
            /// <summary>
            /// These args keep none of their arguments, unlike Xamarin.Android's, which expose
            /// Handled, ActionId and Event.
            /// </summary>
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
            }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only the range is checked, and no selection is kept; Android throws Java's
        /// IndexOutOfBoundsException here.
        /// </summary>
        public void SetSelection(int index)
        {
            if (index < 0 || index > Text.Length)
            {
                throw new IndexOutOfRangeException($"setSelection({index}) out of range for length {Text.Length}");
            }
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetColorFilter(Color color) => SetColorFilter(color, PorterDuff.Mode.SrcAtop);

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public void SetGravity(GravityFlags gravity)
        {
        }

        /// <summary>
        /// Always wrap content; Android's vertical LinearLayout defaults to matching the parent's
        /// width.
        /// </summary>
        protected internal override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
            }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height, float weight) : base(width, height, weight)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(null)
        {
        }

        public void SmoothScrollTo(int x, int y)
        {
        }
    }

    /// <summary>Shows one child at a time; the others are gone.</summary>
    public class ViewAnimator : FrameLayout
    {
        private int displayedChild;

        public ViewAnimator(Context context) : base(context)
        {
        }

        public Android.Views.Animations.Animation InAnimation { get; set; }

        public Android.Views.Animations.Animation OutAnimation { get; set; }

        public int DisplayedChild
        {
            get => displayedChild;
            set
            {
                displayedChild = value >= ChildCount ? 0 : value < 0 ? Math.Max(0, ChildCount - 1) : value;
                for (var i = 0; i < ChildCount; i++)
                {
                    GetChildAt(i).Visibility = i == displayedChild ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            child.Visibility = ChildCount == 1 ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper(Context context) : base(context)
        {
        }
    }

    public interface IAdapter
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => null;
    }

    /// <summary>
    /// A view whose children come from an adapter. PerformItemClick(position) is a tap on row
    /// (or footer) N: the row's own Click.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Android's performItemClick calls the item click listener with view, position and id;
        /// here the child at that index is clicked.
        /// </summary>
        public bool PerformItemClick(int position)
        {
            var view = GetChildAt(position);
            return view != null && view.PerformClick();
        }
    }

    /// <summary>
    /// Its children are the adapter's rows, then the footers, built on the UI thread's next
    /// pass after the adapter is set.
    /// </summary>
    public class ListView : AdapterView
    {
        private readonly List<View> footers = new List<View>();
        private IListAdapter adapter;
        private bool layoutPending;

        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                RequestRows();
            }
        }

        public int DividerHeight { get; set; }

        public void AddFooterView(View v)
        {
            footers.Add(v);
            RequestRows();
        }

        public bool RemoveFooterView(View v)
        {
            var removed = v != null && footers.Remove(v);
            if (removed)
            {
                RequestRows();
            }

            return removed;
        }

        private void RequestRows()
        {
            if (!layoutPending)
            {
                layoutPending = true;
                new Handler().Post(BuildRows);
            }
        }

        private void BuildRows()
        {
            layoutPending = false;
            RemoveAllViews();
            // Every row is built at once and convertView is always null; Android's ListView builds
            // only rows that fit and reuses scrapped ones.
            for (var i = 0; adapter != null && i < adapter.Count; i++)
            {
                var row = adapter.GetView(i, null, this);
                (row.Parent as ViewGroup)?.RemoveView(row);
                AddView(row);
            }

            foreach (var footer in footers)
            {
                (footer.Parent as ViewGroup)?.RemoveView(footer);
                AddView(footer);
            }
        }
    }
}
