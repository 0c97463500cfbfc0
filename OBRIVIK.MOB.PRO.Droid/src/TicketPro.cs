using System;
using System.Threading.Tasks;

using Android.App;
using Android.Runtime;
using Android.Support.V7.App;

using OBRIVIK.MOB.PRO.Droid.Activities;
using OBRIVIK.MOB.PRO.Droid.Services;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Droid
{
    /// <summary>
    /// Starts the shared App with the platform services and screens, and keeps the foreground
    /// activity that the services work on.
    /// </summary>
    [Application]
    public class TicketPro : Application
    {
        #region Properties

        /// <summary>
        /// The activity last created or resumed; null before the first one.
        /// </summary>
        public static AppCompatActivity CurrentActivity { get; set; }

        /// <summary>
        /// Pending while the foreground activity is paused, completed when an activity resumes.
        /// </summary>
        public static TaskCompletionSource<bool> OnResume { get; set; }

        /// <summary>
        /// Runs once when the next finishing activity stops, then is cleared.
        /// </summary>
        public static Action OnStopAction { get; set; }

        #endregion

        public TicketPro(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            App.Instance.Init(RegisterServices, RegisterViews);
        }

        #region Registration

        private static void RegisterServices(IServiceLocator locator)
        {
            locator.Register<INavigationService, NavigationService>();
            locator.Register<IHudService, HudService>();
            locator.Register<IStorageService, StorageService>();
            locator.Register<IGeneralService, GeneralService>();
            locator.Register<IOpenAppService, OpenAppService>();
            locator.Register<IVersionTrackingService, VersionTrackingService>();
            locator.Register<IConnectivityService, ConnectivityService>();
            locator.Register<IBiometricsService, BiometricsService>();
            locator.Register<IAnalyticsService, AnalyticsService>();
        }

        private static void RegisterViews(INavigationService navigation)
        {
            navigation.Register<SplashActivity, SplashViewModel>();
            navigation.Register<LoginActivity, LoginViewModel>();
            navigation.Register<HomeActivity, HomeViewModel>();
            navigation.Register<FaqActivity, FaqViewModel>();
            navigation.Register<ConfigurationActivity, ConfigurationViewModel>();
            navigation.Register<CardListActivity, CardListViewModel>();
            navigation.Register<CardDetailActivity, CardDetailViewModel>();
            navigation.Register<TransactionListActivity, TransactionListViewModel>();
            navigation.Register<SpinnerActivity, SpinnerViewModel>();
            navigation.Register<ContactActivity, ContactViewModel>();
            navigation.Register<PreCardFilterActivity, PreCardFilterViewModel>();
            navigation.Register<CardFilterActivity, CardFilterViewModel>();
            navigation.Register<RateAppActivity, RateAppViewModel>();
        }

        #endregion

        #region Activity lifecycle

        internal static void ActivityCreated(AppCompatActivity activity)
        {
            CurrentActivity = activity;
        }

        /// <summary>
        /// Only the foreground activity's pause makes a resume pending; one paused after another
        /// already came to the front changes nothing.
        /// </summary>
        internal static void ActivityPaused(AppCompatActivity activity)
        {
            if (activity == CurrentActivity)
            {
                OnResume = new TaskCompletionSource<bool>();
            }
        }

        internal static void ActivityResumed(AppCompatActivity activity)
        {
            CurrentActivity = activity;
            var onResume = OnResume;
            OnResume = null;
            onResume?.TrySetResult(true);
        }

        /// <summary>
        /// The stop action is taken before it runs, since a second run would complete its task
        /// twice.
        /// </summary>
        internal static void ActivityStopped(AppCompatActivity activity)
        {
            if (activity.IsFinishing)
            {
                var onStopAction = OnStopAction;
                OnStopAction = null;
                onStopAction?.Invoke();
            }
        }

        #endregion
    }
}
