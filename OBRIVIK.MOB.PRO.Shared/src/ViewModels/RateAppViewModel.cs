/*
 * Runs the rate-the-app screen: the user picks stars, writes a comment and sends both through
 * IRateAppService. After a successful send the rating is stored locally and shown as a rated
 * summary. Ratings above three lead to an offer to open the store listing. Sent from a modal, the
 * offer is a dialog; otherwise it is an in-screen section whose buttons call ShowAppInStoreAction
 * and SkipStoreAction. A stored rating above zero makes the screen open directly on the summary.
 */
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;
using System;
using System.Collections.Generic;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class RateAppViewModel : BaseViewModel
    {
        private IStorageService StorageService => App.Instance.ServiceLocator.Get<IStorageService>();
        private IGeneralService GeneralService => App.Instance.ServiceLocator.Get<IGeneralService>();

        public IRateAppView View { get; set; }
        public Action<bool> OnSendButtonClicked { get; set; }
        public Action<int> OnStarSelectedAction { get; set; }
        public Action ShowAppInStoreAction { get; set; }
        public Action SkipStoreAction { get; set; }

        private readonly Tuple<ushort, string> EVENT_CONFIRM_RATE_APP = new Tuple<ushort, string>(1, "ConfirmRateApp");

        public RateAppViewModel()
        {
            OnSendButtonClicked = async (bool isModal) =>
            {
                await RateAppAsync(isModal);
            };

            // Any star pick enables sending. Values 1–2 get the one-star title, 3 gets the
            // three-star title, and 4 or more get the five-star texts; values 1–3 share one
            // description.
            OnStarSelectedAction = value =>
            {
                View.CanSend = true;
                if (value < 3)
                {
                    View.Subtitle = AppResources.RateAppOneStarTitle;
                    View.Description = AppResources.RateAppOneToThreeDescription;
                }
                else if (value < 4)
                {
                    View.Subtitle = AppResources.RateAppThreeStarsTitle;
                    View.Description = AppResources.RateAppOneToThreeDescription;
                }
                else
                {
                    View.Subtitle = AppResources.RateAppFiveStarsTitle;
                    View.Description = AppResources.RateAppFiveStarDescription;
                }
            };
        }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            View.Title = AppResources.RateAppTitle;
            View.Subtitle = AppResources.RateAppHelpToImprove;
            View.Description = AppResources.RateAppDescription;
            View.SendButtonText = AppResources.RateAppSend;
            View.CommentsPlaceHolderText = AppResources.RateAppWhriteComments;
            View.RatedSubtitle = AppResources.RateAppMyCalificationSubtitle;
            View.CanSend = false;

            View.StoreSectionTitle = AppResources.RateAppThanks;
            View.StoreSectionDescription = AppResources.RateAppStoreAsk;
            View.GoToStoreButtonText = AppResources.RateAppGoToStore;
            View.SkipStoreButtonText = AppResources.RateAppSkipStore;

            // A saved rating above zero shows the stored stars and comment together with the
            // version text.
            if (StorageService.AppRating > 0)
            {
                View.Stars = StorageService.AppRating;
                View.ShowRatingSection(string.Format(AppResources.RateAppVersionRated, GeneralService.AppVersion), StorageService.AppRating, StorageService.AppRatingComment);
            }
        }

        /// <summary>
        /// Only NoInternet and Ok are handled; any other status leaves the screen unchanged and
        /// shows no message.
        /// </summary>
        async System.Threading.Tasks.Task RateAppAsync(bool isModal = false)
        {
            var attempt = await App.Instance.ServiceLocator.Get<IRateAppService>().RateAppAsync(View.Stars, View.CommentsText, CancellationTokenSource, true);
            if(attempt.Status == Models.Enums.AttemptResult.NoInternet)
            {
                ShowNoInternetInfo();
            }
            else if(attempt.Status == Models.Enums.AttemptResult.Ok)
            {
                TrackEvent(EVENT_CONFIRM_RATE_APP);
                // Computed once and captured by the store-section actions below.
                string appVersion = string.Format(AppResources.RateAppVersionRated, GeneralService.AppVersion);
                StorageService.AppRating = View.Stars;
                StorageService.AppRatingComment = View.CommentsText;
                // More than three stars leads to the store offer. From a modal the dialog is used.
                // If the dialog is declined, or the screen is not modal, the inline store section
                // is shown instead.
                if(View.Stars > 3)
                {
                    if (isModal && await App.Instance.ServiceLocator.Get<IHudService>().ShowAskAsync(AppResources.RateAppThanks, AppResources.RateAppStoreAsk, AppResources.RateAppGoToStore, AppResources.RateAppSkipStore))
                    {
                        View.ShowRatingSection(appVersion, View.Stars, View.CommentsText);
                        GeneralService.ShowAppInStore();
                    }
                    else
                    {
                        View.ShowStoreSection();
                        // These actions are assigned only here, so they stay null until a rating
                        // above three has been sent successfully.
                        ShowAppInStoreAction = () =>
                        {
                            GeneralService.ShowAppInStore();
                            View.ShowRatingSection(appVersion, View.Stars, View.CommentsText);
                        };
                        SkipStoreAction = () =>
                        {
                            View.ShowRatingSection(appVersion, View.Stars, View.CommentsText);
                        };
                    }
                }
                else
                {
                    // Three stars or fewer show the summary at once, followed by a success
                    // message.
                    View.ShowRatingSection(appVersion, View.Stars, View.CommentsText);
                    await App.Instance.ServiceLocator.Get<IHudService>().ShowSuccessAsync(AppResources.RateAppThanks);
                }
            }
        }
    }
}
