/*
 * Shows a description, a list of options and a confirm button. The view model sets the texts, the
 * options and the first marked index through write-only setters. A tap only moves the mark
 * locally. The button is the only point where the marked index is handed to the view model.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Widget;

using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Option picker: a tap marks a row, the button hands the marked index to the view model.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SpinnerActivity : BaseActivity<SpinnerViewModel>, ISpinnerView
    {
        private IList<string> optionList = new List<string>();
        /// <summary>
        /// Starts at 0, so the first row is marked until the view model or a tap changes it.
        /// </summary>
        private int selectedIndex;

        public string Description
        {
            set => FindViewById<TextView>(Resource.Id.description).Text = value;
        }

        public int SelectedIndex
        {
            set
            {
                selectedIndex = value;
                // Redraws the rows so the check follows the new index.
                ShowOptionList();
            }
        }

        public IList<string> OptionList
        {
            set
            {
                // Null becomes an empty list, so the rows can always be drawn.
                optionList = value ?? new List<string>();
                ShowOptionList();
            }
        }

        public string ButtonText
        {
            set => FindViewById<Button>(Resource.Id.buttonText).Text = value;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_spinner);
            SetBackButton(Resource.Drawable.close);
            ViewModel.View = this;

            FindViewById<TextView>(Resource.Id.description).SetTextColor(ThemingHelper.CurrentTheme.Colors.orderByHeaderTextColor.ToColor());
            FindViewById<Button>(Resource.Id.buttonText).Theming(ThemingHelper.CurrentTheme.Colors.orderByButtonColor.ToColor());
            FindViewById<Button>(Resource.Id.buttonText).Click += (s, e) =>
            {
                // Sends the index marked last, whether it came from a tap or from the setter; with
                // an empty list this is still 0.
                ViewModel.OnOptionChangedAction(selectedIndex);
            };
        }

        /// <summary>
        /// Rebuilds the rows so only the marked one shows its check.
        /// </summary>
        private void ShowOptionList()
        {
            // A tap goes through the SelectedIndex setter, so it stores the index and redraws in
            // one step.
            FindViewById<ListView>(Resource.Id.optionList).ShowOptions(optionList, selectedIndex, index => SelectedIndex = index);
        }
    }
}
