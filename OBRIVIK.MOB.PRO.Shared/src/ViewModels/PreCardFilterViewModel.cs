/*
 * Drives the card search filter, which finds cards either by one vehicle identifier or by cost
 * center plus card status. OnViewLoaded reads the account, the account flow and a changed flag
 * from the caller, then the first load sets up the pickers. Choosing a criterion resets the filter
 * and may fetch cost centers, and ValidateFilterSelected decides whether the filter button is
 * enabled. Pressing the button copies the view's inputs into cardFilter. With an identifier, a
 * one-card lookup opens the card detail directly; otherwise the filter goes to the card list
 * screen. The flow is kept in the static CardListViewModel.NextFlow, which later navigation reads.
 */
using System;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class PreCardFilterViewModel : BaseViewModel
    {
        #region Attributes, Properties and Constructors

        /// <summary>
        /// Set from the caller's PARAM_HAS_CHANGED value and handed back to the home screen on back
        /// navigation.
        /// </summary>
        public bool hasChanged;

        /// <summary>
        /// Guards the one-time view setup, so later calls to OnViewLoaded keep the user's current
        /// selections.
        /// </summary>
        private bool isLoaded;
        private readonly Tuple<ushort, string> EVENT_APPLY_FILTER = new Tuple<ushort, string>(1, "ApplyFilter");
        private readonly Tuple<ushort, string> EVENT_CLOSE = new Tuple<ushort, string>(2, "CloseFilter");
        private readonly Tuple<ushort, string> EVENT_CARD_SELECTED = new Tuple<ushort, string>(2, "CardSelected");

        private Account account;
        /// <summary>
        /// Full cost center list from the last successful fetch. Text filtering narrows from this
        /// copy, not from the view's list.
        /// </summary>
        private IList<CostCenter> allCostCenterList;
        /// <summary>
        /// Filter being built. ResetFilters replaces it, and it is filled from the view only when
        /// the button is pressed.
        /// </summary>
        private CardFilter cardFilter;

        public IPreCardFilterView View { get; set; }
        public Action<string> OnSearchCriteriaSelected { get; set; }
        public Action<string> OnFilterCostCenterByStringAction { get; private set; }
        public Action OnFilterButtonClickedAction { get; private set; }
        public Action OnFilterChangedAction { get; private set; }

        /// <summary>
        /// Row 0 is the vehicle identifier criterion; OnViewLoaded appends a second row according
        /// to the account flow.
        /// </summary>
        private List<string> searchCriteriaList = new List<string> { AppResources.CardFilterVehicleIdentifier };
        /// <summary>
        /// Status picker row indexes map to these strings, and FillFilterAndGetCards copies the
        /// chosen string into the filter.
        /// </summary>
        private List<string> cardStatusList = new List<string> { AppResources.CardStatusActiveItemList, AppResources.CardStatusBloquedItemList, AppResources.CardStatusCancelledItemList, AppResources.CardStatusInactiveItemList };

        public PreCardFilterViewModel()
        {
            OnFilterButtonClickedAction = async () =>
            {
                await FillFilterAndGetCards();
            };

            OnSearchCriteriaSelected = async (string item) =>
            {
                await ValidateCriteriaSelected(item);
            };

            OnFilterCostCenterByStringAction = filter =>
            {
                // Empty text restores the full list; otherwise names are matched
                // case-insensitively with contains.
                View.FilteredCostCenterList = (!string.IsNullOrEmpty(filter)) ? allCostCenterList.Where(x => x.Name.ToUpper().Contains(filter.ToUpper())).ToList() : allCostCenterList;
            };

            OnFilterChangedAction = () =>
            {
                ValidateFilterSelected();
            };

        }

        #endregion

        #region Methods
        /// <summary>
        /// Each criterion change discards earlier inputs. For any row other than 0, cost centers
        /// are fetched when the view's list is null, empty, or starts with a null entry.
        /// </summary>
        private async Task ValidateCriteriaSelected(string item)
        {
            ResetFilters();
            View.CanFilter = false;

            if (View.SearchCriteriaRowSelected != 0 && View.CostCenterList?.FirstOrDefault() == null)
            {
                await LoadCostCenterListAsync();
            }
        }

        void ResetFilters()
        {
            cardFilter = new CardFilter();
            View.NoRecordsFound = string.Empty;
            // The ?? fallbacks keep the view from receiving null after a reset.
            View.CostCenterSelected = cardFilter.CostCenter ?? new CostCenter();
            View.VehicleIdentifier = cardFilter.Identifier ?? string.Empty;
            View.CanFilter = false;
        }
        /// <summary>
        /// Row 0 needs a non-empty identifier. The other criterion needs a cost center with a name
        /// and a status row of 0 or more.
        /// </summary>
        void ValidateFilterSelected()
        {
            View.NoRecordsFound = string.Empty;
            if (View.SearchCriteriaRowSelected == 0)
            {
                View.CanFilter = !string.IsNullOrEmpty(View.VehicleIdentifier);
            }
            else
            {
                View.CanFilter = !string.IsNullOrEmpty(View.CostCenterSelected?.Name) &&
                    View.CardStatusRowSelected >= 0;
            }
        }

        #endregion

        #region Base override methods

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            if (parameters != null)
            {
                // Only a bool value is taken; anything else leaves hasChanged as it was.
                if (parameters.TryGetValue(CardListViewModel.PARAM_HAS_CHANGED, out object filterChanged) && filterChanged is bool hasChanged)
                {
                    this.hasChanged = hasChanged;
                }

                if (parameters.TryGetValue(CardListViewModel.PARAM_ACCOUNT, out object rawAccount))
                {
                    // The raw parameter is converted through ToJson and ToObject into an Account,
                    // whatever type the caller passed.
                    account = rawAccount.ToJson().ToObject<Account>();
                }

                if (parameters.TryGetValue(CardListViewModel.ACCOUNT_FLOW, out object accountFlow))
                {
                    // Stored statically so that CardListViewModel and later screens read the same
                    // flow. The status picker is shown only in the Detail flow, and AssignBalance
                    // gets a criterion label for cost center alone.
                    CardListViewModel.NextFlow = accountFlow.ToEnum<AccountFlow>();
                    View.ShowStatusPkr = CardListViewModel.NextFlow == AccountFlow.Detail;
                    searchCriteriaList.Add(CardListViewModel.NextFlow == AccountFlow.AssignBalance ? AppResources.CardFilterCostCenterPlaceholder : AppResources.CardFilterStatusAndCostCenter);
                }
            }

            if (!isLoaded)
            {
                isLoaded = true;
                View.CanFilter = false;
                View.Title = AppResources.CardFilterTitle;
                View.VehiclePlaceholder = AppResources.CardFilterVehicleIdentifier;
                View.CostCenterPlaceholder = AppResources.CardFilterCostCenterPlaceholder;
                View.CostCenterSelected = null;
                View.SearchCriteria = AppResources.CardFilterSearchCriteria;
                View.SearchCriteriaList = searchCriteriaList;
                View.SearchCriteriaRowSelected = 0;
                View.CardStatusPlaceHolder = "Estatus";
                View.CardStatusList = cardStatusList;
                View.CardStatusRowSelected = 0;
                View.SeeResultsButtonsText = AppResources.CardFilterSeeResults;
                ResetFilters();
            }
        }

        /// <summary>
        /// For any failure other than NoInternet, the error is shown and the screen pops back to
        /// the card list.
        /// </summary>
        async Task LoadCostCenterListAsync()
        {
            var attempt = await App.Instance.ServiceLocator.Get<IAccountApiService>().GetCostCenterListAsync(account, CancellationTokenSource, true);
            if (attempt.Status == AttemptResult.NoInternet)
            {
                ShowNoInternetInfo();
            }
            else if (attempt.Status == AttemptResult.Ok)
            {
                allCostCenterList = new List<CostCenter>(attempt.Result);
                View.CostCenterList = attempt.Result;
                // Reapplies the current filter's cost center, which is whatever the last reset
                // left.
                View.CostCenterSelected = cardFilter.CostCenter;
            }
            else
            {
                await App.Instance.ServiceLocator.Get<IHudService>().ShowAlertAsync(attempt.Error);
                await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<CardListViewModel>();
            }
        }

        async Task FillFilterAndGetCards()
        {
            // An empty identifier becomes null, so the cost center path below is taken.
            cardFilter.Identifier = View.VehicleIdentifier == string.Empty ? null : View.VehicleIdentifier;
            // A negative status row means no status is set on the filter.
            cardFilter.Status = View.CardStatusRowSelected >= 0 ? cardStatusList[View.CardStatusRowSelected] : null;
            cardFilter.CostCenter = View.CostCenterSelected ?? new CostCenter();

            if (!string.IsNullOrEmpty(cardFilter.Identifier))
            {
                await SearchSingleCard();
            }
            else
            {
                await App.Instance.ServiceLocator.Get<INavigationService>().PushAsync<CardListViewModel>(new Dictionary<string, object> {
                { CardListViewModel.PARAM_ACCOUNT, account },
                { CardListViewModel.ACCOUNT_FLOW, CardListViewModel.NextFlow },
                { CardListViewModel.PARAM_FILTER, cardFilter }
            });
            }

            // Logged after either path finishes, including a single-card lookup that found
            // nothing.
            TrackEvent(EVENT_APPLY_FILTER);
        }

        public async Task SearchSingleCard()
        {
            View.IsLoading = true;
            View.NoRecordsFound = string.Empty;
            // The request is built from the account and the current filter, with one page of
            // paging. Only the first returned card is examined.
            var request = new GetCardListRequest(account, cardFilter)
            {
                Paging = new PagingDTO(0, 1, 0, false)
            };
            var attempt = await App.Instance.ServiceLocator.Get<ICardApiService>().GetListAsync(request, CancellationTokenSource, true);

            if (attempt.Status == AttemptResult.NoInternet)
            {
                ShowNoInternetInfo();
            }
            else if (attempt.Status == AttemptResult.Ok)
            {
                if (attempt.Result.CardList?.Count > 0)
                {
                    var cardDTO = attempt.Result.CardList?.FirstOrDefault();
                    // A card is accepted only if its IdentifierNumber equals the typed identifier
                    // exactly, as a case-sensitive string comparison.
                    if (cardDTO!= null && cardDTO.IdentifierNumber == cardFilter.Identifier)
                    {
                        var card = new Card(cardDTO);
                        // Because && binds tighter than ||, the Detail flow opens any matched
                        // card. The AssignBalance flow opens only cards whose status is Ok, and
                        // all other cases show NoIdentifierFound.
                        if (card.Status == CardStatus.Ok && CardListViewModel.NextFlow == AccountFlow.AssignBalance || CardListViewModel.NextFlow == AccountFlow.Detail)
                        {
                            await App.Instance.NavigationService.PushAsync<CardDetailViewModel>(new Dictionary<string, object>
                            {
                                { CardListViewModel.PARAM_CARD, card },
                                { CardListViewModel.ACCOUNT_FLOW, CardListViewModel.NextFlow },
                                { CardListViewModel.PARAM_ACCOUNT,account }
                            });

                            TrackEvent(EVENT_CARD_SELECTED);
                        }
                        else
                        {
                            View.NoRecordsFound = AppResources.NoIdentifierFound;
                            View.CanFilter = false;
                        }
                    }
                    else
                    {
                        // A mismatched first card and an empty result both show the no-records
                        // text and disable the button until the inputs change.
                        View.NoRecordsFound = AppResources.CardFilterNoRecordsFound;
                        View.CanFilter = false;
                    }
                }
                else
                {
                    View.NoRecordsFound = AppResources.CardFilterNoRecordsFound;
                    View.CanFilter = false;
                }
            }
            else if (attempt.Status == AttemptResult.Error)
            {
                // If the user accepts the server error prompt, the search runs again recursively
                // with the same filter. The nested call clears IsLoading itself before this one
                // does.
                if (await App.Instance.ServiceLocator.Get<IHudService>().ShowServerError())
                {
                    await SearchSingleCard();
                }
            }
            View.IsLoading = false;
        }

        public override async Task OnBackAsync()
        {
           // Returns to the home screen, passing PARAM_HAS_CHANGED only when it is true and no
           // parameters otherwise.
           await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<HomeViewModel>(hasChanged ? new Dictionary<string, object> { { CardListViewModel.PARAM_HAS_CHANGED, hasChanged } } : null);
        }

        #endregion
    }
}
