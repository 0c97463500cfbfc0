/*
 * Holds the rating page, which has three sections; ShowSection keeps one visible at a time. The
 * page starts on the rating form, whose star row is built by HudService with the view model. The
 * view model sets Stars and CanSend, and both update the form's views. Send hides the keyboard and
 * hands the form to the view model. The view model then calls ShowStoreSection or
 * ShowRatingSection to move on. The store buttons call whichever view-model actions exist when
 * they are tapped.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Rating page with three sections: the rating form, the store question after a good rating,
    /// and the rating already given.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RateAppActivity : BaseActivity<RateAppViewModel>, IRateAppView
    {
        /// <summary>
        /// These 1 to 5 bounds are used both for the tappable star row and for the read-only row in
        /// the rating section.
        /// </summary>
        private const int MIN_STARS = 1;
        private const int MAX_STARS = 5;

        /// <summary>
        /// The last value set through Stars; the getter returns it without reading the views.
        /// </summary>
        private int stars;

        #region Inputs

        public string Subtitle
        {
            get => FindViewById<TextView>(Resource.Id.subtitle).Text;
            set => FindViewById<TextView>(Resource.Id.subtitle).Text = value;
        }

        public string Description
        {
            get => FindViewById<TextView>(Resource.Id.description).Text;
            set => FindViewById<TextView>(Resource.Id.description).Text = value;
        }

        public int Stars
        {
            get => stars;
            set
            {
                stars = value;
                // Redraws only the form's star row. The rating section's row is drawn in
                // ShowRatingSection.
                Services.HudService.UpdateStars(value, MIN_STARS, MAX_STARS, FindViewById<LinearLayout>(Resource.Id.stars));
            }
        }

        public string CommentsPlaceHolderText
        {
            get => FindViewById<EditText>(Resource.Id.commentsText).Hint;
            set => FindViewById<EditText>(Resource.Id.commentsText).Hint = value;
        }

        public string CommentsText
        {
            get => FindViewById<EditText>(Resource.Id.commentsText).Text;
            set => FindViewById<EditText>(Resource.Id.commentsText).Text = value;
        }

        /// <summary>
        /// As in the rating dialog, the comment field shows once a star is chosen.
        /// </summary>
        public bool CanSend
        {
            get => FindViewById<Button>(Resource.Id.sendButtonText).Enabled;
            set
            {
                FindViewById<Button>(Resource.Id.sendButtonText).Enabled = value;
                // Gone also frees the space, so the form shrinks while sending is not allowed.
                FindViewById(Resource.Id.commentsText).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public string SendButtonText
        {
            get => FindViewById<Button>(Resource.Id.sendButtonText).Text;
            set => FindViewById<Button>(Resource.Id.sendButtonText).Text = value;
        }

        public string RatedSubtitle
        {
            get => FindViewById<TextView>(Resource.Id.ratedSubtitle).Text;
            set => FindViewById<TextView>(Resource.Id.ratedSubtitle).Text = value;
        }

        public string AppVersion
        {
            get => FindViewById<TextView>(Resource.Id.appVersion).Text;
            set => FindViewById<TextView>(Resource.Id.appVersion).Text = value;
        }

        public string StoreSectionTitle
        {
            get => FindViewById<TextView>(Resource.Id.storeSectionTitle).Text;
            set => FindViewById<TextView>(Resource.Id.storeSectionTitle).Text = value;
        }

        public string StoreSectionDescription
        {
            get => FindViewById<TextView>(Resource.Id.storeSectionDescription).Text;
            set => FindViewById<TextView>(Resource.Id.storeSectionDescription).Text = value;
        }

        public string GoToStoreButtonText
        {
            get => FindViewById<Button>(Resource.Id.goToStoreButtonText).Text;
            set => FindViewById<Button>(Resource.Id.goToStoreButtonText).Text = value;
        }

        public string SkipStoreButtonText
        {
            get => FindViewById<Button>(Resource.Id.skipStoreButtonText).Text;
            set => FindViewById<Button>(Resource.Id.skipStoreButtonText).Text = value;
        }

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_rate_app);
            SetBackButton();
            ViewModel.View = this;

            // Set before the form is filled, so the other two sections never show on open.
            ShowSection(Resource.Id.rateSection);

            // The tappable row is built once here, with the view model handed along.
            Services.HudService.CreateStars(MIN_STARS, MAX_STARS, FindViewById<LinearLayout>(Resource.Id.stars), ViewModel);

            FindViewById<TextView>(Resource.Id.subtitle).SetTextColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<TextView>(Resource.Id.description).SetTextColor(ThemingHelper.CurrentTheme.Colors.rateModalSubtitleColor.ToColor());
            FindViewById<EditText>(Resource.Id.commentsText).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<Button>(Resource.Id.sendButtonText).Theming();
            FindViewById<Button>(Resource.Id.goToStoreButtonText).Theming();
            FindViewById<Button>(Resource.Id.skipStoreButtonText).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), true);

            FindViewById<Button>(Resource.Id.sendButtonText).Click += (s, e) =>
            {
                HideKeyboard();
                // The keyboard is hidden before the send, so it does not stay over the next
                // section.
                ViewModel.OnSendButtonClicked(false);
            };

            // The store actions exist only after a good rating was sent, so they are read at
            // the tap.
            FindViewById<Button>(Resource.Id.goToStoreButtonText).Click += (s, e) => ViewModel.ShowAppInStoreAction?.Invoke();
            FindViewById<Button>(Resource.Id.skipStoreButtonText).Click += (s, e) => ViewModel.SkipStoreAction?.Invoke();
        }

        public void ShowStoreSection()
        {
            ShowSection(Resource.Id.storeSection);
        }

        /// <summary>
        /// Shows the rating given, its stars drawn without taps.
        /// </summary>
        public void ShowRatingSection(string appVersion, int rating, string comment)
        {
            ShowSection(Resource.Id.ratingSection);
            AppVersion = appVersion;
            // The comment has no property of its own and is written to its view directly.
            FindViewById<TextView>(Resource.Id.ratedComment).Text = comment;

            var ratedStars = FindViewById<LinearLayout>(Resource.Id.ratedStars);
            // Clearing first means each call leaves exactly MAX_STARS images, instead of adding
            // five more each time.
            ratedStars.RemoveAllViews();
            for (int i = 0; i < MAX_STARS; i++)
            {
                var starImageView = new ImageView(this);
                starImageView.SetImageDrawable(ContextCompat.GetDrawable(this, Resource.Drawable.ic_star));
                ratedStars.AddView(starImageView);
            }
            // The freshly added five images are then redrawn by HudService for the given rating
            // within the 1 to 5 bounds.
            Services.HudService.UpdateStars(rating, MIN_STARS, MAX_STARS, ratedStars);
        }

        private void ShowSection(int sectionId)
        {
            // Each section is compared with the requested id. An id that matches none of the three
            // hides them all.
            FindViewById(Resource.Id.rateSection).Visibility = sectionId == Resource.Id.rateSection ? ViewStates.Visible : ViewStates.Gone;
            FindViewById(Resource.Id.storeSection).Visibility = sectionId == Resource.Id.storeSection ? ViewStates.Visible : ViewStates.Gone;
            FindViewById(Resource.Id.ratingSection).Visibility = sectionId == Resource.Id.ratingSection ? ViewStates.Visible : ViewStates.Gone;
        }

        #endregion
    }
}
