/*
 * A settings screen with two single-choice lists: the inactivity shutdown time and the session
 * lock time. The view model sets the titles and descriptions, each list of option strings and each
 * selected index. The setter of any list or index redraws that list. A list is drawn only once its
 * options are non-null and its index is zero or more, so it appears after whichever of the two
 * arrives last. Tapping a row updates the index, which redraws the list, and then passes the
 * option text to the view model. Both lists use the same row-building steps with their own fields
 * and containers.
 */
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.OS;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid.Animations;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;
using Android.Graphics.Drawables;
using System.Collections.Generic;
using Android.Views.InputMethods;
using Android.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// StateHidden keeps the soft keyboard closed when the screen opens.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ConfigurationActivity : BaseActivity<ConfigurationViewModel>, IConfigurationView
    {
        #region Inputs
        public string AutomaticShutdownInactivityTitleText
        {
            get => FindViewById<TextView>(Resource.Id.settingsInactivityTitleTextView).Text;
            set => FindViewById<TextView>(Resource.Id.settingsInactivityTitleTextView).Text = value;
        }

        public string AutomaticShutdownDescriptionText
        {
            get => FindViewById<TextView>(Resource.Id.settingsInactivityDescriptionTextView).Text;
            set => FindViewById<TextView>(Resource.Id.settingsInactivityDescriptionTextView).Text = value;
        }

        public string SessionLockTitleText
        {
            get => FindViewById<TextView>(Resource.Id.settingsSessionLockTitleTextView).Text;
            set => FindViewById<TextView>(Resource.Id.settingsSessionLockTitleTextView).Text = value;
        }

        public string SessionLockDescriptionText
        {
            get => FindViewById<TextView>(Resource.Id.settingsSessionLockDescriptionTextView).Text;
            set => FindViewById<TextView>(Resource.Id.settingsSessionLockDescriptionTextView).Text = value;
        }



        /// <summary>
        /// -1 means no selection has been set yet. Rendering of the inactivity list waits until the
        /// index is zero or more.
        /// </summary>
        private int inactivityRowSelected = -1;
        IList<string> inactivityTimeList;
        public IList<string> InactivityTimeList
        {
            get
            {
                return inactivityTimeList;
            }
            set
            {
                inactivityTimeList = value;
                // If the list is set before the index, this call draws nothing. The
                // InactivityRowSelected setter draws it later.
                ShowInactivityTimeList();
            }
        }

        public int InactivityRowSelected
        {
            get
            {
                return inactivityRowSelected;
            }
            set
            {
                inactivityRowSelected = value;
                ShowInactivityTimeList();
            }
        }

        /// <summary>
        /// Same -1 rule as the inactivity index, applied to the session lock list.
        /// </summary>
        private int sessionLockRowSelected = -1;
        IList<string> sessionTimeLockList;
        public IList<string> SessionTimeLockList
        {
            get
            {
                return sessionTimeLockList;
            }

            set
            {
                sessionTimeLockList = value;
                ShowSessionTimeLockList();
            }
        }

        public int SessionLockRowSelected
        {
            get
            {
                return sessionLockRowSelected;
            }
            set
            {
                sessionLockRowSelected = value;
                ShowSessionTimeLockList();
            }
        }

        #endregion

        #region Outputs
        #endregion

        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.Configuration);
            SetBackButton();

            // Assigned after the layout is loaded, so list setters called from the view model can
            // find the containers they draw into.
            ViewModel.View = this;

            var background = FindViewById(Resource.Id.RootView);
            background.Background = new ColorDrawable(Shared.Helpers.ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());

            
            // The status bar and action bar both take the theme's top bar colour.
            this.Window.SetStatusBarColor(ThemingHelper.CurrentTheme.Colors.topBarBackgroundColor.ToColor());
            SupportActionBar.SetBackgroundDrawable(new ColorDrawable(ThemingHelper.CurrentTheme.Colors.topBarBackgroundColor.ToColor()));


            FindViewById<TextView>(Resource.Id.settingsInactivityTitleTextView).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainRegularFont.ToFont(), 16);
            FindViewById<TextView>(Resource.Id.settingsInactivityTitleTextView).SetMargins(0, 0, 0, 25);


            FindViewById<TextView>(Resource.Id.settingsInactivityDescriptionTextView).Theming(ThemingHelper.CurrentTheme.Colors.BaseDark.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 12);

            FindViewById(Resource.Id.settingsSessionLockSectionSeparator).SetBackgroundColor(Shared.Helpers.ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());
            FindViewById(Resource.Id.settingsSessionLockSectionSeparator).SetMargins(0, 31, 0, 31);

            FindViewById<TextView>(Resource.Id.settingsSessionLockTitleTextView).Theming(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainRegularFont.ToFont(), 16);
            FindViewById<TextView>(Resource.Id.settingsSessionLockTitleTextView).SetMargins(0, 0, 0, 25);
            FindViewById<TextView>(Resource.Id.settingsSessionLockDescriptionTextView).Theming(ThemingHelper.CurrentTheme.Colors.BaseDark.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 12);


        }


        /// <summary>
        /// Rebuilds the inactivity list from scratch on each call: the container is cleared, then
        /// one row per option is added with its label and a radio icon. The row whose position
        /// equals the selected index gets the active colours and icon. For example, options "1
        /// min", "5 min", "10 min" with index 1 highlight only "5 min". An index at or past the
        /// count highlights no row.
        /// </summary>
        void ShowInactivityTimeList()
        {
            if (inactivityTimeList != null && inactivityRowSelected >= 0)
            {
                FindViewById<LinearLayout>(Resource.Id.settingsInactivityDataLinearLayout).RemoveAllViews();

                for (int i = 0; i < inactivityTimeList.Count; i++)
                {
                    string option = inactivityTimeList[i];
                    LinearLayout rowLinearLayout = new LinearLayout(this)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                        Orientation = Android.Widget.Orientation.Horizontal
                    };

                    rowLinearLayout.SetGravity(GravityFlags.CenterVertical);

                    rowLinearLayout.SetPadding(16.DpToPx(), 16.DpToPx(), 16.DpToPx(), 16.DpToPx());

                    TextView textView = new TextView(this)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1)
                        {

                        },
                        Text = option
                    };

                    textView.Theming(i == inactivityRowSelected ? ThemingHelper.CurrentTheme.Colors.cardFilterActiveTextColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardFilterTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 16);

                    ImageView checkImageView = new ImageView(this)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(24.DpToPx(), 24.DpToPx()),
                    };

                    checkImageView.SetImageDrawable(i == inactivityRowSelected ? Resource.Drawable.radiobutton_active.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardFilterActiveRadioColor.ToColor()) : Resource.Drawable.radiobutton_inactive.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardFilterRadioColor.ToColor()));

                    // The same colour is applied as a colour filter on top of the tinted drawable.
                    checkImageView.SetColorFilter(i == inactivityRowSelected ? ThemingHelper.CurrentTheme.Colors.cardFilterActiveRadioColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardFilterRadioColor.ToColor());

                    rowLinearLayout.AddView(textView);
                    rowLinearLayout.AddView(checkImageView);

                    // IndexOf returns the first match, so if two options have the same text,
                    // tapping the second one selects the first. Setting the property redraws the
                    // whole list, replacing this row, before the view model is notified.
                    rowLinearLayout.Click += (s, e) =>
                    {

                        InactivityRowSelected = inactivityTimeList.IndexOf(option);

                        // The view model receives the option text, not its index.
                        ViewModel.OnInactivityTimeSelected.Invoke(option);
                    };
                    FindViewById<LinearLayout>(Resource.Id.settingsInactivityDataLinearLayout).AddView(rowLinearLayout);
                }
            }
        }

        /// <summary>
        /// Same rebuild as ShowInactivityTimeList, using the session lock list, its index and its
        /// container. It also waits for a non-null list and an index of zero or more.
        /// </summary>
        void ShowSessionTimeLockList()
        {
            if (sessionTimeLockList != null && sessionLockRowSelected >= 0)
            {
                FindViewById<LinearLayout>(Resource.Id.settingsSessionLockDataLinearLayout).RemoveAllViews();

                for (int i = 0; i < sessionTimeLockList.Count; i++)
                {
                    string option = sessionTimeLockList[i];
                    LinearLayout rowLinearLayout = new LinearLayout(this)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                        Orientation = Android.Widget.Orientation.Horizontal
                    };

                    rowLinearLayout.SetGravity(GravityFlags.CenterVertical);

                    rowLinearLayout.SetPadding(16.DpToPx(), 16.DpToPx(), 16.DpToPx(), 16.DpToPx());

                    TextView textView = new TextView(this)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1)
                        {

                        },
                        Text = option
                    };

                    textView.Theming(i == sessionLockRowSelected ? ThemingHelper.CurrentTheme.Colors.cardFilterActiveTextColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardFilterTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 16);

                    ImageView checkImageView = new ImageView(this)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(24.DpToPx(), 24.DpToPx()),
                    };

                    checkImageView.SetImageDrawable(i == sessionLockRowSelected ? Resource.Drawable.radiobutton_active.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardFilterActiveRadioColor.ToColor()) : Resource.Drawable.radiobutton_inactive.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardFilterRadioColor.ToColor()));

                    checkImageView.SetColorFilter(i == sessionLockRowSelected ? ThemingHelper.CurrentTheme.Colors.cardFilterActiveRadioColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardFilterRadioColor.ToColor());

                    rowLinearLayout.AddView(textView);
                    rowLinearLayout.AddView(checkImageView);

                    rowLinearLayout.Click += (s, e) =>
                    {

                        // As with the inactivity rows, duplicate texts select the first match, and
                        // the list is redrawn before OnSessionLockTimeSelected receives the option
                        // text.
                        SessionLockRowSelected = sessionTimeLockList.IndexOf(option);

                        ViewModel.OnSessionLockTimeSelected.Invoke(option);
                    };

                    FindViewById<LinearLayout>(Resource.Id.settingsSessionLockDataLinearLayout).AddView(rowLinearLayout);
                }
            }
        }
        #endregion
    }
}
