/*
 * Backs the More tab: it labels the settings, rate-app and logout entries. When the view invokes
 * one of the three actions, it logs the matching analytics event and then navigates.
 */
using System;
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class MoreViewModel : BaseViewModel
    {
        #region Properties

        public IMoreView View { get; set; }
        public Action OnLogoutButtonClicked { get; set; }
        public Action OnConfigurationButtonClicked { get; set; }
        public Action OnRateAppButtonClicked { get; set; }

        #endregion

        #region Attributes

        private readonly Tuple<ushort, string> EVENT_GO_TO_SETTINGS = new Tuple<ushort, string>(1, "GoToSettings");
        private readonly Tuple<ushort, string> EVENT_GO_TO_RATE_APP = new Tuple<ushort, string>(2, "GoToRateApp");
        private readonly Tuple<ushort, string> EVENT_LOGOUT = new Tuple<ushort, string>(3, "Logout");

        #endregion

        #region Methods

        public MoreViewModel()
        {
            // Logout replaces the whole navigation stack with the login screen instead of pushing
            // onto it. It passes KEY_OUT_SESSION as both the key and the value of its single
            // parameter.
            OnLogoutButtonClicked = async () =>
            {
                TrackEvent(EVENT_LOGOUT);
                await App.Instance.NavigationService.SetRootAsync<LoginViewModel>(new Dictionary<string, object> { { Constants.KEY_OUT_SESSION, Constants.KEY_OUT_SESSION } });
            };

            // Settings and rating are pushed on top of this screen, so going back returns here.
            OnConfigurationButtonClicked = async () =>
            {
                TrackEvent(EVENT_GO_TO_SETTINGS);
                await App.Instance.NavigationService.PushAsync<ConfigurationViewModel>();
            };

            OnRateAppButtonClicked = async () =>
            {
                TrackEvent(EVENT_GO_TO_RATE_APP);
                await App.Instance.NavigationService.PushAsync<RateAppViewModel>();
            };
        }
        #endregion

        /// <summary>
        /// The localized texts are reassigned on every load.
        /// </summary>
        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            View.Title = AppResources.MoreTitle;
            View.ConfigurationText = AppResources.ConfigurationTitle;
            View.RateAppText = AppResources.RateAppTitle;
            View.LogoutButtonText = AppResources.MoreLogout;
        }
    }
}
