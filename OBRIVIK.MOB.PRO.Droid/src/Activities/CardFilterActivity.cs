/*
 * Card filter screen that shows the filter values the view model puts in and reports typing in the
 * cost-centre field and taps on the filter button back to it. The text properties read and write
 * the EditTexts directly, so nothing is cached for them. The cost-centre list and the selection
 * are kept in fields, and a change to either redraws the list. Choosing a row sets
 * CostCenterSelected, which stores it and redraws the list with the new selection.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Card list filter: card or tag number, plate and cost centre; back returns the filter
    /// unchanged.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CardFilterActivity : BaseActivity<CardFilterViewModel>, ICardFilterView
    {
        /// <summary>
        /// Starts empty, and the setter turns null into an empty list, so ShowCostCenterList never
        /// gets null, even when the selection is set before any list arrives.
        /// </summary>
        private IList<CostCenter> filteredCostCenterList = new List<CostCenter>();
        private CostCenter costCenterSelected;

        public string CardOrTagNumber
        {
            get => FindViewById<EditText>(Resource.Id.cardOrTagNumber).Text;
            set => FindViewById<EditText>(Resource.Id.cardOrTagNumber).Text = value;
        }

        public string CardOrTagNumberPlaceholder
        {
            set => FindViewById<EditText>(Resource.Id.cardOrTagNumber).Hint = value;
        }

        public string PlateNumber
        {
            get => FindViewById<EditText>(Resource.Id.plateNumber).Text;
            set => FindViewById<EditText>(Resource.Id.plateNumber).Text = value;
        }

        public string PlateNumberPlaceholder
        {
            set => FindViewById<EditText>(Resource.Id.plateNumber).Hint = value;
        }

        /// <summary>
        /// The full list is shown as given: it goes straight to the filtered list and is kept
        /// nowhere else in this view.
        /// </summary>
        public IList<CostCenter> CostCenterList
        {
            set => FilteredCostCenterList = value;
        }

        public IList<CostCenter> FilteredCostCenterList
        {
            set
            {
                filteredCostCenterList = value ?? new List<CostCenter>();
                ShowCostCenterList();
            }
        }

        public string CostCenterPlaceholder
        {
            set => FindViewById<EditText>(Resource.Id.costCenterSelected).Hint = value;
        }

        public CostCenter CostCenterSelected
        {
            get => costCenterSelected;
            set
            {
                costCenterSelected = value;
                ShowCostCenterList();
            }
        }

        public string FilterButtonText
        {
            set => FindViewById<Button>(Resource.Id.filterButtonText).Text = value;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_card_filter);
            SetBackButton(Resource.Drawable.close);
            // Set before OnResume, where BaseActivity first calls OnViewLoaded, so the view model
            // can fill these fields while it loads.
            ViewModel.View = this;

            FindViewById<EditText>(Resource.Id.cardOrTagNumber).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.plateNumber).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.costCenterSelected).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.costCenterSelected).AddClearButton();
            FindViewById<Button>(Resource.Id.filterButtonText).Theming();

            // Each change sends the whole current text to the view model. This file does no
            // filtering of the list itself.
            FindViewById<EditText>(Resource.Id.costCenterSelected).AfterTextChanged += (s, e) =>
            {
                ViewModel.OnFilterCostCenterByStringAction(FindViewById<EditText>(Resource.Id.costCenterSelected).Text);
            };

            FindViewById<Button>(Resource.Id.filterButtonText).Click += (s, e) =>
            {
                // Closes the keyboard left open by the text fields before the view model handles
                // the tap.
                HideKeyboard();
                ViewModel.OnFilterButtonClickedAction();
            };
        }

        private void ShowCostCenterList()
        {
            // The callback sets the property rather than the field, so a tapped row is stored and
            // the list is drawn again with the new selection.
            FindViewById<ListView>(Resource.Id.filteredCostCenterList).ShowCostCenters(filteredCostCenterList, costCenterSelected, costCenter => CostCenterSelected = costCenter);
        }
    }
}
