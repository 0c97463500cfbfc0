/*
 * Shows modal UI on TicketPro.CurrentActivity: alerts, accept/cancel questions, a shared progress
 * dialog, a timed success overlay and a rating dialog bound to RateAppViewModel. It also forwards
 * internet, server, info and refresh requests to the activity when that activity implements
 * IAppView. Each async method awaits a TaskCompletionSource that is completed by a button click or
 * by a dialog's show or dismiss event. Because of this, the returned task finishes only once the
 * user has answered or the dialog has changed state. The progress dialog field is the only state
 * kept between calls: ShowProgressAsync creates it, HideProgressAsync clears it and Dispose
 * disposes it.
 */
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Com.Airbnb.Lottie;

using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class HudService : IHudService, IDisposable
    {
        /// <summary>
        /// Shared by the accept and cancel buttons of both the question dialog and the rating
        /// dialog, so both buttons get the same height.
        /// </summary>
        private const int BUTTON_HEIGHT = 40;

        /// <summary>
        /// Non-null only between ShowProgressAsync and HideProgressAsync. At most one progress
        /// dialog is tracked at a time.
        /// </summary>
        Android.App.Dialog progressDialog;

        public async Task ShowAlertAsync(string message)
        {
            // Alerts funnel into ShowAskAsync with an empty cancel text, which hides the cancel
            // button. An alert therefore completes only through accept, and the bool it would
            // return is discarded.
            await ShowAlertAsync(string.Empty, message).ConfigureAwait(true);
        }

        public async Task ShowAlertAsync(string title, string message)
        {
            await ShowAlertAsync(title, message, AppResources.AlertAcceptDefaultButton).ConfigureAwait(true);
        }

        public async Task ShowAlertAsync(string title, string message, string acceptButtonText)
        {
            await ShowAskAsync(title, message, acceptButtonText, string.Empty).ConfigureAwait(true);
        }

        public async Task<bool> ShowAskAsync(string ask)
        {
            return await ShowAskAsync(string.Empty, ask).ConfigureAwait(true);
        }

        public async Task<bool> ShowAskAsync(string title, string ask)
        {
            return await ShowAskAsync(title, ask, AppResources.AlertAcceptDefaultButton, AppResources.AlertCancelDefaultButton).ConfigureAwait(true);
        }

        public async Task<bool> ShowAskAsync(string title, string ask, string acceptButtonText, string cancelButtonText)
        {
            // The dialog cannot be cancelled by back press or an outside touch. That leaves the
            // two button handlers as the only paths that complete this task.
            var tcs = new TaskCompletionSource<bool>();

            var dialog = new Android.App.Dialog(TicketPro.CurrentActivity);

            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);

            dialog.SetContentView(Resource.Layout.DialogAcceptOrCancel);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);

            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            dialog.FindViewById(Resource.Id.ll_Dialog).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.white_with_corner_radius, ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());

            // A null or empty title hides the title view entirely instead of showing a blank line.
            if (string.IsNullOrEmpty(title))
            {
                dialog.FindViewById<TextView>(Resource.Id.txtTitle).Visibility = ViewStates.Gone;
            }
            else
            {
                dialog.FindViewById<TextView>(Resource.Id.txtTitle).Text = title;
                dialog.FindViewById<TextView>(Resource.Id.txtTitle).SetTextColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            }

            dialog.FindViewById<TextView>(Resource.Id.txtDescription).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
            dialog.FindViewById<TextView>(Resource.Id.txtDescription).Text = ask;

            //Configure accept button
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Theming(new Color(), false, BUTTON_HEIGHT, 16, new Color());
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Text = acceptButtonText;
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Click += (s, e) =>
            {
                // The dialog is dismissed before the result is set, so it is already closing when
                // the awaiting caller resumes.
                dialog.Dismiss();

                tcs.SetResult(true);
            };
            //Configure cancel button
            if (string.IsNullOrEmpty(cancelButtonText))
            {
                // With no cancel text, both the cancel button and its divider are hidden, leaving
                // a single accept button.
                dialog.FindViewById<Button>(Resource.Id.btnCancel).Visibility = ViewStates.Gone;
                dialog.FindViewById<TextView>(Resource.Id.txtDivider).Visibility = ViewStates.Gone;
            }
            else
            {
                dialog.FindViewById<Button>(Resource.Id.btnCancel).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), true, BUTTON_HEIGHT, 16, new Color());
                dialog.FindViewById<Button>(Resource.Id.btnCancel).Text = cancelButtonText;
                dialog.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
                {
                    dialog.Dismiss();

                    tcs.SetResult(false);
                };
            }

            dialog.Show();

            return await tcs.Task.ConfigureAwait(true);
        }

        public async Task ShowProgressAsync()
        {
            // A call made while a progress dialog is already tracked returns at once and does not
            // wait for anything.
            if (progressDialog == null)
            {
                var tcs = new TaskCompletionSource<bool>();

                progressDialog = new Android.App.Dialog(TicketPro.CurrentActivity);

                progressDialog.RequestWindowFeature((int)WindowFeatures.NoTitle);

                progressDialog.SetContentView(Resource.Layout.DialogProgress);

                // The loader animation comes from the current theme at the moment of creation. A
                // theme change while the dialog is up does not restyle it.
                progressDialog.FindViewById<LottieAnimationView>(Resource.Id.lav_ProgressIndicator).SetAnimation(ThemingHelper.CurrentTheme.Animations.Loader.ToAnimation());

                progressDialog.SetCancelable(false);

                progressDialog.SetCanceledOnTouchOutside(false);

                progressDialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                // The returned task completes when the dialog reports that it is shown, not when
                // Show is called.
                progressDialog.ShowEvent += (s, e) =>
                {
                    tcs.SetResult(false);
                };

                TicketPro.CurrentActivity.RunOnUiThread(() =>
                {
                    progressDialog.Show();
                });

                progressDialog.Show();

                await tcs.Task.ConfigureAwait(true);
            }
        }

        public async Task HideProgressAsync()
        {
            // Skips dismissal when the activity is finishing or the dialog is not showing. The
            // field is cleared in every case, so the next ShowProgressAsync builds a fresh dialog.
            if (progressDialog != null && progressDialog.IsShowing && !TicketPro.CurrentActivity.IsFinishing)
            {
                try
                {
                    var tcs = new TaskCompletionSource<bool>();

                    // The await completes only after the dialog has been dismissed.
                    progressDialog.DismissEvent += (s, e) =>
                    {
                        tcs.SetResult(false);
                    };

                    progressDialog.Dismiss();

                    // Any exception during dismissal is swallowed, and the field is still cleared
                    // below.
                    await tcs.Task.ConfigureAwait(true);
                }
                catch
                {
                    //ignore
                }
            }

            progressDialog = null;
        }

        public async Task ShowSuccessAsync(string message)
        {
            var tcs = new TaskCompletionSource<bool>();

            // This uses the translucent no-display style, so the dialog's own layout is the only
            // visible surface.
            var dialog = new Android.App.Dialog(TicketPro.CurrentActivity, Android.Resource.Style.ThemeTranslucentNoDisplay);

            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);

            dialog.SetContentView(Resource.Layout.DialogSuccess);

            dialog.FindViewById<LottieAnimationView>(Resource.Id.lav_ProgressIndicator).SetAnimation(ThemingHelper.CurrentTheme.Animations.Success.ToAnimation());

            var backgroundColor = ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor();

            // An alpha of 230 out of 255 makes the theme background about 90% opaque, so the
            // screen behind shows through faintly.
            backgroundColor.A = 230;

            dialog.FindViewById<LinearLayout>(Resource.Id.ll_Dialog).SetBackgroundColor(backgroundColor);

            dialog.FindViewById<TextView>(Resource.Id.txtDescription).Text = message;
            dialog.FindViewById<TextView>(Resource.Id.txtDescription).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), ThemingHelper.CurrentTheme.Fonts.AlternateFont.ToFont(), 20);

            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);

            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            dialog.ShowEvent += (s, e) =>
            {
                tcs.SetResult(false);
            };

            dialog.Show();

            // The overlay stays up for 3000 ms after it is shown, then is dismissed. The whole
            // call therefore takes at least three seconds.
            await tcs.Task.ConfigureAwait(true);

            await Task.Delay(3000).ConfigureAwait(true);

            // A fresh source is needed because the first one is already completed. This one waits
            // for the DismissEvent.
            tcs = new TaskCompletionSource<bool>();

            dialog.DismissEvent += (s, e) =>
            {
                tcs.SetResult(false);
            };

            dialog.Dismiss();

            await tcs.Task.ConfigureAwait(true);
        }

        /// <summary>
        /// Either button completes the returned task. Sending dismisses the dialog and hands off
        /// to the view model first.
        /// </summary>
        public async Task ShowRatingDialogAsync()
        {
            // vm.View is assigned further down, before OnViewLoaded and Show. The text-change and
            // star-click handlers read vm.View and rely on that order.
            var vm = new RateAppViewModel();

            var tcs = new TaskCompletionSource<bool>();

            var dialog = new Android.App.Dialog(TicketPro.CurrentActivity);

            dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);

            dialog.SetContentView(Resource.Layout.RateAppDialog);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);

            dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

            dialog.FindViewById<TextView>(Resource.Id.txtTitle).Text = AppResources.DialogRateAppTitle;
            dialog.FindViewById<TextView>(Resource.Id.txtTitle).SetTextColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            dialog.FindViewById<TextView>(Resource.Id.txtDescription).Theming(ThemingHelper.CurrentTheme.Colors.rateModalSubtitleColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainRegularFont.ToFont(), 11);
            dialog.FindViewById<TextView>(Resource.Id.txtOpinion).Theming(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 11);

            dialog.FindViewById<EditText>(Resource.Id.txtEditText).Theming(dialog.FindViewById<TextView>(Resource.Id.txtPlaceHolder), 50, 16, false);
            dialog.FindViewById<EditText>(Resource.Id.txtEditText).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            dialog.FindViewById<EditText>(Resource.Id.txtEditText).ImeOptions = ImeAction.Done;
            dialog.FindViewById<EditText>(Resource.Id.txtEditText).SetMargins(16, 0, 16, 0);
            dialog.FindViewById<TextView>(Resource.Id.txtPlaceHolder).SetMargins(16, 0, 16, 0);

            dialog.FindViewById<EditText>(Resource.Id.txtEditText).TextChanged += (s, e) =>
            {
                vm.View.CommentsText = dialog.FindViewById<EditText>(Resource.Id.txtEditText).Text;

                // The placeholder label shows the hint only once text has been entered, acting as
                // a label above the input. It is cleared again when the box is emptied.
                dialog.FindViewById<TextView>(Resource.Id.txtPlaceHolder).Text = string.IsNullOrEmpty(vm.View.CommentsText) ? string.Empty : dialog.FindViewById<EditText>(Resource.Id.txtEditText).Hint;
            };

            dialog.FindViewById<View>(Resource.Id.v_Separator).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.modalSeparator.ToColor());

            // This creates five stars valued 1 to 5 inside ll_Stars.
            CreateStars(1, 5, dialog.FindViewById<LinearLayout>(Resource.Id.ll_Stars), vm);

            //Configure accept button
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Theming(new Color(), false, BUTTON_HEIGHT, 16, new Color());
            // Send stays disabled until the view model enables it through CanSendChangedAction.
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Enabled = false;
            dialog.FindViewById<Button>(Resource.Id.btnAccept).Click += (s, e) =>
            {
                dialog.Dismiss();

                // The view model is told about the send only after the dialog is dismissed. The
                // task then completes with true.
                vm.OnSendButtonClicked(true);

                tcs.SetResult(true);
            };
            //Configure ignore button
            dialog.FindViewById<Button>(Resource.Id.btnCancel).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), true, BUTTON_HEIGHT, 16, new Color());
            dialog.FindViewById<Button>(Resource.Id.btnCancel).Text = AppResources.DialogRateAppIgnore;
            dialog.FindViewById<Button>(Resource.Id.btnCancel).Click += (s, e) =>
            {
                dialog.Dismiss();

                // Ignoring records the choice on App.Instance before completing with false.
                App.Instance.IsRateOmitted = true;

                tcs.SetResult(false);
            };
            //Bind view model
            vm.View = new RateAppHelper
            {
                SubtitleChangedAction = (value) => dialog.FindViewById<TextView>(Resource.Id.txtDescription).Text = value,
                DescriptionChangedAction = (value) => dialog.FindViewById<TextView>(Resource.Id.txtOpinion).Text = value,
                SendButtonTextChangedAction = (value) => dialog.FindViewById<Button>(Resource.Id.btnAccept).Text = value,
                CanSendChangedAction = (value) =>
                {
                    // Whether sending is allowed also controls whether the comment box, its
                    // placeholder and its divider are shown, so the comment area appears together
                    // with the send button.
                    dialog.FindViewById<Button>(Resource.Id.btnAccept).Enabled = value;
                    dialog.FindViewById<EditText>(Resource.Id.txtEditText).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                    dialog.FindViewById<TextView>(Resource.Id.txtPlaceHolder).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                    dialog.FindViewById<View>(Resource.Id.txtDivider).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                },
                CommentsPlaceHolderTextChangedAction = (value) =>
                {
                    dialog.FindViewById<EditText>(Resource.Id.txtEditText).Hint = value;
                }
            };

            dialog.FindViewById(Resource.Id.ll_Rating).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.white_with_corner_radius, ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());

            // This is called after View is bound, so the subtitle, description, button text and
            // CanSend values the view model pushes reach the widgets before the dialog is shown.
            vm.OnViewLoaded(null);

            dialog.Show();

            await tcs.Task.ConfigureAwait(true);
        }

        /// <summary>
        /// Adds maxStars image views to the layout, with values from minStars to minStars +
        /// maxStars - 1. maxStars is a count, not an upper value: (1, 5) gives 1..5, but (2, 5)
        /// would give 2..6. Clicking a star repaints the row through UpdateStars, stores the value
        /// in vm.View.Stars and notifies the view model.
        /// </summary>
        internal static void CreateStars(int minStars, int maxStars, LinearLayout linearLayout, RateAppViewModel vm)
        {
            for (int i = 0; i < maxStars; i++)
            {
                // index is a per-iteration local, so each click handler keeps its own star value
                // rather than the final loop value.
                var index = i + minStars;

                var starImageView = new ImageView(TicketPro.CurrentActivity)
                {
                    LayoutParameters = new ViewGroup.MarginLayoutParams(20.DpToPx(), 20.DpToPx())
                };

                starImageView.SetMargins(10, 0, 10, 0);

                starImageView.SetImageDrawable(ContextCompat.GetDrawable(TicketPro.CurrentActivity, Resource.Drawable.ic_star));
                starImageView.SetColorFilter(ThemingHelper.CurrentTheme.Colors.Base.ToColor(), PorterDuff.Mode.SrcIn);
                // Stars start at the same dim alpha that UpdateStars uses for unselected stars.
                // The tint, however, is the theme's Base colour rather than inactiveStarColor.
                starImageView.Alpha = 0.4f;

                starImageView.Click += (s, e) =>
                {
                    UpdateStars(index, minStars, maxStars, linearLayout);

                    vm.View.Stars = index;

                    vm.OnStarSelectedAction(index);
                };

                linearLayout.AddView(starImageView);
            }
        }

        /// <summary>
        /// Child i is lit when stars &gt;= i + minStars. For example, with stars = 3 and minStars =
        /// 1, children 0 to 2 become active at full alpha, and children 3 and 4 become inactive at
        /// 0.4. This assumes the layout's children are exactly the ImageViews added by CreateStars,
        /// in order.
        /// </summary>
        internal static void UpdateStars(int stars, int minStars, int maxStars, LinearLayout linearLayout)
        {
            for (int i = 0; i < maxStars; i++)
            {
                var color = stars >= (i + minStars) ? ThemingHelper.CurrentTheme.Colors.activeStarColor.ToColor() : ThemingHelper.CurrentTheme.Colors.inactiveStarColor.ToColor();
                var alpha = stars >= (i + minStars) ? 1 : 0.4f;

                var starImageView = (linearLayout.GetChildAt(i) as ImageView);
                starImageView.SetColorFilter(color, PorterDuff.Mode.SrcIn);
                starImageView.Alpha = alpha;
            }
        }

        public async Task<bool> ShowInternetError()
        {
            var appView = TicketPro.CurrentActivity as IAppView;

            // If the current activity does not implement IAppView, nothing is shown and false is
            // returned.
            if (appView != null)
            {
                return await appView.ShowInternetError().ConfigureAwait(true);
            }

            return false;
        }

        public async Task<bool> ShowServerError()
        {
            var appView = TicketPro.CurrentActivity as IAppView;

            if (appView != null)
            {
                return await appView.ShowServerError().ConfigureAwait(true);
            }

            return false;
        }

        public Action ShowInfo(string info)
        {
            // Always returns a callable action: the activity's action if it provides one,
            // otherwise a no-op.
            return (TicketPro.CurrentActivity as IAppView)?.ShowInfo(info) ?? (() => { });
        }

        public async Task ShowRefresh()
        {
            var appView = TicketPro.CurrentActivity as IAppView;

            if (appView != null)
            {
                await appView.ShowRefresh().ConfigureAwait(true);
            }
        }

        public void Dispose()
        {
            // Only the tracked progress dialog is disposed. The field keeps its reference
            // afterwards.
            progressDialog?.Dispose();
        }
    }
}
