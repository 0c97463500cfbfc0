/*
 * Shows a themed list of cards with a search field, a results bar (order toggle and counter), a
 * row of active filter tags and a swipe-refresh container. The view model drives the screen
 * through the ICardListView members. It sets the text properties and IsLoading, and it calls
 * ShowCardList and ShowFilters. The activity sends user actions back through view-model delegates:
 * search edits, the order tap, refresh, card taps and the filter menu item. OnCreate must run
 * before any of this, because it links the view model to this view and themes the widgets. A
 * static field holds the latest view model so that the static Cancel can reach it without an
 * activity instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid.Animations;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;
using OBRIVIK.MOB.PRO.Droid;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CardListActivity : BaseActivity<CardListViewModel>, ICardListView
    {
        #region Inputs
        /// <summary>
        /// These text members read and write the widgets directly through FindViewById on every
        /// access. No copy is kept, so they depend on the layout loaded in OnCreate.
        /// </summary>
        public string SearchText
        {
            get => FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Text;
            set => FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Text = value;
        }

        public string SearchPlaceholder
        {
            get => FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Hint;
            set => FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Hint = value;
        }

        public string ResultOrderText
        {
            get => FindViewById<TextView>(Resource.Id.cardListResultOrderTextView).Text;
            set => FindViewById<TextView>(Resource.Id.cardListResultOrderTextView).Text = value;
        }

        private bool resultsAreDescendants;

        /// <summary>
        /// SetProperty only assigns the field, so changing this value does not update or redraw any
        /// view.
        /// </summary>
        public bool ResultsAreDescendants
        {
            get => resultsAreDescendants;
            set
            {
                SetProperty(ref resultsAreDescendants, value);
            }
        }

        public string ResultsCounterText
        {
            get => FindViewById<TextView>(Resource.Id.cardListResultCounterTextView).Text;
            set => FindViewById<TextView>(Resource.Id.cardListResultCounterTextView).Text = value;
        }

        public string NoCardsInAccount { get; set; }

        public string RequestCardsInPlatform { get; set; }

        private bool isLoading;
        /// <summary>
        /// Setting true hides the results bar and the order row at once. Setting false does not
        /// show them again; ShowCardList does that when the list arrives. InvalidateOptionsMenu
        /// makes OnCreateOptionsMenu run again, so the filter menu item follows the new value.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                isLoading = value;
                if (value)
                {
                    FindViewById<LinearLayout>(Resource.Id.cardListResultLinearLayout).Visibility = ViewStates.Gone;
                    FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).Visibility = ViewStates.Gone;
                }

                InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// Read only while the empty-result footer is first built in ShowCardList, and only when
        /// the search text is empty.
        /// </summary>
        public string NoResultsLegend { get; set; }

        #endregion

        #region Outputs
        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.CardList);
            SetBackButton();


            var rootView = FindViewById(Resource.Id.RootView);
            rootView.SetBackgroundColor(Shared.Helpers.ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());

            // Links the view model to this activity so it can set the ICardListView members and
            // call ShowCardList and ShowFilters.
            ViewModel.View = this;
            // Kept in a static field so Cancel can reach the current view model without an
            // activity instance; it holds the last created screen's view model until that screen
            // is destroyed.
            vm = ViewModel;



            #region Filter

            FindViewById<LinearLayout>(Resource.Id.cardListFilterLinearLayout).Background = new ColorDrawable(ThemingHelper.CurrentTheme.Colors.cardListFilterBackgroud.ToColor());

            // When the theme asks for untinted filter buttons, the icon drawable is used as is;
            // otherwise it is tinted with the theme's filter icon colour.
            FindViewById<ImageView>(Resource.Id.cardListFilterImageView).SetImageDrawable(ThemingHelper.CurrentTheme.Settings.UntintedFilterButtons ? ContextCompat.GetDrawable(TicketPro.CurrentActivity, ThemingHelper.CurrentTheme.Images.ListFilterIcon.ToImage()) : ThemingHelper.CurrentTheme.Images.ListFilterIcon.ToImage().GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardListFilterIconColor.ToColor()));

            #endregion

            #region Search

            FindViewById<LinearLayout>(Resource.Id.cardListSearchLinearLayout).Background = new ColorDrawable(ThemingHelper.CurrentTheme.Colors.cardListSearchBackgroundColor.ToColor());

            FindViewById<ImageView>(Resource.Id.cardListSetSearchIconImageView).SetImageDrawable(Resource.Drawable.search_field_magnifier_icon.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardListSearchIconColor.ToColor()));

            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).SetCursorColor(Shared.Helpers.ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());

            // Fires on every edit, including a value assigned through SearchText. The
            // null-conditional call means no filtering happens if the view model has not set
            // FilterSearch.
            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).AfterTextChanged += (s, e) =>
            {
                ViewModel.FilterSearch?.Invoke();
            };

            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).AddClearButton();

            // Any editor action only closes the keyboard, because filtering has already run on
            // each text change.
            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).EditorAction += (s, e) =>
            {
                HideKeyboard();
            };

            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Theming(ThemingHelper.CurrentTheme.Colors.cardListSearchTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 16);

            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).SetHintTextColor(ThemingHelper.CurrentTheme.Colors.cardListSearchHintColor.ToColor());

            // The IME action button reuses the hint as its label, so it reads whatever the hint is
            // at this moment, before the view model sets SearchPlaceholder.
            FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).SetImeActionLabel(FindViewById<EditText>(Resource.Id.cardListSetSearchEditText).Hint, ImeAction.Send);

            // The results bar stays hidden until ShowCardList decides whether to show it.
            FindViewById<LinearLayout>(Resource.Id.cardListResultLinearLayout).Visibility = ViewStates.Gone;

            #endregion

            #region Results

            FindViewById<TextView>(Resource.Id.cardListResultOrderTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardListResultTextColor.ToColor());

            FindViewById<TextView>(Resource.Id.cardListResultCounterTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardListResultTextColor.ToColor());

            FindViewById<ImageView>(Resource.Id.cardListResultArrowImageView).SetImageDrawable(Resource.Drawable.results_down_arrow.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardListResultIconColor.ToColor()));

            FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardListResultBackgroundColor.ToColor());

            FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).Click += (s, e) =>
            {
                ViewModel.OnOrderClickedAction.Invoke();
            };

            // The order row also starts hidden and is shown by ShowCardList.
            FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).Visibility = ViewStates.Gone;

            #endregion

            FindViewById<View>(Resource.Id.cardListResultSectionseparator).SetBackgroundColor(Shared.Helpers.ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());

            FindViewById<ListView>(Resource.Id.cardListViewList).DividerHeight = 0;

            FindViewById<SwipeRefreshLayout>(Resource.Id.CardListSwipeRefreshLayout).SetAction(() =>
            {
                ViewModel.OnRefreshCardList.Invoke();
            });

            // The pull gesture starts disabled, so the refresh action above does not fire until
            // Enabled is set to true.
            FindViewById<SwipeRefreshLayout>(Resource.Id.CardListSwipeRefreshLayout).Enabled = false;
        }

        /// <summary>
        /// Built once, on the first empty result, and then reused. It is removed from the list at
        /// the start of each ShowCardList call.
        /// </summary>
        LinearLayout searchFailFooterLinearLayout;

        /// <summary>
        /// Rebuilds the list by replacing the adapter on every call. The results bar and order row
        /// are then shown unless IsLoading is true. An empty list hides both bars again and adds
        /// the "no results" footer. For example, an empty list while not loading sets the results
        /// bar to Visible, then to Gone, and finally attaches the footer.
        /// </summary>
        public void ShowCardList(IList<Card> cardList, bool accountHasCards)
        {
            // Removing first keeps the footer from being added twice when ShowCardList runs again.
            FindViewById<ListView>(Resource.Id.cardListViewList).RemoveFooterView(searchFailFooterLinearLayout);

            // The adapter receives the view model's card-click callback, so card taps go straight
            // to the view model.
            FindViewById<ListView>(Resource.Id.cardListViewList).Adapter = new CardListAdapter(cardList, ViewModel.OnCardClickedAction);

            #region SearchFail

            FindViewById<LinearLayout>(Resource.Id.cardListResultLinearLayout).Visibility = IsLoading ? ViewStates.Gone : ViewStates.Visible;

            FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).Visibility = IsLoading ? ViewStates.Gone : ViewStates.Visible;

            if (!cardList.Any())
            {
                FindViewById<LinearLayout>(Resource.Id.cardListResultLinearLayout).Visibility = ViewStates.Gone;
                // The footer's content is fixed when it is first built. Whether the explanation
                // line appears depends on SearchText at the first empty result. Later changes to
                // NoResultsLegend or to the search text do not change the footer.
                if (searchFailFooterLinearLayout == null)
                {
                    searchFailFooterLinearLayout = new LinearLayout(this)
                    {
                        LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1f),
                        Orientation = Android.Widget.Orientation.Vertical
                    };

                    searchFailFooterLinearLayout.SetGravity(GravityFlags.CenterHorizontal);

                    searchFailFooterLinearLayout.SetPadding(0, 35.DpToPx(), 0, 0);


                    ImageView searchFailImageView = new ImageView(this)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(137.DpToPx(), 137.DpToPx()),
                        Background = ContextCompat.GetDrawable(this, ThemingHelper.CurrentTheme.Images.NoResults.ToImage())
                    };



                    TextView searchFailedTextView = new TextView(this)
                    {
                        LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1f),
                        Text = AppResources.NoSearchResults,
                        Gravity = GravityFlags.Center
                    };

                    searchFailedTextView.SetPadding(16.DpToPx(), 32.DpToPx(), 16.DpToPx(), 16.DpToPx());

                    searchFailedTextView.Theming(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.AlternateFont.ToFont(), 25);

                    searchFailFooterLinearLayout.AddView(searchFailImageView);
                    searchFailFooterLinearLayout.AddView(searchFailedTextView);

                    // The explanation is added only when there is no query, meaning the list is
                    // empty without any search applied.
                    if (String.IsNullOrEmpty(SearchText))
                    {
                        TextView searchFailedExplanationTextView = new TextView(this)
                        {
                            LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1f),
                            Text = NoResultsLegend,
                            Gravity = GravityFlags.Center
                        };

                        searchFailedExplanationTextView.SetPadding(16.DpToPx(), 10.DpToPx(), 16.DpToPx(), 16.DpToPx());

                        searchFailedExplanationTextView.Theming(ThemingHelper.CurrentTheme.Colors.Base.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 18);

                        searchFailFooterLinearLayout.AddView(searchFailedExplanationTextView);
                    }

                }


                // Attached after the new adapter is set, below the (empty) list. The order row is
                // hidden because there is nothing to sort.
                FindViewById<ListView>(Resource.Id.cardListViewList).AddFooterView(searchFailFooterLinearLayout);
                FindViewById<LinearLayout>(Resource.Id.cardListResultOrderBy).Visibility = ViewStates.Gone;
            }

            #endregion
        }

        /// <summary>
        /// A null list is ignored, leaving the previous tags and visibility as they were. Otherwise
        /// the tag row is cleared and one rounded chip showing filter.Value is built per filter.
        /// The section is visible only when there is at least one filter and loading has finished.
        /// For example, two filters while IsLoading is true still build two chips, but the section
        /// stays Gone.
        /// </summary>
        public void ShowFilters(IList<TagFilter> filterList)
        {
            if (filterList != null)
            {
                #region Filter tags

                FindViewById<LinearLayout>(Resource.Id.cardListFilterTagLinearLayout).RemoveAllViews();

                foreach (var filter in filterList)
                {
                    LinearLayout filterLinearLayout = new LinearLayout(this)
                    {
                        LayoutParameters = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                        {
                            LeftMargin = 10.DpToPx()
                        },
                        Background = ContextCompat.GetDrawable(this, Resource.Drawable.rounded_rectangle)
                    };

                    // A one-state ColorStateList for the enabled state. It tints the
                    // rounded-rectangle background with the theme's tag colour.
                    int[][] states = new int[][]
                    {
                        new int[] { Android.Resource.Attribute.StateEnabled }
                    };

                    int[] colors = new int[] { (int)ThemingHelper.CurrentTheme.Colors.cardListFilterTagBackground.ToColor() };

                    filterLinearLayout.BackgroundTintList = new Android.Content.Res.ColorStateList(states, colors);

                    filterLinearLayout.SetGravity(GravityFlags.CenterVertical);

                    TextView tagTextView = new TextView(this)
                    {
                        LayoutParameters = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                        {
                            TopMargin = 5.DpToPx(),
                            BottomMargin = 5.DpToPx(),
                            LeftMargin = 10.DpToPx(),
                            RightMargin = 5.DpToPx()
                        },
                        Text = filter.Value
                    };

                    tagTextView.SetTextSize(ComplexUnitType.Sp, 13);

                    tagTextView.SetTextColor(ThemingHelper.CurrentTheme.Colors.cardListFilterTagTextColor.ToColor());

                    filterLinearLayout.AddView(tagTextView);

                    FindViewById<LinearLayout>(Resource.Id.cardListFilterTagLinearLayout).AddView(filterLinearLayout);
                }
                #endregion

                FindViewById<LinearLayout>(Resource.Id.cardListFilterLinearLayout).Visibility = filterList.Any() && !IsLoading ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// Plain assignment with no equality check and no change notification.
        /// </summary>
        private static void SetProperty<V>(ref V prop, V value)
        {
            prop = value;
        }

        /// <summary>
        /// Shared by all instances. It points to the view model of the most recently created
        /// screen.
        /// </summary>
        static CardListViewModel vm;
        /// <summary>
        /// Static entry point that cancels work in the current view model. It does nothing when no
        /// screen has set the field, or after that screen was destroyed.
        /// </summary>
        public static void Cancel()
        {
            if (vm is not null)
                vm.Cancel();
        }

        /// <summary>
        /// The field is cleared only if it still holds this screen's view model. An older screen
        /// destroyed later therefore cannot clear a newer screen's reference.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (vm == ViewModel)
                vm = null;
        }
        #endregion

        /// <summary>
        /// The filter item is hidden while the cards load.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_card_list, menu);
            menu.FindItem(Resource.Id.ihm_filter).SetVisible(!IsLoading);
            return true;
        }

        /// <summary>
        /// Only the filter item is handled here, and it returns true to mark the event as consumed.
        /// Every other item goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item is not null)
            {
                if (item.ItemId == Resource.Id.ihm_filter)
                {
                    ViewModel.GoToFilterCardAction.Invoke();
                    return true;
                }
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
