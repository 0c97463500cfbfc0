using System;
using System.Threading.Tasks;

using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Droid.Services;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Base of every screen: creates its view model, loads it with the navigation parameters on
    /// the first resume (or again after IsLoaded is cleared by a pop), and sends back and user
    /// interaction to it.
    /// </summary>
    public class BaseActivity<VM> : AppCompatActivity, IAppView where VM : BaseViewModel, new()
    {
        #region Properties

        public VM ViewModel { get; private set; }

        /// <summary>
        /// Cleared by NavigationService (by name) when a pop brings parameters back to this screen.
        /// </summary>
        public bool IsLoaded { get; set; }

        protected IHudService HudService => App.Instance.ServiceLocator.Get<IHudService>();

        #endregion

        #region Lifecycle

        /// <summary>
        /// The view model exists when this returns, so the derived OnCreate can set its View.
        /// </summary>
        protected void OnCreate(Bundle savedInstanceState, int layoutResId)
        {
            base.OnCreate(savedInstanceState);
            TicketPro.ActivityCreated(this);
            ViewModel = new VM();
            SetContentView(layoutResId);

            // Starts empty; the view model sets the title when it loads.
            Title = string.Empty;
            SupportActionBar?.SetBackgroundDrawable(new ColorDrawable(ThemingHelper.CurrentTheme.Colors.topBarBackgroundColor.ToColor()));
        }

        protected override void OnResume()
        {
            base.OnResume();
            TicketPro.ActivityResumed(this);

            if (!IsLoaded)
            {
                IsLoaded = true;
                ViewModel.OnViewLoaded(NavigationService.Parameters);
            }

            ViewModel.OnViewAppearing();
        }

        protected override void OnPause()
        {
            base.OnPause();
            TicketPro.ActivityPaused(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            TicketPro.ActivityStopped(this);
        }

        public override void OnUserInteraction()
        {
            base.OnUserInteraction();
            ViewModel?.OnUserInteraction?.Invoke();
        }

        /// <summary>
        /// Back goes through the view model, which pops with whatever parameters the screen below
        /// needs.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.OnBackAction.Invoke();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item?.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        #endregion

        #region Methods

        public void SetBackButton()
        {
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        /// <summary>
        /// Shows the drawable as the up button, tinted with the theme's back-arrow colour.
        /// </summary>
        public void SetBackButton(int drawableResId)
        {
            SetBackButton();
            SupportActionBar.SetHomeAsUpIndicator(drawableResId.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.backArrowColor.ToColor()));
        }

        public void HideKeyboard()
        {
            var inputMethodManager = GetSystemService(InputMethodService) as InputMethodManager;
            inputMethodManager?.HideSoftInputFromWindow(CurrentFocus?.WindowToken, HideSoftInputFlags.None);
        }

        public async Task<bool> ShowErrorAsync(string error)
        {
            await HudService.ShowAlertAsync(error).ConfigureAwait(true);
            return true;
        }

        /// <summary>
        /// True: the user was told there is no connection.
        /// </summary>
        public async Task<bool> ShowInternetError()
        {
            await HudService.ShowAlertAsync(AppResources.NoInternetInfo).ConfigureAwait(true);
            return true;
        }

        /// <summary>
        /// True: the user asks to try again.
        /// </summary>
        public Task<bool> ShowServerError()
        {
            return HudService.ShowAskAsync(AppResources.ErrorMessageDefault);
        }

        /// <summary>
        /// Shows the info under the title; the returned action removes it and may run on any
        /// thread.
        /// </summary>
        public Action ShowInfo(string info)
        {
            RunOnUiThread(() => SupportActionBar.Subtitle = info);
            return () => RunOnUiThread(() => SupportActionBar.Subtitle = null);
        }

        /// <summary>
        /// Replaces the screen with the theme's refresh image while the app restarts.
        /// </summary>
        public Task ShowRefresh()
        {
            var refreshImageView = new ImageView(this);
            refreshImageView.SetImageDrawable(ContextCompat.GetDrawable(this, ThemingHelper.CurrentTheme.Images.RefreshImage.ToImage()));
            SetContentView(refreshImageView);
            return Task.CompletedTask;
        }

        #endregion
    }
}
