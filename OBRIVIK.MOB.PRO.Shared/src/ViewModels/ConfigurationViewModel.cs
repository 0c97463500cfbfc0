/*
 * Backs the settings screen where the user picks an inactivity time and a session lock time from
 * fixed lists of minute labels. The constructor builds both lists and sets up the selection
 * callbacks. Each callback records an analytics event, parses the minutes back out of the chosen
 * label, and writes only that field into the stored user configuration. OnViewLoaded fills the
 * view texts and preselects the rows whose labels match the minutes the storage service currently
 * holds.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class ConfigurationViewModel : BaseViewModel
    {
        public IConfigurationView View { get; set; }
        private IList<string> InactivityTimeList;
        private IList<string> SessionLockTimeList;
        public System.Action<string> OnInactivityTimeSelected { get; set; }
        public System.Action<string> OnSessionLockTimeSelected { get; set; }

        /// <summary>
        /// Each event pairs a numeric id with a name and is passed to TrackEvent when its list
        /// selection fires.
        /// </summary>
        private readonly System.Tuple<ushort, string> EVENT_AUTOMATIC_LOGOUT = new System.Tuple<ushort, string>(1, "AutomaticLogoutChanged");
        private readonly System.Tuple<ushort, string> EVENT_LOCK_LOGIN = new System.Tuple<ushort, string>(2, "LockLoginChanged");
        protected IStorageService storageService = App.Instance.ServiceLocator.Get<IStorageService>();

        public ConfigurationViewModel()
        {
            _ = storageService.GetUserConfiguration();
            OnInactivityTimeSelected = item =>
            {
                TrackEvent(EVENT_AUTOMATIC_LOGOUT);
                // Removing the localized minutes suffix leaves text such as "5 ", which int.Parse
                // accepts because trailing whitespace is allowed. Any other leftover text makes it
                // throw FormatException.
                UpdateUserConfiguration(inactivityTime: int.Parse(item.Replace(AppResources.ConfigurationMinutes, string.Empty)));
            };
            OnSessionLockTimeSelected = item =>
            {
                TrackEvent(EVENT_LOCK_LOGIN);
                UpdateUserConfiguration(sessionLockTime: int.Parse(item.Replace(AppResources.ConfigurationMinutes, string.Empty)));
            };

            // Labels take the form number, space, suffix. The callbacks strip the suffix to
            // recover the number, and OnViewLoaded rebuilds the same form to find the selected
            // row, so all three must agree.
            InactivityTimeList = new List<string> { "3 " + AppResources.ConfigurationMinutes, "5 " + AppResources.ConfigurationMinutes, "10 " + AppResources.ConfigurationMinutes };
            SessionLockTimeList = new List<string> { "15 " + AppResources.ConfigurationMinutes, "30 " + AppResources.ConfigurationMinutes, "60 " + AppResources.ConfigurationMinutes };
        }

        /// <summary>
        /// Zero means leave unchanged: only non-zero arguments overwrite a field. The whole
        /// configuration is read, patched and written back, so the setting not passed keeps its
        /// stored value.
        /// </summary>
        private void UpdateUserConfiguration(int inactivityTime = 0, int sessionLockTime = 0)
        {
            var userConfiguration = storageService.GetUserConfiguration();
            if (inactivityTime != 0)
                userConfiguration.InactivityTimeInMinutes = inactivityTime;
            if (sessionLockTime != 0)
                userConfiguration.SessionLockTime = sessionLockTime;

            storageService.SetUserConfiguration(userConfiguration);
        }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            View.Title = AppResources.ConfigurationTitle;
            View.AutomaticShutdownInactivityTitleText = AppResources.ConfigurationInactivityTitleText;
            View.AutomaticShutdownDescriptionText = AppResources.ConfigurationInactivityDescriptionText;

            View.SessionLockTitleText = AppResources.ConfigurationSessionLockTitleText;
            View.SessionLockDescriptionText = AppResources.ConfigurationSessionLockDescriptionText;
            View.InactivityTimeList = InactivityTimeList;
            View.SessionTimeLockList = SessionLockTimeList;

            // IndexOf returns -1 when the stored minutes match no listed label; for example, a
            // stored 7 finds no row.
            View.InactivityRowSelected = InactivityTimeList.IndexOf($"{storageService.InactivityTime} {AppResources.ConfigurationMinutes}");
            View.SessionLockRowSelected = SessionLockTimeList.IndexOf($"{storageService.SessionLockTime} {AppResources.ConfigurationMinutes}");

        }

    }
}
