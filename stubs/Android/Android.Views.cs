// Stand-in for Android.Views (and .Animations, .InputMethods) and Android.Animation of the Android host (Mono.Android): only the members the app calls; views hold state, draw nothing, and are built from the app's layout files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        CenterVertical = 16,
        Center = 17
    }

    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        AdjustResize = 16
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public interface IViewParent
    {
    }

    public class MotionEvent : Java.Lang.Object
    {
        /// <summary>
        /// Nothing sets these fields or Action, so every event reads as a Down at (0, 0).
        /// </summary>
        private float x;
        private float y;

        public MotionEventActions Action { get; private set; }

        public float GetX() => x;

        public float GetY() => y;
    }

    public class KeyEvent : Java.Lang.Object
    {
    }

    /// <summary>
    /// A view: holds its state, raises its events when the device acts on it (PerformClick,
    /// RequestFocus), and draws nothing.
    /// </summary>
    public class View : Java.Lang.Object
    {
        /// <summary>
        /// One focus for the whole process, shared by all windows, where the platform keeps one per
        /// window.
        /// </summary>
        private static View focused;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Context Context { get; }

        public int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public float Alpha { get; set; } = 1f;

        public float Rotation { get; set; }

        public Drawable Background { get; set; }

        public ColorStateList BackgroundTintList { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        /// <summary>
        /// Width and Bottom are never set and stay 0, since no layout pass runs.
        /// </summary>
        public int Width { get; }

        public int Bottom { get; }

        public IBinder WindowToken { get; } = new Binder();

        /// <summary>True when this view and all its parents are visible.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || ((View)Parent).IsShown);

        public bool HasFocus => focused != null && (focused == this || (this is ViewGroup group && group.Contains(focused)));

        public event EventHandler Click;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : new BitmapDrawable(resid);

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetPaddingRelative(int start, int top, int end, int bottom)
        {
        }

        public void RequestLayout()
        {
        }

        /// <summary>Raises Click, as a tap does; false when nobody listens.</summary>
        public virtual bool PerformClick()
        {
            var click = Click;
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        public bool CallOnClick() => PerformClick();

        public bool RequestFocus()
        {
            // Any view takes the focus and true comes back, focusable or shown or not, where the
            // platform returns false for such views.
            if (focused == this)
            {
                return true;
            }

            var previous = focused;
            focused = this;
            previous?.FocusChange?.Invoke(previous, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        /// <summary>The view that has the focus, if any (stand-in only).</summary>
        internal static View Focused => focused;

        /// <summary>
        /// The listener is dropped and never called; on the platform it sees each touch before
        /// OnTouchEvent.
        /// </summary>
        public void SetOnTouchListener(IOnTouchListener l)
        {
        }

        /// <summary>A release on an enabled view with a Click listener is a click.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (Click == null)
            {
                return false;
            }

            if (e != null && e.Action == MotionEventActions.Up && Enabled)
            {
                PerformClick();
            }

            return true;
        }

        public View FindViewById(int id) => Find(id);

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => id == Id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            child.Parent = this;
            if (child.LayoutParameters == null)
            {
                child.LayoutParameters = GenerateDefaultLayoutParams();
            }

            children.Insert(index < 0 ? children.Count : index, child);
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, -1);
        }

        public void RemoveView(View view)
        {
            if (view != null && children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in children)
            {
                child.Parent = null;
            }

            children.Clear();
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// Every group here gives margin params by default; the platform's ViewGroup gives plain
        /// LayoutParams and leaves margins to subclasses.
        /// </summary>
        protected internal virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        internal bool Contains(View view)
        {
            for (var v = view?.Parent; v != null; v = ((View)v).Parent)
            {
                if (v == this)
                {
                    return true;
                }
            }

            return false;
        }

        internal override View Find(int id)
        {
            var found = base.Find(id);
            for (var i = 0; found == null && i < children.Count; i++)
            {
                found = children[i].Find(id);
            }

            return found;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        bool PerformIdentifierAction(int id, int flags);
    }

    /// <summary>
    /// An options menu; PerformIdentifierAction selects a visible, enabled item as a tap does.
    /// </summary>
    internal class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> items = new List<IMenuItem>();
        private readonly Func<IMenuItem, bool> selected;

        internal Menu(Func<IMenuItem, bool> selected)
        {
            this.selected = selected;
        }

        public int Size() => items.Count;

        public IMenuItem GetItem(int index) => items[index];

        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new Item(itemId, title);
            items.Add(item);
            return item;
        }

        public bool PerformIdentifierAction(int id, int flags)
        {
            // With no item of that id, Home gets a made-up visible item that stands for the action
            // bar's home button; the platform's menu returns false for an id it lacks.
            var item = FindItem(id) ?? (id == Android.Resource.Id.Home ? new Item(id, null) : null);
            return item != null && item.IsVisible && selected(item);
        }

        private class Item : Java.Lang.Object, IMenuItem
        {
            public Item(int id, string title)
            {
                ItemId = id;
                Title = title;
            }

            public int ItemId { get; }
            public string Title { get; private set; }
            public bool IsVisible { get; private set; } = true;

            public IMenuItem SetVisible(bool visible)
            {
                IsVisible = visible;
                return this;
            }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        /// <summary>Adds the items of Resources/menu/{name}.xml.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            var xml = ResourceTable.OpenXml("menu", menuRes) ?? throw new InflateException("Menu resource " + menuRes + " not found");
            // Item elements at any depth go into the one menu, so submenu items land at the top
            // level, and only id, title and visible are read; the platform builds submenus.
            foreach (var element in xml.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var item = menu.Add(0, ResourceTable.Resolve(element.Attribute(ResourceTable.Android + "id")?.Value ?? string.Empty), 0,
                    ResourceTable.Text(element.Attribute(ResourceTable.Android + "title")?.Value));
                item.SetVisible(element.Attribute(ResourceTable.Android + "visible")?.Value != "false");
            }
        }
    }

    public class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            var decor = new FrameLayout(context);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(Content);
            DecorView = decor;
        }

        /// <summary>The window's root; the content view is inside it.</summary>
        public View DecorView { get; }

        internal ViewGroup Content { get; }

        public void SetBackgroundDrawable(Drawable drawable)
        {
        }

        public void SetStatusBarColor(Color color)
        {
        }

        internal void SetContentView(int layoutResId)
        {
            Content.RemoveAllViews();
            LayoutInflater.From(Content.Context).Inflate(layoutResId, Content, true);
        }

        internal void SetContentView(View view)
        {
            Content.RemoveAllViews();
            (view.Parent as ViewGroup)?.RemoveView(view);
            Content.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }
    }

    /// <summary>
    /// Builds views from the app's layout files (Resources/layout/*.axml embedded in the app).
    /// A tag without a dot names a class of Android.Widget, Android.Views or Android.Webkit; a
    /// dotted tag names a class of this stand-in or of the app by its full name.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var xml = ResourceTable.OpenXml("layout", resource) ?? throw new InflateException("Layout resource " + resource + " not found");
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }

                AddChildren(xml, root);
                return root;
            }

            var view = Create(xml);
            if (root != null)
            {
                view.LayoutParameters = Params(xml, root);
                if (attachToRoot)
                {
                    root.AddView(view);
                    return root;
                }
            }

            return view;
        }

        private void AddChildren(XElement xml, ViewGroup parent)
        {
            foreach (var element in xml.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "requestFocus":
                        break;
                    case "include":
                        var layout = Inflate(ResourceTable.Resolve(element.Attribute("layout")?.Value ?? string.Empty), parent, false);
                        var id = element.Attribute(ResourceTable.Android + "id")?.Value;
                        if (id != null)
                        {
                            layout.Id = ResourceTable.Resolve(id);
                        }

                        parent.AddView(layout);
                        break;
                    default:
                        var child = Create(element);
                        child.LayoutParameters = Params(element, parent);
                        parent.AddView(child);
                        break;
                }
            }
        }

        private View Create(XElement xml)
        {
            var type = FindType(xml.Name.LocalName);
            var withAttributes = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            // Constructors get an empty attribute set, so a view sees only the attributes the
            // inflater copies below, where the platform hands it all of them.
            var view = (View)(withAttributes != null ? withAttributes.Invoke(new object[] { Context, new Attributes() }) : Activator.CreateInstance(type, Context));
            string Attribute(string name) => xml.Attribute(ResourceTable.Android + name)?.Value;
            if (Attribute("id") != null)
            {
                view.Id = ResourceTable.Resolve(Attribute("id"));
            }

            view.Visibility = Attribute("visibility") == "gone" ? ViewStates.Gone : Attribute("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            view.Enabled = Attribute("enabled") != "false";
            if (view is TextView textView)
            {
                textView.Text = ResourceTable.Text(Attribute("text"));
                textView.Hint = ResourceTable.Text(Attribute("hint")) ?? textView.Hint;
                // Any inputType naming Password, numberPassword included, becomes a text password,
                // and no other input type is applied.
                if (Attribute("inputType")?.Contains("Password") == true)
                {
                    textView.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                }
            }

            if (view is LinearLayout linear)
            {
                linear.Orientation = Attribute("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            }

            if (view is ViewGroup group)
            {
                AddChildren(xml, group);
            }

            return view;
        }

        private static ViewGroup.LayoutParams Params(XElement xml, ViewGroup parent)
        {
            // Only width and height are read; margins, weight and gravity of the element are
            // ignored.
            var layoutParams = parent.GenerateDefaultLayoutParams();
            layoutParams.Width = Dimension(xml.Attribute(ResourceTable.Android + "layout_width")?.Value, layoutParams.Width);
            layoutParams.Height = Dimension(xml.Attribute(ResourceTable.Android + "layout_height")?.Value, layoutParams.Height);
            return layoutParams;
        }

        private static int Dimension(string value, int defaultValue)
        {
            if (value == "match_parent" || value == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }

            if (value == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }

            // Units are dropped unscaled, so "16dp" gives 16, where the platform multiplies dp by
            // the display density; a value not starting with a number, such as a dimension
            // reference, gives the default.
            return float.TryParse(new string((value ?? string.Empty).TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                ? (int)number : defaultValue;
        }

        private static Type FindType(string tag)
        {
            lock (types)
            {
                if (!types.TryGetValue(tag, out var type))
                {
                    var stand = typeof(View).Assembly;
                    type = tag.Contains('.')
                        ? stand.GetTypes().Concat(ResourceTable.AppAssembly?.GetTypes() ?? new Type[0]).FirstOrDefault(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase) || string.Equals("com.google." + t.FullName, tag, StringComparison.OrdinalIgnoreCase))
                        : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => stand.GetType(ns + tag)).FirstOrDefault(t => t != null);
                    types[tag] = type = type != null && typeof(View).IsAssignableFrom(type) ? type : throw new InflateException("Binary XML file: Error inflating class " + tag);
                }

                return type;
            }
        }

        private class Attributes : IAttributeSet
        {
        }
    }

    public class GestureDetector : Java.Lang.Object
    {
        public class SimpleOnGestureListener : Java.Lang.Object
        {
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;

            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;

            public virtual bool OnDoubleTap(MotionEvent e) => false;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        internal Animation()
        {
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Any id gives an empty animation, where the platform loads the anim resource and throws
        /// Resources.NotFoundException when it is missing.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation();
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags
    {
        Implicit = 1
    }

    public enum HideSoftInputFlags
    {
        None = 0
    }

    public enum ImeAction
    {
        Send = 4,
        Done = 6
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Both calls do nothing and report true, where the platform's results say whether the
        /// keyboard was shown or hidden.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags) => true;

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public interface IAnimatorListener
        {
            void OnAnimationCancel(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationRepeat(Animator animation);
            void OnAnimationStart(Animator animation);
        }
    }
}

namespace Android
{
    /// <summary>The framework's own resource ids.</summary>
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int StateEnabled = 16842910;
        }

        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
        }

        public sealed class Style
        {
            public const int ThemeTranslucentNoDisplay = 16973909;
        }
    }
}
