/*
 * Holds the app-wide singleton that wires up services and runs an inactivity timeout. Init builds
 * the service locator, registers the built-in services and then the caller's own, and resolves
 * navigation, encryption and configuration before starting analytics. InitTimer starts a one-shot
 * countdown, and ResetTimer pushes it back. When the countdown ends, the app returns to the login
 * screen.
 */
using System;
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Shared
{
    public sealed class App: IDisposable
    {
        /// <summary>
        /// Lazy creates the single instance on first access to Instance, and the private
        /// constructor prevents any other instance from being made.
        /// </summary>
        private static readonly Lazy<App> lazy = new Lazy<App>(() => new App());
        private System.Threading.Timer timer;
        public static App Instance { get { return lazy.Value; } }
        public IServiceLocator ServiceLocator { get; set; }
        public INavigationService NavigationService { get; set; }
        public IConfigurationService Config { get; private set; }
        public ICrypter Crypter { get; private set; }
        public Session Session { get; private set; }
        public IList<UserEntityWemDTO> UserEntityList { get; set; }
        public bool NeedShowRateModal { get; set; }
        public bool IsRateOmitted { get; set; }
        const int MILLISECONDS_IN_MINUTE = 60000;
        private App()
        {

        }
        
        /// <summary>
        /// Order matters here: registerServices runs after the built-in registrations,
        /// NavigationService is resolved before registerViews receives it, and analytics is
        /// initialized only after Config is switched to Prod.
        /// </summary>
        public void Init(Action<IServiceLocator> registerServices, Action<INavigationService> registerViews)
        {
            ServiceLocator = new ServiceLocator();
            RegisterServices();
            registerServices?.Invoke(ServiceLocator);
            NavigationService = ServiceLocator.Get<INavigationService>();
            Crypter = ServiceLocator.Get<ICrypter>();
            Session = new Session();
            registerViews?.Invoke(NavigationService);
            Config = ServiceLocator.Get<IConfigurationService>();
            Config.SetEnvironment(Models.Enums.Environment.Prod);
            ServiceLocator.Get<IAnalyticsService>().Init(Config.AppCenterKeyAndroid, Config.AppCenterKeyiOS);
        }

        /// <summary>
        /// The time argument is in minutes, so 5 becomes 300000 ms, and a period of 0 stops the
        /// timer from repeating.
        /// </summary>
        public void InitTimer(int time)
        {
            timer = new System.Threading.Timer(TimerElapsed, null, time * MILLISECONDS_IN_MINUTE, 0);
        }

        /// <summary>
        /// Stopping first nulls the timer, so ResetTimer calls do nothing from then on; the login
        /// screen then becomes root with INACTIVITY set to true.
        /// </summary>
        void TimerElapsed(object state)
        {
            StopTimer();
            NavigationService.SetRootAsync<LoginViewModel>(new Dictionary<string, object>{ { LoginViewModel.INACTIVITY,true} });
        }

        /// <summary>
        /// Restarts the countdown from the stored InactivityTime rather than from the value given
        /// to InitTimer.
        /// </summary>
        public void ResetTimer()
        {
            if (timer == null)
            {
                return;
            }
            int minutes = ServiceLocator.Get<IStorageService>().InactivityTime;  
            timer?.Change(minutes * MILLISECONDS_IN_MINUTE, 0);
        }

        /// <summary>
        /// Nulling the field keeps ResetTimer a no-op until InitTimer is called again.
        /// </summary>
        public void StopTimer()
        {
            timer?.Dispose();
            timer = null;
        }

        private void RegisterServices()
        {
            ServiceLocator.Register<ICrypter, Crypter>();
            ServiceLocator.Register<IConfigurationService, ConfigurationService>();
            ServiceLocator.Register<ILoginService, LoginService>();
            ServiceLocator.Register<IAccountApiService, AccountApiService>();
            ServiceLocator.Register<ICardApiService, CardApiService>();
            ServiceLocator.Register<IRateAppService, RateAppService>();
            ServiceLocator.Register<Services.GeolocationApi.IGeoLocationApiService, Services.GeolocationApi.GeoLocationApiService>();    
        }

        public void Dispose()
        {
            timer?.Dispose();
        }
    }
}
