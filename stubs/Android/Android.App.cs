// Stand-in for Android.App of the Android host (Mono.Android): only the members the app calls, with the activity stack, dialogs and the public Host entry the device program and tests use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The host's side, for the device program and tests: start the app, act on the UI thread,
    /// wait for it to settle, and read the activity stack, open dialogs and intents sent out.
    /// </summary>
    public static class Host
    {
        private static readonly List<Activity> activities = new List<Activity>();
        private static readonly List<Dialog> dialogs = new List<Dialog>();
        private static readonly List<Intent> startedIntents = new List<Intent>();

        /// <summary>Where the app's files live (preferences); OBRIVIK_DATA, or a folder under the temp folder.</summary>
        public static string DataFolder { get; set; } = Environment.GetEnvironmentVariable("OBRIVIK_DATA") ?? Path.Combine(Path.GetTempPath(), "obrivik-data");

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => Locked(activities);

        /// <summary>The activity on top (the one shown), or null.</summary>
        public static Activity CurrentActivity => Activities.LastOrDefault();

        /// <summary>The dialogs showing, oldest first.</summary>
        public static IReadOnlyList<Dialog> Dialogs => Locked(dialogs);

        /// <summary>Intents the app sent to other apps (call, mail, browser, store, maps, share).</summary>
        public static IReadOnlyList<Intent> StartedIntents => Locked(startedIntents);

        /// <summary>Exceptions nobody caught on the UI thread.</summary>
        public static IReadOnlyList<Exception> Errors => Locked(Looper.MainLooper.Errors);

        private static IReadOnlyList<T> Locked<T>(List<T> list)
        {
            lock (list)
            {
                return list.ToArray();
            }
        }

        /// <summary>
        /// Creates the application class, runs its OnCreate, starts the activity marked
        /// MainLauncher in its assembly (in place of any activities left) and waits until the UI
        /// thread is idle.
        /// </summary>
        public static void Launch(Type applicationType, int timeoutMillis = 10000)
        {
            ResourceTable.AppAssembly = applicationType.Assembly;
            var launcher = applicationType.Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No activity has MainLauncher = true");
            Run(() =>
            {
                var withHandle = applicationType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
                var application = (Application)(withHandle != null ? withHandle.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance(applicationType));
                application.OnCreate();
                application.StartActivity(new Intent(application, launcher).AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask));
            }, timeoutMillis);
        }

        /// <summary>
        /// Runs the action on the UI thread (exceptions come back to the caller), then waits
        /// until the UI thread is idle; false if it is still busy after the timeout.
        /// </summary>
        public static bool Run(Action action, int timeoutMillis = 10000)
        {
            Looper.MainLooper.Run(action);
            return WaitIdle(timeoutMillis);
        }

        /// <summary>
        /// A user's action (tap, typing, keys): runs it on the UI thread after telling the current
        /// activity (OnUserInteraction), then waits until the UI thread is idle.
        /// </summary>
        public static bool Act(Action action, int timeoutMillis = 10000) => Run(() =>
        {
            CurrentActivity?.OnUserInteraction();
            action();
        }, timeoutMillis);

        /// <summary>
        /// Waits until no message is running or due within the timeout and no background work
        /// (AsyncTask, page load) is out, for 50 ms in a row; false on timeout.
        /// </summary>
        public static bool WaitIdle(int timeoutMillis = 10000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            var quiet = 0;
            while (DateTime.UtcNow < deadline)
            {
                quiet = Looper.MainLooper.IsIdle(deadline) ? quiet + 1 : 0;
                if (quiet >= 5)
                {
                    return true;
                }

                Thread.Sleep(10);
            }

            return false;
        }

        /// <summary>A touch on the fingerprint sensor: a known finger (ok) or not.</summary>
        public static bool Finger(bool ok, int timeoutMillis = 10000) => Run(() => Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat.Touch(ok), timeoutMillis);

        internal static void ShowDialog(Dialog dialog, bool showing)
        {
            lock (dialogs)
            {
                dialogs.Remove(dialog);
                if (showing)
                {
                    dialogs.Add(dialog);
                }
            }
        }

        /// <summary>
        /// Intents naming an activity class start it on the UI thread's next turn; the others are
        /// recorded. There is no store app here, so a market: link is not found.
        /// </summary>
        internal static void StartActivity(Intent intent)
        {
            if (intent.ComponentType == null)
            {
                if (intent.Data?.Scheme == "market")
                {
                    throw new ActivityNotFoundException("No Activity found to handle " + intent);
                }

                lock (startedIntents)
                {
                    startedIntents.Add(intent);
                }

                return;
            }

            new Handler().Post(() =>
            {
                var top = CurrentActivity;
                var cleared = intent.Flags.HasFlag(ActivityFlags.ClearTask) ? Activities.ToList() : new List<Activity>();
                top?.PerformPause();
                var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
                lock (activities)
                {
                    activities.Add(activity);
                }

                activity.PerformCreate();
                if (!activity.IsFinishing)
                {
                    activity.PerformResume();
                }

                foreach (var old in cleared.AsEnumerable().Reverse())
                {
                    old.IsFinishing = true;
                    Destroy(old);
                }

                if (top != null && !cleared.Contains(top))
                {
                    top.PerformStop();
                }
            });
        }

        /// <summary>Ends the activity on the UI thread's next turn and resumes the one below.</summary>
        internal static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            new Handler().Post(() =>
            {
                if (!Activities.Contains(activity))
                {
                    return;
                }

                var wasTop = activity == CurrentActivity;
                activity.PerformPause();
                lock (activities)
                {
                    activities.Remove(activity);
                }

                var below = CurrentActivity;
                if (wasTop)
                {
                    below?.PerformResume();
                }

                Destroy(activity);
            });
        }

        private static void Destroy(Activity activity)
        {
            lock (activities)
            {
                activities.Remove(activity);
            }

            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            foreach (var dialog in Dialogs.Where(d => d.Context == activity))
            {
                ShowDialog(dialog, false);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : ContextWrapper
    {
        private static Application current;

        public Application()
        {
            current = this;
            if (GetType() != typeof(Application))
            {
                ResourceTable.AppAssembly = GetType().Assembly;
            }
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : this()
        {
        }

        public static Context Context => current ?? new Application();

        public virtual void OnCreate()
        {
        }

    }

    /// <summary>
    /// An activity; Host starts and ends it and runs its lifecycle (OnCreate, OnStart, OnResume;
    /// OnPause, OnStop, OnDestroy). Its options menu is made after the first resume.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        private enum State
        {
            Initial,
            Created,
            Started,
            Resumed,
            Paused,
            Stopped,
            Destroyed
        }

        private State state;
        private bool menuPending;

        public Activity()
        {
            if (GetType().Assembly != typeof(Activity).Assembly)
            {
                ResourceTable.AppAssembly = GetType().Assembly;
            }

            Window = new Window(this);
            Title = ResourceTable.Text(GetType().GetCustomAttribute<ActivityAttribute>()?.Label) ?? string.Empty;
        }

        public Window Window { get; }

        public string Title { get; set; }

        public bool IsFinishing { get; internal set; }

        public View CurrentFocus => View.Focused != null && ((ViewGroup)Window.DecorView).HasFocus ? View.Focused : null;

        public MenuInflater MenuInflater { get; } = new MenuInflater();

        /// <summary>The options menu made by OnCreateOptionsMenu (stand-in only).</summary>
        public IMenu OptionsMenu { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        internal bool IsResumed => state == State.Resumed;

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        /// <summary>Called before each user action reaches the activity (see Host.Act).</summary>
        public virtual void OnUserInteraction()
        {
        }

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public void SetContentView(View view) => Window.SetContentView(view);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void Finish() => Host.Finish(this);

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler().Post(action);
            }
        }


        /// <summary>Makes the options menu again on the UI thread's next turn.</summary>
        public void InvalidateOptionsMenu()
        {
            if (OptionsMenu != null && !menuPending)
            {
                menuPending = true;
                new Handler().Post(MakeMenu);
            }
        }

        private void MakeMenu()
        {
            menuPending = false;
            var menu = new Menu(OnOptionsItemSelected);
            OptionsMenu = OnCreateOptionsMenu(menu) ? menu : new Menu(OnOptionsItemSelected);
        }

        /// <summary>Fragments follow their activity (FragmentActivity).</summary>
        internal virtual void OnStateChanged(bool resumed)
        {
        }

        internal void PerformCreate()
        {
            state = State.Created;
            OnCreate(null);
        }

        internal void PerformResume()
        {
            if (state == State.Created || state == State.Stopped)
            {
                state = State.Started;
                OnStart();
            }

            if (state == State.Started || state == State.Paused)
            {
                state = State.Resumed;
                OnResume();
                OnStateChanged(true);
                if (OptionsMenu == null)
                {
                    MakeMenu();
                }
            }
        }

        internal void PerformPause()
        {
            if (state == State.Resumed)
            {
                state = State.Paused;
                OnStateChanged(false);
                OnPause();
            }
        }

        internal void PerformStop()
        {
            if (state == State.Paused || state == State.Started)
            {
                state = State.Stopped;
                OnStop();
            }
        }

        internal void PerformDestroy()
        {
            if (state != State.Destroyed)
            {
                state = State.Destroyed;
                OnDestroy();
            }
        }
    }

    /// <summary>
    /// A dialog; ShowEvent and DismissEvent come on the UI thread's next turn after Show and
    /// Dismiss. Showing dialogs are listed in Host.Dialogs.
    /// </summary>
    public class Dialog : Java.Lang.Object
    {
        private bool cancelable = true;

        public Dialog(Context context) : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            Window = new Window(context);
        }

        public Context Context { get; }

        public Window Window { get; }

        public bool IsShowing { get; private set; }

        public event EventHandler ShowEvent;

        public event EventHandler DismissEvent;

        public bool RequestWindowFeature(int featureId) => true;

        public void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public void SetCancelable(bool flag) => cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                Host.ShowDialog(this, true);
                new Handler().Post(() => ShowEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        public void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                Host.ShowDialog(this, false);
                new Handler().Post(() => DismissEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        public void Cancel()
        {
            if (IsShowing)
            {
                Dismiss();
            }
        }

        /// <summary>The back key: cancels the dialog when it is cancelable.</summary>
        public virtual void OnBackPressed()
        {
            if (cancelable)
            {
                Cancel();
            }
        }
    }
}
