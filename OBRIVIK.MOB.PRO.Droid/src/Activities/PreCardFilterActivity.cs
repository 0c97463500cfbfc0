/*
 * Lets the user pick a search criterion, then either type a vehicle identifier or pick a cost
 * centre, optionally with a card status. The view model pushes lists and selections through the
 * setters. Each setter stores its value and redraws the list it affects. A tap in a list sets the
 * matching property, which redraws the list, and then tells the view model. Typing in the cost
 * centre field sends its text to the view model, which answers through FilteredCostCenterList. The
 * results button asks the view model to search unless IsLoading is true.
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
    /// Search before the card list: by vehicle identifier (criterion 0) or by cost centre, with a
    /// card status in the detail flow.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PreCardFilterActivity : BaseActivity<PreCardFilterViewModel>, IPreCardFilterView
    {
        /// <summary>
        /// The list fields become empty lists when set to null, except costCenterList, which keeps
        /// whatever it is given.
        /// </summary>
        private IList<string> searchCriteriaList = new List<string>();
        /// <summary>
        /// Index into searchCriteriaList; 0 selects search by vehicle identifier, and any other
        /// value selects search by cost centre.
        /// </summary>
        private int searchCriteriaRowSelected;
        /// <summary>
        /// The full list as given. The rows actually shown come from filteredCostCenterList.
        /// </summary>
        private IList<CostCenter> costCenterList;
        private IList<CostCenter> filteredCostCenterList = new List<CostCenter>();
        private CostCenter costCenterSelected;
        private bool showStatusPkr;
        private IList<string> cardStatusList = new List<string>();
        /// <summary>
        /// Index into cardStatusList; this row shows as checked.
        /// </summary>
        private int cardStatusRowSelected;

        #region Inputs

        public string SearchCriteria
        {
            get => FindViewById<TextView>(Resource.Id.searchCriteria).Text;
            set => FindViewById<TextView>(Resource.Id.searchCriteria).Text = value;
        }

        public IList<string> SearchCriteriaList
        {
            get => searchCriteriaList;
            set
            {
                searchCriteriaList = value ?? new List<string>();
                // Redraws both the criteria rows and the visibility of the fields that depend on
                // the criterion.
                ShowSearchCriteria();
            }
        }

        /// <summary>
        /// Criterion 0 shows the identifier field, any other the cost centres (and the status).
        /// </summary>
        public int SearchCriteriaRowSelected
        {
            get => searchCriteriaRowSelected;
            set
            {
                searchCriteriaRowSelected = value;
                ShowSearchCriteria();
            }
        }

        public string VehiclePlaceholder
        {
            get => FindViewById<EditText>(Resource.Id.vehicleIdentifier).Hint;
            set => FindViewById<EditText>(Resource.Id.vehicleIdentifier).Hint = value;
        }

        public string VehicleIdentifier
        {
            get => FindViewById<EditText>(Resource.Id.vehicleIdentifier).Text;
            set => FindViewById<EditText>(Resource.Id.vehicleIdentifier).Text = value;
        }

        public string CostCenterPlaceholder
        {
            get => FindViewById<EditText>(Resource.Id.costCenterSelected).Hint;
            set => FindViewById<EditText>(Resource.Id.costCenterSelected).Hint = value;
        }

        public IList<CostCenter> CostCenterList
        {
            get => costCenterList;
            set
            {
                costCenterList = value;
                // Resets the filtered list to the whole list, so every cost centre shows until
                // text narrows it. A null list leaves costCenterList null and shows no rows.
                FilteredCostCenterList = value;
            }
        }

        public IList<CostCenter> FilteredCostCenterList
        {
            get => filteredCostCenterList;
            set
            {
                filteredCostCenterList = value ?? new List<CostCenter>();
                // Redrawn with the current costCenterSelected, so the check mark survives a new
                // filter result.
                ShowCostCenterList();
            }
        }

        public CostCenter CostCenterSelected
        {
            get => costCenterSelected;
            set
            {
                costCenterSelected = value;
                // Redrawn so the check mark moves to the new cost centre.
                ShowCostCenterList();
            }
        }

        public bool ShowStatusPkr
        {
            get => showStatusPkr;
            set
            {
                showStatusPkr = value;
                // Only changes what is shown when a criterion other than 0 is selected; see
                // ShowSearchCriteria.
                ShowSearchCriteria();
            }
        }

        public IList<string> CardStatusList
        {
            get => cardStatusList;
            set
            {
                cardStatusList = value ?? new List<string>();
                ShowCardStatusList();
            }
        }

        public int CardStatusRowSelected
        {
            get => cardStatusRowSelected;
            set
            {
                cardStatusRowSelected = value;
                ShowCardStatusList();
            }
        }

        public string CardStatusPlaceHolder
        {
            get => FindViewById<TextView>(Resource.Id.cardStatusPlaceHolder).Text;
            set => FindViewById<TextView>(Resource.Id.cardStatusPlaceHolder).Text = value;
        }

        public string SeeResultsButtonsText
        {
            get => FindViewById<Button>(Resource.Id.seeResultsButtonsText).Text;
            set => FindViewById<Button>(Resource.Id.seeResultsButtonsText).Text = value;
        }

        public bool CanFilter
        {
            get => FindViewById<Button>(Resource.Id.seeResultsButtonsText).Enabled;
            // Same button as SeeResultsButtonsText. Enabling it does not depend on IsLoading; the
            // click handler checks that separately.
            set => FindViewById<Button>(Resource.Id.seeResultsButtonsText).Enabled = value;
        }

        public string NoRecordsFound
        {
            get => FindViewById<TextView>(Resource.Id.noRecordsFound).Text;
            set => FindViewById<TextView>(Resource.Id.noRecordsFound).Text = value;
        }

        /// <summary>
        /// The search can't be sent again while one runs.
        /// </summary>
        public bool IsLoading { get; set; }

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_pre_card_filter);
            SetBackButton();
            ViewModel.View = this;

            FindViewById<TextView>(Resource.Id.searchCriteria).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardFilterTitleColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardStatusPlaceHolder).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardFilterTitleColor.ToColor());
            FindViewById<TextView>(Resource.Id.noRecordsFound).SetTextColor(ThemingHelper.CurrentTheme.Colors.entryErrorTextColor.ToColor());
            FindViewById<EditText>(Resource.Id.vehicleIdentifier).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.costCenterSelected).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.costCenterSelected).AddClearButton();
            FindViewById<Button>(Resource.Id.seeResultsButtonsText).Theming();

            // Only the fact of a change is reported; the text stays available through
            // VehicleIdentifier.
            FindViewById<EditText>(Resource.Id.vehicleIdentifier).AfterTextChanged += (s, e) =>
            {
                ViewModel.OnFilterChangedAction();
            };

            // The typed cost centre text is passed along so the view model can narrow the list.
            FindViewById<EditText>(Resource.Id.costCenterSelected).AfterTextChanged += (s, e) =>
            {
                ViewModel.OnFilterCostCenterByStringAction(FindViewById<EditText>(Resource.Id.costCenterSelected).Text);
            };

            // The keyboard's action key only hides the keyboard; it does not start a search.
            FindViewById<EditText>(Resource.Id.vehicleIdentifier).EditorAction += (s, e) =>
            {
                HideKeyboard();
            };

            FindViewById<Button>(Resource.Id.seeResultsButtonsText).Click += (s, e) =>
            {
                // Taps while a search runs are ignored. IsLoading is only read here; its value
                // comes from outside through its setter.
                if (!IsLoading)
                {
                    HideKeyboard();
                    ViewModel.OnFilterButtonClickedAction();
                }
            };
        }

        private void ShowSearchCriteria()
        {
            // The tap handler first sets the property, which redraws with the new check, and then
            // hands the chosen criterion's text to the view model.
            FindViewById<ListView>(Resource.Id.searchCriteriaList).ShowOptions(searchCriteriaList, searchCriteriaRowSelected, index =>
            {
                SearchCriteriaRowSelected = index;
                ViewModel.OnSearchCriteriaSelected(searchCriteriaList[index]);
            });

            // Example: row 0 shows only the identifier field. Row 1 with showStatusPkr false shows
            // the cost centre field and list. Row 1 with showStatusPkr true adds the status title
            // and list.
            var byVehicle = searchCriteriaRowSelected == 0;
            var byStatus = !byVehicle && showStatusPkr;
            FindViewById(Resource.Id.vehicleIdentifier).Visibility = byVehicle ? ViewStates.Visible : ViewStates.Gone;
            FindViewById(Resource.Id.costCenterSelected).Visibility = byVehicle ? ViewStates.Gone : ViewStates.Visible;
            FindViewById(Resource.Id.filteredCostCenterList).Visibility = byVehicle ? ViewStates.Gone : ViewStates.Visible;
            FindViewById(Resource.Id.cardStatusPlaceHolder).Visibility = byStatus ? ViewStates.Visible : ViewStates.Gone;
            FindViewById(Resource.Id.cardStatusList).Visibility = byStatus ? ViewStates.Visible : ViewStates.Gone;
        }

        private void ShowCostCenterList()
        {
            // Picking a cost centre stores it, which redraws the list, and then reports a filter
            // change.
            FindViewById<ListView>(Resource.Id.filteredCostCenterList).ShowCostCenters(filteredCostCenterList, costCenterSelected, costCenter =>
            {
                CostCenterSelected = costCenter;
                ViewModel.OnFilterChangedAction();
            });
        }

        private void ShowCardStatusList()
        {
            FindViewById<ListView>(Resource.Id.cardStatusList).ShowOptions(cardStatusList, cardStatusRowSelected, index =>
            {
                // Same pattern as the other lists: store the index, which redraws, then report the
                // change.
                CardStatusRowSelected = index;
                ViewModel.OnFilterChangedAction();
            });
        }

        #endregion
    }
}
