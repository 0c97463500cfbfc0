// Stand-in for the Android support libraries (Android.Support.V4, V7 and Design) of the Android host: only the members the app calls; fragments in a pager follow their activity's lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>
    /// A fragment: OnCreateView when its pager shows it, then OnResume and
    /// OnPause with its activity.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        private bool resumed;

        public FragmentActivity Activity { get; private set; }

        public View View { get; private set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        internal void Attach(FragmentActivity activity, ViewGroup container)
        {
            Activity = activity;
            View = OnCreateView(LayoutInflater.From(activity), container, null);
            SetResumed(activity.IsResumed);
        }

        internal void SetResumed(bool value)
        {
            if (value != resumed)
            {
                resumed = value;
                if (value)
                {
                    OnResume();
                }
                else
                {
                    OnPause();
                }
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        internal IList<Fragment> Fragments => fragments.ToArray();

        internal View Show(Fragment fragment, ViewGroup container)
        {
            if (!fragments.Contains(fragment))
            {
                fragments.Add(fragment);
                fragment.Attach(Activity, container);
            }

            return fragment.View;
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity()
        {
            SupportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager { get; }

        internal override void OnStateChanged(bool resumed)
        {
            foreach (var fragment in SupportFragmentManager.Fragments)
            {
                fragment.SetResumed(resumed);
            }
        }
    }

    /// <summary>
    /// Unlike the support library, which destroys fragments that leave the offscreen range, this
    /// stub shows each fragment once and keeps it, so its OnCreateView never runs again.
    /// </summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager fm;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            this.fm = fm;
        }

        public abstract Fragment GetItem(int position);

        internal override View InstantiatePage(ViewGroup container, int position) => fm.Show(GetItem(position), container);
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        internal abstract Android.Views.View InstantiatePage(ViewGroup container, int position);
    }

    /// <summary>
    /// Shows page CurrentItem and keeps OffscreenPageLimit pages made on each side (they are made
    /// on the UI thread's next pass, and never dropped). Setting CurrentItem is a swipe.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private readonly Dictionary<int, Android.Views.View> pages = new Dictionary<int, Android.Views.View>();
        private PagerAdapter adapter;
        private int currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        /// <summary>
        /// Any value is kept, where the support library raises values below 1 to 1; a negative
        /// limit builds no page.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                pages.Clear();
                RemoveAllViews();
                currentItem = 0;
                if (adapter != null)
                {
                    new Handler().Post(Populate);
                }
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set => SetCurrentItem(value, true);
        }

        /// <summary>The view of the page shown (stand-in only).</summary>
        public Android.Views.View CurrentPage => pages.TryGetValue(currentItem, out var page) ? page : null;

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Math.Max(0, Math.Min(item, (adapter?.Count ?? 1) - 1));
            // smoothScroll is ignored: the page switches at once and listeners get only
            // OnPageSelected, never the OnPageScrolled and OnPageScrollStateChanged calls the
            // support library sends during a scroll.
            if (item != currentItem)
            {
                currentItem = item;
                Populate();
                foreach (var listener in listeners.ToArray())
                {
                    listener.OnPageSelected(item);
                }
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => listeners.Add(listener);

        private void Populate()
        {
            for (var position = Math.Max(0, currentItem - OffscreenPageLimit); adapter != null && position <= Math.Min(adapter.Count - 1, currentItem + OffscreenPageLimit); position++)
            {
                if (!pages.ContainsKey(position))
                {
                    var page = pages[position] = adapter.InstantiatePage(this, position);
                    if (page != null)
                    {
                        (page.Parent as ViewGroup)?.RemoveView(page);
                        AddView(page);
                    }
                }
            }
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.Content
{
    /// <summary>
    /// GetDrawable never looks the id up, where the support library throws
    /// Resources.NotFoundException for an unknown one.
    /// </summary>
    public static class ContextCompat
    {
        /// <summary>A blank drawable for the resource (also for unknown ids).</summary>
        public static Drawable GetDrawable(Context context, int id) => new BitmapDrawable(id);

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        /// <summary>A new typeface for a font resource (the default one for unknown ids).</summary>
        public static Typeface GetFont(Context context, int id)
        {
            // An unknown id gives Typeface.Default here, where the support library throws
            // Resources.NotFoundException, and a known one gives a typeface not loaded from any
            // font file.
            var name = ResourceTable.GetName("Font", id);
            return name == null ? Typeface.Default : new Typeface();
        }
    }
}

namespace Android.Support.V4.OS
{
    public class CancellationSignal : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Hardware.Fingerprint
{
    /// <summary>
    /// Reports a sensor with one enrolled finger. Authenticate waits for Host.Finger: a known
    /// finger succeeds; an unknown one fails, and the fifth failure in a row locks out (error 7).
    /// </summary>
    public class FingerprintManagerCompat : Java.Lang.Object
    {
        private const int ErrorLockout = 7;
        private static AuthenticationCallback pending;
        private static int failures;

        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();

        /// <summary>An Authenticate waits for a touch (stand-in only).</summary>
        public static bool IsWaiting => pending != null;

        /// <summary>
        /// Fixed to true, as is HasEnrolledFingerprints, where the support library asks the device.
        /// </summary>
        public bool IsHardwareDetected => true;

        public bool HasEnrolledFingerprints => true;

        public void Authenticate(CryptoObject crypto, int flags, Android.Support.V4.OS.CancellationSignal cancel, AuthenticationCallback callback, Handler handler)
        {
            // The crypto object, flags, cancellation signal and handler are ignored, so cancelling
            // never ends the wait. Resetting the count lets a call right after a lockout wait
            // again, where the platform keeps the sensor locked for a while.
            pending = callback;
            failures = 0;
        }

        internal static void Touch(bool ok)
        {
            var callback = pending;
            if (callback == null)
            {
                return;
            }

            if (ok)
            {
                pending = null;
                callback.OnAuthenticationSucceeded(new AuthenticationResult());
                return;
            }

            callback.OnAuthenticationFailed();
            if (++failures >= 5 && pending == callback)
            {
                pending = null;
                callback.OnAuthenticationError(ErrorLockout, new SpannableString("Too many attempts. Try again later."));
            }
        }

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
            {
            }

            public virtual void OnAuthenticationFailed()
            {
            }

            public virtual void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
            {
            }

            public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
            {
            }
        }

        public sealed class AuthenticationResult : Java.Lang.Object
        {
        }

        public sealed class CryptoObject : Java.Lang.Object
        {
        }
    }
}

namespace Android.Support.V4.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        private IOnRefreshListener listener;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public bool Refreshing { get; set; }

        public void SetOnRefreshListener(IOnRefreshListener listener) => this.listener = listener;

        /// <summary>The pull-down gesture (when enabled): shows the spinner and asks for a refresh.</summary>
        public bool PerformRefresh()
        {
            if (!Enabled)
            {
                return false;
            }

            Refreshing = true;
            listener?.OnRefresh();
            return true;
        }

        public interface IOnRefreshListener
        {
            void OnRefresh();
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public AppCompatActivity()
        {
            SupportActionBar = new ActionBar(this);
        }

        public ActionBar SupportActionBar { get; }

    }

    /// <summary>The top bar.</summary>
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(Android.App.Activity activity)
        {
        }

        public string Subtitle { get; set; }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public void SetHomeAsUpIndicator(Drawable indicator)
        {
        }

        public void SetBackgroundDrawable(Drawable d)
        {
        }

        public void Hide()
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }

        public float Radius { get; set; }

        public float CardElevation { get; set; }

        public void SetCardBackgroundColor(int color)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>Tabs; Tab.Select() is a tap on a tab and tells the listeners.</summary>
    public class TabLayout : FrameLayout
    {
        private readonly List<Tab> tabs = new List<Tab>();
        private readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        private Tab selected;

        public TabLayout(Context context) : base(context)
        {
        }

        public int TabCount => tabs.Count;

        public int SelectedTabPosition => selected?.Position ?? -1;

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public Tab NewTab() => new Tab(this);

        public void AddTab(Tab tab)
        {
            // The tab is not checked to come from this layout's NewTab, where the design library
            // throws for a tab of another TabLayout.
            tab.Position = tabs.Count;
            tabs.Add(tab);
            if (tabs.Count == 1)
            {
                SelectTab(tab);
            }
        }

        public void SetTabTextColors(int normalColor, int selectedColor)
        {
        }

        public void SetSelectedTabIndicatorColor(int color)
        {
        }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Add(listener);

        internal void SelectTab(Tab tab)
        {
            var old = selected;
            selected = tab;
            // Each listener hears OnTabUnselected and then OnTabSelected before the next one is
            // told, where the design library tells every listener of the old tab first.
            foreach (var listener in listeners.ToArray())
            {
                if (old == tab)
                {
                    listener.OnTabReselected(tab);
                    continue;
                }

                if (old != null)
                {
                    listener.OnTabUnselected(old);
                }

                listener.OnTabSelected(tab);
            }
        }

        public sealed class Tab : Java.Lang.Object
        {
            private readonly TabLayout parent;

            internal Tab(TabLayout parent)
            {
                this.parent = parent;
            }

            public string Text { get; private set; }

            public Drawable Icon { get; private set; }

            public int Position { get; internal set; } = -1;

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public Tab SetIcon(Drawable icon)
            {
                Icon = icon;
                return this;
            }

            public void Select() => parent.SelectTab(this);
        }

        public interface IOnTabSelectedListener
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

    }
}
