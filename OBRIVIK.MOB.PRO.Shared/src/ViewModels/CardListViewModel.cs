/*
 * Loads an account's cards from the card API in pages of 250 and shows them in an ICardListView,
 * sorted, filtered by status, and searchable by text. OnViewLoaded reads the navigation parameters
 * (flow, sort index, account, filter, has-changed flag) and decides whether to reload or only
 * re-sort. LoadCardList fetches page 0 and shows it. ValidateResponse then fetches the remaining
 * pages one at a time through InternalGetListAsync, which appends each page to CardList and
 * redraws. ApplyOrder filters by status and sorts, and every redraw goes through it. The cancel
 * flag and progressInfoClose are shared by the paging loop, Cancel and OnBackAsync.
 */
namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using OBRIVIK.MOB.PRO.Shared.Helpers;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;
    using OBRIVIK.MOB.PRO.Shared.Models.Request;
    using OBRIVIK.MOB.PRO.Shared.Models.Response;
    using OBRIVIK.MOB.PRO.Shared.Services;
    using OBRIVIK.MOB.PRO.Shared.Views;

    public class CardListViewModel : BaseViewModel 
    {
        /// <summary>
        /// Keys for the parameter dictionaries passed with PushAsync and PopAsync and read back in
        /// OnViewLoaded.
        /// </summary>
        public static readonly string PARAM_ACCOUNT = "account";

        public static readonly string PARAM_CARD = "card";

        public static readonly string PARAM_FILTER = "filter";

        public static readonly string ACCOUNT_FLOW = "account_flow";

        public static readonly string PARAM_COST_CENTER = "cost_center";

        public static readonly string PARAM_HAS_CHANGED = "has_changed";

        public static readonly string PARAM_FROM_LIST = "from_list";

        /// <summary>
        /// Page size of every list request: page 0 is fetched first, and pages 1 to n after it.
        /// </summary>
        private const int RECORDS_PER_PAGE = 250;

        /// <summary>
        /// Limit checked in the catch block of InternalGetListAsync before a failed page is
        /// retried.
        /// </summary>
        private const int MAX_ATTEMPTS = 5;

        /// <summary>
        /// Static, so the value is shared by every instance and kept across navigations. Any value
        /// other than Detail hides cards whose status is not Ok and leaves out the status tag.
        /// </summary>
        public static AccountFlow NextFlow = AccountFlow.Detail;

        /// <summary>
        /// Id and name pairs passed to TrackEvent.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_GO_TO_CARD_FILTER = new Tuple<ushort, string>(1, "GoToCardFilter");

        private readonly Tuple<ushort, string> EVENT_CARD_SELECTED = new Tuple<ushort, string>(2, "CardSelected");

        private Account account;

        private bool isInitialized;

        /// <summary>
        /// Set when the sort spinner returns an index, and reset at the start of each OnViewLoaded
        /// call.
        /// </summary>
        private bool onlyOrdering;

        private IList<CostCenter> CostCenterList;

        /// <summary>
        /// Active filter, sent with every list request and turned into tags. It is replaced only
        /// when a different filter comes back through navigation. ApplyOrder reads its Status
        /// without a null check.
        /// </summary>
        private CardFilter cardFilter;

        /// <summary>
        /// Its int value is the index into orderCardListArray and is also sent to the spinner as
        /// the selected index.
        /// </summary>
        private OrderCardListBy orderCardList;

        /// <summary>
        /// Label order matches the OrderCardListBy cases mapped in ApplyOrder, indices 0 to 4.
        /// </summary>
        private readonly string[] orderCardListArray;

        /// <summary>
        /// Cost centers are taken from the first page only on the first load. Later pages rebuild
        /// them in InternalGetListAsync.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// Kept so OnBackAsync can hand PARAM_HAS_CHANGED back to the previous page.
        /// </summary>
        private bool hasChanged;

        /// <summary>
        /// Read by the paging loop to stop fetching. Set by Cancel and cleared by LoadCardList.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// Closer for the progress info currently shown by IHudService.ShowInfo. Each page replaces
        /// it with a new one.
        /// </summary>
        private Action progressInfoClose;

        /// <summary>
        /// Filter from the most recent PARAM_FILTER parameter, compared with cardFilter to decide
        /// on a reload.
        /// </summary>
        private CardFilter newFilter;

        /// <summary>
        /// List that paging appends to. Each load creates a new list, and its reference acts as a
        /// token: a paging call whose list is not the current one stops.
        /// </summary>
        private IList<Card> CardList;

        /// <summary>
        /// Cards after the status filter. ApplyOrder overwrites it with the result of
        /// ApplyStatusFilter, so it can be the same list as CardList or a filtered copy.
        /// </summary>
        private IList<Card> AllCards;

        public ICardListView View { get; set; }

        /// <summary>
        /// Assigned on the first OnViewLoaded call, and runs FilterByString.
        /// </summary>
        public Action FilterSearch { get; set; }

        public Action<Card> OnCardClickedAction { get; private set; }

        public Action GoToFilterCardAction { get; private set; }

        public Action OnOrderClickedAction { get; private set; }

        public Action<TagFilter> OnRemoveTag { get; private set; }

        public Action OnRefreshCardList { get; private set; }

        public CardListViewModel()
        {
            App.Instance.NeedShowRateModal = true;
            // The order here must match the enum values, since the enum is cast to an index both
            // here and in ApplyOrder.
            this.orderCardListArray = new[] { 
                AppResources.OrderCardListByBalanceAscendant, 
                AppResources.OrderCardListByBalanceDescendant, 
                AppResources.OrderCardListByIdentifier, 
                AppResources.OrderCardListByCardNumber, 
                AppResources.OrderCardListByPlate 
            };

            this.OnCardClickedAction = async (Card card) => await OnCardTapped(card);
            this.GoToFilterCardAction = async () => await GotoCardFilter();
            // The chosen index comes back to OnViewLoaded as SpinnerViewModel.PARAM_INDEX.
            this.OnOrderClickedAction = async () => 
                await App.Instance.NavigationService.PushAsync<SpinnerViewModel>(
                new Dictionary<string, object> {
                    { SpinnerViewModel.PARAM_LIST, this.orderCardListArray.ToList() },
                    { SpinnerViewModel.PARAM_INDEX, (int)this.orderCardList },
                    { SpinnerViewModel.PARAM_TITLE, ThemingHelper.GetText("OrderCardListTitle") },
                    { SpinnerViewModel.PARAM_DESCRIPTION, AppResources.OrderCardListDescription },
                    { SpinnerViewModel.PARAM_BUTTON_TEXT, AppResources.OrderCardListButtonText }});
            // TagFilter property names come from nameof in GetFilterTags, so the reflection lookup
            // finds the matching CardFilter property and sets it to null. The tags are then
            // redrawn and the list is reloaded from the server.
            this.OnRemoveTag = async (item) => 
            {
                this.cardFilter.GetType().GetProperty(item.PropertyName).SetValue(this.cardFilter, null);
                View.ShowFilters(GetFilterTags());
                await LoadCardList();
            };
            // The search text is cleared only after the reload finishes.
            this.OnRefreshCardList = async () => 
            {
                View.ShowFilters(GetFilterTags());
                await LoadCardList();
                View.SearchText = string.Empty;
            };
            this.cancel = false;
        }

        /// <summary>
        /// The cost center list passed here comes from the cards loaded so far. The edited filter
        /// returns through OnViewLoaded as PARAM_FILTER.
        /// </summary>
        private async Task GotoCardFilter()
        {
            await App.Instance.NavigationService.PushAsync<CardFilterViewModel>(
                new Dictionary<string, object> { 
                    { PARAM_FILTER, this.cardFilter }, 
                    { PARAM_ACCOUNT, this.account }, 
                    { PARAM_COST_CENTER, this.CostCenterList }});
            TrackEvent(EVENT_GO_TO_CARD_FILTER);
        }

        /// <summary>
        /// Taps are ignored while View.IsLoading is true, which stays true until every page has
        /// arrived.
        /// </summary>
        private async Task OnCardTapped(Card card)
        {
            if (!View.IsLoading)
            {
                await App.Instance.NavigationService.PushAsync<CardDetailViewModel>(
                    new Dictionary<string, object> { 
                    { CardFilterViewModel.PARAM_CARD, card }, 
                    { ACCOUNT_FLOW, NextFlow }, 
                    { PARAM_ACCOUNT, this.account }, 
                    { PARAM_FROM_LIST, true }});
                TrackEvent(EVENT_CARD_SELECTED);
            }
        }

        /// <summary>
        /// Parameters are handled in a fixed order: flow, sort index, account, filter, then the
        /// reload decisions, which depend on the values set before them.
        /// </summary>
        public override async void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            this.onlyOrdering = false;
            if (!isInitialized)
            {
                // Turns true once, so the view setup and the FilterSearch assignment run only on
                // the first call.
                this.isInitialized = !this.isInitialized;
                View.Title = ThemingHelper.GetText("CardListTitle");
                View.SearchText = string.Empty;
                View.SearchPlaceholder = AppResources.CardListSearch;
                View.ResultOrderText = this.orderCardListArray.First();
                View.ResultsAreDescendants = true;
                View.ResultsCounterText = string.Empty;
                View.NoCardsInAccount = AppResources.CardDetailNoCards;
                View.RequestCardsInPlatform = AppResources.CardDetailRequestCardsInPlatform;
                this.FilterSearch = new Action(() => 
                {
                	FilterByString();
                });
            }

            if (parameters != null)
            {
                if (parameters.TryGetValue(ACCOUNT_FLOW, out object accountFlow))
                {
                    // Changing the flow only updates the title here. The shown list is filtered by
                    // the new flow on its next redraw.
                    NextFlow = accountFlow.ToEnum<AccountFlow>();
                    this.View.Title = NextFlow == AccountFlow.AssignBalance ? AppResources.CardListTitleSelectCard :
                        ThemingHelper.GetText("CardListTitle");
                }

                if (parameters.TryGetValue(SpinnerViewModel.PARAM_INDEX, out object orderIndex))
                {
                    // The index is turned into an int through JSON and then cast to the enum. The
                    // list is re-sorted locally without any request.
                    this.orderCardList = (OrderCardListBy)orderIndex.ToJson().ToObject<int>();
                    this.OrderList();
                    // After a reorder, the filter and has-changed branches below skip reloading
                    // from the server on this call.
                    this.onlyOrdering = true;
                }

                if (parameters.TryGetValue(PARAM_ACCOUNT, out object account))
                {
                    this.account = account.ToJson().ToObject<Account>();
                }

                if (parameters.TryGetValue(PARAM_FILTER, out object filter))
                {
                    this.newFilter = filter.ToJson().ToObject<CardFilter>();
                }

                // Reloads only when the filter differs and this call is not just a re-sort. A null
                // new filter becomes an empty CardFilter.
                if (cardFilter.HasChanged(newFilter) && !this.onlyOrdering)
                {
                    this.cardFilter = this.newFilter ?? new CardFilter();
                    View.ShowFilters(GetFilterTags());
                    await LoadCardList();
                }
                // Runs only when the flag is present, is a bool, and is true. The load is skipped
                // during a re-sort, but the tags and search text are still reset.
                if (parameters.TryGetValue(PARAM_HAS_CHANGED, out object hasChanged) && hasChanged is bool _hasChanged && _hasChanged)
                {
                    View.ShowFilters(GetFilterTags());
                    if (!this.onlyOrdering)
                    {
                        await LoadCardList();
                    }
                    View.SearchText = string.Empty;
                    this.hasChanged = _hasChanged;
                }
            }
        }

        /// <summary>
        /// Matches name and plate ignoring case and card number with case, and treats a null name
        /// or plate as no match. For example, the search "ab" matches the name "LAB" and the plate
        /// "xAb1". Outside the Detail flow, only cards with Ok status stay.
        /// </summary>
        private void FilterByString()
        {
            this.View.NoResultsLegend = string.Empty;
            var cardList = ApplyOrder()?.Where(x => (x.Name?.ToUpper().Contains(View.SearchText.ToUpper()) ?? false) ||
                    x.Number.Contains(View.SearchText) || (x.Plate?.ToUpper().Contains(View.SearchText.ToUpper()) ?? false)).ToList();
            if (NextFlow != AccountFlow.Detail)
            {
                cardList = cardList?.Where(x => x.Status == CardStatus.Ok).ToList();
            }
            // The second argument is whether AllCards holds any card at all, separate from how
            // many matched the search.
            View.ShowCardList(cardList, AllCards.Any());
            View.ResultsCounterText = string.Format(AppResources.CardListFilteredResults, cardList?.Count ?? 0);
        }

        /// <summary>
        /// Fetches page 0 and shows it, then waits for ValidateResponse, so the call returns only
        /// after all pages are handled.
        /// </summary>
        public async Task LoadCardList()
        {
            // A new load runs whatever an earlier push cancelled.
            this.cancel = false;
            this.View.IsLoading = true;
            var request = new GetCardListRequest(this.account, this.cardFilter)
            {
                Paging = new PagingDTO(0, RECORDS_PER_PAGE, 0, false)
            };
            // The first-page request passes true as its last argument; the later page requests
            // pass false.
            Attempt<GetCardListResponse> attempt = await App.Instance.ServiceLocator.Get<ICardApiService>().GetListAsync(request, CancellationTokenSource, true);
            switch (attempt.Status)
            {
                case AttemptResult.Ok:
                    // A fresh list object, so any paging loop still holding the old list stops at
                    // its reference check.
                    List<Card> cards = new List<Card>();
                    foreach (var item in attempt.Result.CardList)
                    {
                        cards.Add(new Card(item));
                    }
                    this.CardList = cards;
                    AllCards = this.CardList;
                    var orderedCardList = this.ApplyOrder();
                    if (this.firstTime)
                    {
                        this.firstTime = false;
                        // Cost centers are made distinct by Identifier.
                        this.CostCenterList = orderedCardList.Select(x => x.CostCenter)
                                                .DistinctBy(y => y.Identifier)
                                                .ToList();
                    }
                    View.NoResultsLegend = AppResources.NoSearchResultsLegend;
                    if (NextFlow != AccountFlow.Detail)
                     {
                        orderedCardList = orderedCardList.Where(x => x.Status == CardStatus.Ok).ToList();
                        View.NoResultsLegend = AppResources.NoActiveSearchResultsLegend;
                     }
                    // Example: 600 total records against a page size of 250 keeps IsLoading true,
                    // because more pages follow.
                    View.IsLoading = attempt.Result.Paging.TotalRecords > request.Paging.PageRecords;
                    View.ShowCardList(orderedCardList, AllCards.Any());
                    View.ResultsCounterText = string.Format(AppResources.CardListFilteredResults, orderedCardList.Count);
                    await ValidateResponse(request ,attempt.Result);
                    break;
                // A cancelled first page leaves the screen and goes back to the account list.
                case AttemptResult.Canceled:
                    await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<AccountListViewModel>();
                    break;
                case AttemptResult.NoInternet:
                    ShowNoInternetInfo();
                    break;
                case AttemptResult.Error:
                    // If the server-error dialog returns true, the whole load is retried;
                    // otherwise the app navigates back to home.
                    if (await App.Instance.ServiceLocator.Get<IHudService>().ShowServerError())
                        await LoadCardList();
                    else
                        await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<HomeViewModel>();
                    break;
            }
        }

        /// <summary>
        /// Pages needed is a ceiling division. Example: 600 total and 250 per page gives 350
        /// remaining, 350 / 250 = 1, plus 1 for the remainder of 100, so pages 1 and 2 are fetched.
        /// The first progress value is 250 * 100 / 600 = 41, using integer division.
        /// </summary>
        private async Task ValidateResponse(GetCardListRequest request, GetCardListResponse response)
        {
            if (response.Paging.TotalRecords > request.Paging.PageRecords)
            {
                int recordsToSearch = response.Paging.TotalRecords - request.Paging.PageRecords;
                int pages = recordsToSearch / request.Paging.PageRecords;
                pages += (recordsToSearch % request.Paging.PageRecords) != 0 ? 1 : 0;
                string percentage = string.Format(AppResources.ShowingCardPercent,
                                                  this.CardList.Count * 100 / response.Paging.TotalRecords,
                                                  response.Paging.TotalRecords);
                this.progressInfoClose = App.Instance.ServiceLocator.Get<IHudService>().ShowInfo(percentage);
                // Pages are fetched one after another, each appended to CardList in order, until a
                // newer load replaces CardList.
                var cardList = this.CardList;
                // Each page is awaited before the next one. After a cancel or a newer load, the
                // remaining calls return at once.
                for (int page = 1; page <= pages; page++)
                {
                    await InternalGetListAsync(cardList, request.Paging.PageRecords, page);
                }
                // Closes the info left by the last page, which by then shows 100 percent.
                this.progressInfoClose?.Invoke();
            }
        }

        /// <summary>
        /// Each page is tried with attempt values 1 to 6, so at most six calls. After the last
        /// failure later pages are not asked for, the cards held are shown and the user is told.
        /// </summary>
        private async Task InternalGetListAsync(IList<Card> cardList, int perPage, int page, int attempt = 1)
        {
            try
            {
                // Checked before sending, so a cancelled or replaced load makes no further
                // request.
                if (cancel || cardList != this.CardList)
                {
                    return;
                }

                var request = new GetCardListRequest(this.account, this.cardFilter)
                {
                    Paging = new PagingDTO(page, perPage, 0, false)
                };
                // The Attempt status is not checked. The result is read directly, and any
                // exception lands in the catch block below.
                Attempt<GetCardListResponse> attemptMoreCards = await App.Instance.ServiceLocator.Get<ICardApiService>().GetListAsync(request, CancellationTokenSource, false);
                // Cancel or a newer load can come while the request is awaited. Checking again here
                // keeps a late response from updating the view or the list.
                if (cancel || cardList != this.CardList)
                {
                    return;
                }
                // Here this.CardList is the same list as cardList, so the page is appended to the
                // load that asked for it.
                foreach (var item in attemptMoreCards.Result.CardList)
                {
                    this.CardList.Add(new Card(item));
                }
                AllCards = this.CardList;
                var orderedCardList = this.ApplyOrder();
                // Unlike the first page, cost centers are rebuilt from the whole growing list
                // after every page.
                this.CostCenterList = orderedCardList.Select(x => x.CostCenter)
                                                .DistinctBy(y => y.Identifier)
                                                .ToList();
                View.NoResultsLegend = AppResources.NoSearchResultsLegend;
                if (NextFlow != AccountFlow.Detail)
                {
                    orderedCardList = orderedCardList.Where(x => x.Status == CardStatus.Ok).ToList();
                    View.NoResultsLegend = AppResources.NoActiveSearchResultsLegend;
                }
                // Example: with 600 total, 250 + 250 + 100 = 600 after page 2, so IsLoading
                // becomes false.
                View.IsLoading = !(this.CardList.Count == attemptMoreCards.Result.Paging.TotalRecords);
                View.ShowCardList(orderedCardList, AllCards.Any());
                View.ResultsCounterText = string.Format(AppResources.CardListFilteredResults, orderedCardList.Count);
                this.OnUserInteraction?.Invoke();

                // The earlier progress info is closed before the updated one is shown. The cancel
                // check after it prevents opening a new info once Cancel has run.
                this.progressInfoClose?.Invoke();

                if (cancel)
                {
                    return;
                }
                // Example: 500 cards of 600 gives 500 * 100 / 600 = 83 percent.
                string percentage = string.Format(AppResources.ShowingCardPercent,
                                                  this.CardList.Count * 100 / attemptMoreCards.Result.Paging.TotalRecords,
                                                  attemptMoreCards.Result.Paging.TotalRecords);
                this.progressInfoClose = App.Instance.ServiceLocator.Get<IHudService>().ShowInfo(percentage);
            }
            catch
            {
                // Catches failures from the request and from the view updates alike, and retries
                // the same page after 100 ms with the attempt count raised by one.
                if (attempt <= MAX_ATTEMPTS && !cancel)
                {
                    await Task.Delay(100);
                    await InternalGetListAsync(cardList, perPage, page, ++attempt);
                }
                else if (!cancel && cardList == this.CardList)
                {
                    // Final failure of the current load: Cancel stops the later pages and closes
                    // the progress info. The cards held so far are then shown, sorted, with
                    // loading cleared, before the error alert.
                    this.Cancel();
                    View.IsLoading = false;
                    this.OrderList();
                    await App.Instance.ServiceLocator.Get<IHudService>().ShowAlertAsync(AppResources.ErrorMessageDefault);
                }
            }
        }

        /// <summary>
        /// Redraws from the cards already held, with no request, using the current sort order and
        /// flow.
        /// </summary>
        private void OrderList()
        {
            var orderedCardList = this.ApplyOrder();
            if (NextFlow != AccountFlow.Detail)
            {
                orderedCardList = orderedCardList.Where(x => x.Status == CardStatus.Ok).ToList();
            }
            this.View.ShowCardList(orderedCardList, AllCards.Any());
            this.View.ResultsCounterText = string.Format(AppResources.CardListFilteredResults, orderedCardList.Count);
        }

        /// <summary>
        /// Tag names come from nameof, so OnRemoveTag can set the same property through reflection.
        /// The cost center tag shows the cost center's name but clears the whole CostCenter
        /// property. The status tag appears only in the Detail flow.
        /// </summary>
        private List<TagFilter> GetFilterTags()
        {
            var filterTags = new List<TagFilter>();
            if (!string.IsNullOrEmpty(cardFilter?.Status) && (NextFlow == AccountFlow.Detail))
            {
                filterTags.Add(new TagFilter(nameof(cardFilter.Status), cardFilter.Status));
            }
            if (!string.IsNullOrEmpty(cardFilter?.CardOrTagNumber))
            {
                filterTags.Add(new TagFilter(nameof(cardFilter.CardOrTagNumber), cardFilter.CardOrTagNumber));
            }
            if (!string.IsNullOrEmpty(cardFilter?.Plate))
            {
                filterTags.Add(new TagFilter(nameof(cardFilter.Plate), cardFilter.Plate));
            }
            if (!string.IsNullOrEmpty(cardFilter?.CostCenter?.Name))
            {
                filterTags.Add(new TagFilter(nameof(cardFilter.CostCenter), cardFilter.CostCenter.Name));
            }
            return filterTags;
        }

        /// <summary>
        /// Picks cards by the first letter of the status: 'A' gives Ok, 'B' Blocked, 'C' Cancelled,
        /// 'I' Inactive. An empty status or any other letter keeps every card. A null AllCards is
        /// first replaced with an empty list.
        /// </summary>
        private IList<Card> ApplyStatusFilter(string status)
        {
            if (AllCards == null)
            {
                AllCards = new List<Card>();
            }
            if (string.IsNullOrEmpty(status))
            {
                return AllCards;
            }
            switch (status.First())
            {
                case 'A':
                    return AllCards.Where(x => x.Status == CardStatus.Ok).ToList();
                case 'B':
                    return AllCards.Where(x => x.Status == CardStatus.Blocked).ToList();
                case 'C':
                    return AllCards.Where(x => x.Status == CardStatus.Cancelled).ToList();
                case 'I':
                    return AllCards.Where(x => x.Status == CardStatus.Inactive).ToList();
                default:
                    return AllCards;
            }
        }

        /// <summary>
        /// Applies the status filter and stores its result back in AllCards, so later calls filter
        /// the already filtered set again, which has no further effect. Cards are sorted by status
        /// first and then by the chosen key. The view's order label is set as a side effect. An
        /// enum value outside the five cases throws.
        /// </summary>
        private IList<Card> ApplyOrder()
        {
            if (AllCards == null)
            {
                AllCards = new List<Card>();
            }

            AllCards = ApplyStatusFilter(cardFilter.Status);

            switch (orderCardList)
            {
                case OrderCardListBy.BalanceAcendant:
                    View.ResultOrderText = this.orderCardListArray[0];
                    return AllCards.OrderBy(x => x.Status).ThenBy(x => x.Balance).ToList();
                case OrderCardListBy.BalanceDecendent:
                    View.ResultOrderText = this.orderCardListArray[1];
                    return AllCards.OrderBy(x => x.Status).ThenByDescending(x => x.Balance).ToList();
                case OrderCardListBy.Identifier:
                    View.ResultOrderText = this.orderCardListArray[2];
                    return AllCards.OrderBy(x => x.Status).ThenBy(x => x.Identifier).ToList();
                case OrderCardListBy.CardNumber:
                    View.ResultOrderText = this.orderCardListArray[3];
                    return AllCards.OrderBy(x => x.Status).ThenBy(x => x.Number).ToList();
                case OrderCardListBy.Plate:
                    View.ResultOrderText = this.orderCardListArray[4];
                    return AllCards.OrderBy(x => x.Status).ThenBy(x => x.Plate).ToList();
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Navigates back to the pre-filter page, passing PARAM_HAS_CHANGED only when it is true.
        /// Cancel then stops any paging still running.
        /// </summary>
        public async override Task OnBackAsync()
        {
            await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<PreCardFilterViewModel>(
                this.hasChanged ? new Dictionary<string, object>
                {
                    {PARAM_HAS_CHANGED, this.hasChanged}
                } : null);
            this.Cancel();
        }

        /// <summary>
        /// Sets the flag that the paging loop checks and closes the progress info. The next
        /// LoadCardList clears the flag again.
        /// </summary>
        public void Cancel()
        {
            cancel = true;
            progressInfoClose?.Invoke();
        }
    }
}
