/*
 * Runs the login screen: it fills the view, checks FAQ availability, then branches on the
 * navigation parameters. Arriving after inactivity offers a biometric re-login. Arriving after the
 * session ended only checks for a store update. A plain load checks for an update and then tries a
 * biometric login with the saved user. LoginAsync loads the typed user's configuration, checks the
 * lockout, calls the login service and counts failed attempts per lowercase user in storage.
 * Success goes through InitializeApp, which starts the inactivity timer and sets the root to Home,
 * or to Splash when the stored maquila differs from the current one.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Response;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Only the key's presence in the navigation parameters is checked; its value is ignored.
        /// </summary>
        public static string INACTIVITY = "LOGOUT_BY_INACTIVITY";
        private readonly IBiometricsService biometricsService;
        private readonly ILoginService loginService;
        private readonly IVersionTrackingService versionService;

        /// <summary>
        /// After the third DENIED response the user counts as blocked until SessionLockTime minutes
        /// have passed since the last attempt.
        /// </summary>
        private const int MAX_ATTEMPTS = 3;
        private const string SUCCESS = "SUCCESS";
        private const string DENIED = "DENIED";

        public ILoginView View { get; set; }

        public System.Action OnContactButtonClicked { get; set; }
        /// <summary>
        /// Resolved from the service locator on each access rather than stored once.
        /// </summary>
        protected IOpenAppService OpenUriService => App.Instance.ServiceLocator.Get<IOpenAppService>();
        private IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();

        public System.Action OnFaqButtonClicked { get; set; }
        public System.Action OnLoginButtonClicked { get; set; }
        public System.Action OnUserOrEmailChanged { get; set; }
        private readonly System.Tuple<ushort, string> EVENT_GO_TO_CONTACT = new System.Tuple<ushort, string>(2, "GoToContact");
        private readonly System.Tuple<ushort, string> EVENT_GO_TO_FAQ = new System.Tuple<ushort, string>(3, "GoToFAQ");
        protected IStorageService storageService = App.Instance.ServiceLocator.Get<IStorageService>();
        protected IHudService hudService = App.Instance.ServiceLocator.Get<IHudService>();
        /// <summary>
        /// IsBlocked overwrites this from SessionLockTime. LoginAsync calls IsBlocked before
        /// ValidateResponseAsync, so the blocked message shows the configured minutes.
        /// </summary>
        private TimeSpan DefaultIntervalBlock = new TimeSpan(0, 15, 0);

        public LoginViewModel()
        {
            loginService = App.Instance.ServiceLocator.Get<ILoginService>();
            biometricsService = App.Instance.ServiceLocator.Get<IBiometricsService>();
            versionService = App.Instance.ServiceLocator.Get<IVersionTrackingService>();
            OnContactButtonClicked = async () => await GotoContact();
            OnFaqButtonClicked = async () => await GotoFAQ();
            OnLoginButtonClicked = async () => await LoginAsync();
            // The button is enabled only when both fields are non-empty. OnViewLoaded also calls
            // this after prefilling the last user with an empty password, which leaves it
            // disabled.
            OnUserOrEmailChanged = () => View.CanLogin = !string.IsNullOrEmpty(View.User) && !string.IsNullOrEmpty(View.Password);

        }

        private async Task GotoContact()
        {
            await App.Instance.NavigationService.PushAsync<ContactViewModel>();
            TrackEvent(EVENT_GO_TO_CONTACT);
        }

        private async Task GotoFAQ()
        {
            await App.Instance.NavigationService.PushAsync<FaqViewModel>();
            TrackEvent(EVENT_GO_TO_FAQ);
        }

        /// <summary>
        /// Attempt counts are stored under the lowercase user name, so "Ana" and "ana" share one
        /// counter.
        /// </summary>
        private void ClearAttempts()
        {
            View.AttemptsLeft = string.Empty;
            storageService.SetNumberLoginAttempt(View.User.ToLower(), 0);

        }
        /// <summary>
        /// Declared async void, so callers cannot await it; its steps still run in order after each
        /// await. The app timer is stopped here, and InitializeApp starts it again with the user's
        /// inactivity minutes.
        /// </summary>
        public override async void OnViewLoaded(System.Collections.Generic.Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            App.Instance.StopTimer();
            View.Title = AppResources.LoginTitle;
            View.User = storageService.LastUser;
            View.UserPlaceholder = AppResources.LoginUserPlaceholder;
            View.Password = string.Empty;
            View.PasswordPlaceholder = AppResources.LoginPasswordPlaceholder;
            View.Warning = ThemingHelper.GetText("LoginWarningMessage");
            View.Instructions = AppResources.LoginInstructionsMessage;
            View.ContactButtonText = AppResources.LoginContactButton;
            View.FaqButtonText = AppResources.LoginFaqButton;
            View.LoginButtonText = AppResources.LoginLoginButton;
            View.AttemptsLeft = string.Empty;
            // Both flags start off; OnUserOrEmailChanged and VerifyFAQ recompute them below.
            View.CanLogin = false;
            View.FAQIsAvailable = false;

            await VerifyFAQ();

            OnUserOrEmailChanged();

            // The inactivity branch skips the version check entirely.
            if (parameters != null && parameters.TryGetValue(INACTIVITY, out _))
            {
                await ByInactivity();
                return;
            }

            // After the session ends, only the update check runs, with no automatic biometric
            // login.
            if (parameters != null && parameters.TryGetValue(Constants.KEY_OUT_SESSION, out _))
            {
                await CheckVersionUpdate();
                return;
            }

            await CheckVersionUpdate();

            // Verifica si hay un usuario almacenado
            await TryLoginSavedUser();
        }

        /// <summary>
        /// With a saved user and biometrics, the user is asked and a yes leads to a biometric
        /// login. With a saved user but no biometrics, only an alert is shown. With no saved user,
        /// nothing happens.
        /// </summary>
        private async Task ByInactivity()
        {
            var needAsk = !string.IsNullOrEmpty(storageService.LastUser) && biometricsService.IsSupported;

            if (needAsk)
                needAsk = await hudService.ShowAskAsync(AppResources.LoginInactivityTitle, AppResources.LoginInactivityMessage);

            if (needAsk)
            {
                await TryLoginSavedUser();
            }
            else if (!string.IsNullOrEmpty(storageService.LastUser) && !biometricsService.IsSupported)//not support biometrics
            {
                await hudService.ShowAlertAsync(AppResources.LoginInactivityTitle, AppResources.LoginInactivityMessage);
            }

        }

        /// <summary>
        /// Acts only when the store returned a non-blank version with status Ok. A store version
        /// equal to the installed one while NeedUpdateApp is set clears that flag and the rate
        /// counter. An installed version that is the same or newer ends the check. Otherwise an
        /// update prompt appears.
        /// </summary>
        public async Task CheckVersionUpdate()
        {
            var result = await versionService.GetCurrentStoreVersion();
            var versionInstalled = App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion;

            //si fue actualizada la app y la tienda tiene la misma versión, cambiar variable a false y setear el número de accesos en 0
            if (!string.IsNullOrWhiteSpace(result?.Result) && result.Status == AttemptResult.Ok)
            {
                if (result.Result.Equals(versionInstalled) && storageService.NeedUpdateApp)
                {
                    storageService.NeedUpdateApp = false;
                    storageService.ActionNumberToRateApp = 0;
                    return;
                }

                if (IsStoreVersionOlder(versionInstalled, result.Result))
                    return;

                var dateSkip = storageService.GetDateTime(Constants.KEY_DATETIME_SKIP_UPDATE);
                // For example, with DaySkipUpdateValue 7: a skip stored 3 days ago still offers
                // the skip button, but after 8 days an empty string is passed and only the accept
                // choice is given.
                var needShowSkip = !dateSkip.HasValue || (DateTime.Now - dateSkip.Value).Days < ConfigurationService.DaySkipUpdateValue;

                var openMarket = await hudService.ShowAskAsync(AppResources.TitleVersionUpdate, AppResources.MessageVersionUpdate, AppResources.AcceptUpdate, needShowSkip ? AppResources.SkipUpdate : string.Empty);

                if (openMarket)
                    await OpenUriService.Launch(versionService.MarketURL);
                else
                    storageService.SetDateTime(!dateSkip.HasValue ? DateTime.Now : dateSkip.Value, Constants.KEY_DATETIME_SKIP_UPDATE);
            }
        }

        /// <summary>
        /// Returns true when the installed version is the same as or newer than the store's; for
        /// example, 1.10.0 against 1.9.3 is true, because Version compares each part as a number.
        /// </summary>
        private bool IsStoreVersionOlder(string versionInstalled, string versionStore)
        {
            if (Version.TryParse(versionInstalled, out var installed) && Version.TryParse(versionStore, out var store))
                return installed >= store;

            // This fallback runs when either string is not a valid Version, such as "21". It
            // compares the digits with dots removed, so "21" against "2.2" compares 21 with 22 and
            // gives false. Convert.ToInt32 throws FormatException if anything other than digits
            // remains.
            var versionUserInstalled = Convert.ToInt32(versionInstalled.Replace(".", ""));
            var versionStoreInt = Convert.ToInt32(versionStore.Replace(".", ""));

            return versionUserInstalled >= versionStoreInt;
        }

        private async Task VerifyFAQ()
        {
            // The && short-circuits, so the service is not asked when the theme hides the FAQs.
            View.FAQIsAvailable = !ThemingHelper.CurrentTheme.Settings.HideFAQs && (await loginService.IsFAQAvailable(App.Instance.Config.FaqUrl)).Result;
        }

        /// <summary>
        /// Does nothing when either field is empty. Credentials are encrypted with the configured
        /// IV before the request is built.
        /// </summary>
        public async Task LoginAsync()
        {
            if (!string.IsNullOrEmpty(View.User) && !string.IsNullOrEmpty(View.Password))
            {
                // Loads the typed user's configuration, keyed by lowercase name, before IsBlocked
                // reads SessionLockTime from it.
                storageService.SetUserConfiguration(storageService.GetUserConfiguration(View.User.ToLower()));
                var request = new LoginRequest
                {
                    User = App.Instance.Crypter.Encrypt(View.User, false),
                    Password = App.Instance.Crypter.Encrypt(View.Password, false),
                    Iv = App.Instance.Config.ServiceIV
                };

                if (IsBlocked())
                    return;

                var attemptObject = await loginService.Login(request).ConfigureAwait(true);
                // With no internet connection, the attempt counter is left untouched. Statuses
                // other than NoInternet and Ok fall through without any message.
                if (attemptObject.Status == AttemptResult.NoInternet)
                {
                    ShowNoInternetInfo();
                    return;
                }
                if (attemptObject.Status == AttemptResult.Ok && await ValidateResponseAsync(attemptObject))
                {
                    await InitializeApp();
                }
            }
        }

        /// <summary>
        /// Reloads the typed user's configuration and starts the timer with its inactivity minutes.
        /// fromBiometrics is true when TryLoginSavedUser has already authenticated the user
        /// biometrically. When the maquila changes, Refreshing is set and Splash becomes the root
        /// instead of Home.
        /// </summary>
        private async Task InitializeApp(bool fromBiometrics = false)
        {
            storageService.SetUserConfiguration(storageService.GetUserConfiguration(View.User.ToLower()));
            App.Instance.InitTimer(storageService.GetUserConfiguration().InactivityTimeInMinutes);
            //Si la maquila de la sesion anterior no es la misma que la maquila actual, cambiar theme y recargar app
            if (storageService.MaquilaIdentifier != ThemingHelper.CurrentMaquila)
            {
                ThemingHelper.GetMaquilaTheme(storageService.MaquilaIdentifier);
                if (!fromBiometrics)
                    await ValidateBiometrics();
                App.Instance.Session.Refreshing = true;
                await App.Instance.ServiceLocator.Get<IHudService>().ShowRefresh().ConfigureAwait(true);
                await App.Instance.NavigationService.SetRootAsync<SplashViewModel>();
            }
            else
            {
                if (!fromBiometrics)  // to prevent be called twice times
                    await ValidateBiometrics();
                await App.Instance.NavigationService.SetRootAsync<HomeViewModel>();
            }
        }

        /// <summary>
        /// Needs a prefilled user name and biometric support. After a successful biometric check it
        /// fetches permissions behind a progress indicator. Valid permissions continue into
        /// InitializeApp; otherwise an alert asks the user to type the password again.
        /// </summary>
        private async Task TryLoginSavedUser()
        {
            var authenticate = !string.IsNullOrEmpty(View.User) && biometricsService.IsSupported;

            if (authenticate)
                authenticate = await biometricsService.Authenticate(false);

            if (authenticate)
            {
                await hudService.ShowProgressAsync();
                var permissionList = await loginService.GetPermissions(CancellationTokenSource);
                await hudService.HideProgressAsync();
                if (permissionList.Result.IsValid)
                    await InitializeApp(true);
                else
                    await hudService.ShowAlertAsync("Confirmación de contraseña", $"Para mantener tu cuenta segura, por favor ingresa nuevamente la contraseña del usuario {View.User}");
            }
        }

        /// <summary>
        /// Decides whether View.User is kept as LastUser, either through a biometric check or
        /// through a yes/no dialog. A failed check or a refusal clears it, so the next load starts
        /// with an empty user and tries no automatic login.
        /// </summary>
        private async Task ValidateBiometrics()
        {
            if (biometricsService.IsSupported)
                storageService.LastUser = await biometricsService.Authenticate(true) ? View.User : string.Empty;
            else
                storageService.LastUser = await hudService.ShowAskAsync(AppResources.LoginSaveUserTitle, ThemingHelper.GetText("LoginSaveUserMessage"), AppResources.AlertAcceptDefaultButton, AppResources.LoginInactivityNoSave) ? View.User : string.Empty;
        }

        /// <summary>
        /// On DENIED the stored count goes up by one. For example, a stored 1 becomes 2, which is
        /// below 3, so LoginAttemptsLeft is formatted with 2. Reaching 3 shows the blocked alert
        /// instead. On SUCCESS the counter is cleared, and true is returned only when the
        /// permissions include Login. Any other status returns false without a message.
        /// </summary>
        private async Task<bool> ValidateResponseAsync(Attempt<LoginResponse> response)
        {
            if (response.Result.Status == DENIED)
            {
                var numberAttempts = storageService.GetLastLoginAttemptInfo(View.User.ToLower()).Item2;
                numberAttempts++;
                View.PasswordError = true;
                storageService.SetNumberLoginAttempt(View.User.ToLower(), numberAttempts);

                if (numberAttempts < MAX_ATTEMPTS)
                    View.AttemptsLeft = string.Format(AppResources.LoginAttemptsLeft, numberAttempts);
                else
                {
                    View.AttemptsLeft = AppResources.LoginAccountBloqued;
                    await hudService.ShowAlertAsync(AppResources.LoginBlockedTitle, string.Format(AppResources.LoginBlockedMessage, DefaultIntervalBlock.TotalMinutes));
                }

                return false;
            }
            if (response.Result.Status == SUCCESS)
            {
                ClearAttempts();

                if (response.Result.PermissionList.Contains(UserPermission.Login))
                {
                    App.Instance.Session.PermissionList = response.Result.PermissionList;
                    return true;
                }
                else
                    await hudService.ShowAlertAsync(AppResources.LoginAccessDeniedTitle, AppResources.LoginAccessDeniedMessage);
            }

            return false;
        }

        /// <summary>
        /// The lock length comes from the user's SessionLockTime. The user is blocked when the
        /// stored count is exactly MAX_ATTEMPTS and less than that time has passed since the last
        /// attempt. For example, with a 15-minute lock and a last failure 12m30s ago, 2m30s remains
        /// and the minutes-and-seconds message is used. With only 40s left, Minutes is 0 and the
        /// seconds message is used.
        /// </summary>
        private bool IsBlocked()
        {
            var lastLoginAttempt = storageService.GetLastLoginAttemptInfo(View.User.ToLower());
            var intervalBlocked = DateTime.Now - lastLoginAttempt.Item1;
            DefaultIntervalBlock = new TimeSpan(0, storageService.GetUserConfiguration().SessionLockTime, 0);
            TimeSpan remainingTime = DefaultIntervalBlock - intervalBlocked;
            if (lastLoginAttempt.Item2 == MAX_ATTEMPTS && intervalBlocked < DefaultIntervalBlock)
            {
                View.AttemptsLeft = AppResources.LoginAccountBloqued;
                string message = remainingTime.Minutes > 0 ? string.Format(AppResources.LoginBlockedMessageMinSec, remainingTime.Minutes, remainingTime.Seconds) : string.Format(AppResources.LoginBlockedMessageSec, remainingTime.Seconds);
                // The alert is not awaited, so true is returned while it is still showing.
                hudService.ShowAlertAsync(AppResources.LoginBlockedTitle, message);

                return true;
            }

            // Once more than the lock length has passed since the last attempt, the counter is
            // reset whatever its value.
            if (intervalBlocked > DefaultIntervalBlock)
                ClearAttempts();

            return false;
        }
    }
}
