/*
 * Runs a filter screen for a card list. On load it sets the view's texts, restores the filter and
 * cost-center list passed in as parameters, and copies the filter's values into the view fields.
 * The filter button writes the fields back into the same filter object and returns to the card
 * list with it. A typed search string narrows the cost centers shown. OnViewLoaded must run before
 * either action, because both use the filter and the list it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class CardFilterViewModel : BaseViewModel
    {
        public static string PARAM_CARD = "card";
        private CardFilter cardFilter;
        private IList<CostCenter> allCostCenterList;

        public ICardFilterView View { get; set; }
        public Action OnFilterButtonClickedAction { get; private set; }
        public Action<string> OnFilterCostCenterByStringAction { get; private set; }

        private readonly Tuple<ushort, string> EVENT_APPLY_FILTER = new Tuple<ushort, string>(1, "ApplyFilter");
        private readonly Tuple<ushort, string> EVENT_CLOSE = new Tuple<ushort, string>(2, "CloseFilter");

        public CardFilterViewModel() : base()
        {
            OnFilterButtonClickedAction = async () => await FillFilterAndGoBack();
            OnFilterCostCenterByStringAction = filter =>
            {
                // The match ignores case by upper-casing both sides and accepts any substring, so
                // "ab" matches "Lab". A null or empty filter shows the full list again.
                this.View.FilteredCostCenterList = !string.IsNullOrEmpty(filter) ? this.allCostCenterList.Where(x => x.Name.ToUpper().Contains(filter.ToUpper())).ToList() : this.allCostCenterList;
            };
        }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            View.Title = AppResources.CardFilterTitle;
            View.CardOrTagNumberPlaceholder = AppResources.CardFilterCardOrTagPlaceholder;
            View.PlateNumberPlaceholder = AppResources.CardFilterPlatePlaceholder;
            View.CostCenterPlaceholder = AppResources.CardFilterCostCenterPlaceholder;
            View.FilterButtonText = AppResources.CardFilterFilterButton;

            CardFilter cardFilter = null;
            if (parameters != null)
            {
                if (parameters.TryGetValue(CardListViewModel.PARAM_FILTER, out object rawFilter))
                {
                    // The untyped parameter value becomes a CardFilter by serializing it to JSON
                    // and reading it back.
                    cardFilter = rawFilter.ToJson().ToObject<CardFilter>();
                }

                if (parameters.TryGetValue(CardListViewModel.PARAM_COST_CENTER, out object rawCostCenterList))
                {
                    this.allCostCenterList = rawCostCenterList.ToJson().ToObject<IList<CostCenter>>();
                    View.CostCenterList = this.allCostCenterList;
                }
            }

            // Falls back to an empty filter so later steps can read and set its fields without
            // null checks.
            this.cardFilter = cardFilter ?? new CardFilter();

            View.CostCenterSelected = this.cardFilter.CostCenter;
            View.CardOrTagNumber = this.cardFilter.CardOrTagNumber ?? string.Empty;
            View.PlateNumber = this.cardFilter.Plate ?? string.Empty;
        }

        public override async Task OnBackAsync()
        {
            // Returns the filter as it was loaded, ignoring edits in the view fields, and logs the
            // close event only after navigation completes.
            await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<CardListViewModel>(new Dictionary<string, object> { { CardListViewModel.PARAM_FILTER, cardFilter } });
            TrackEvent(EVENT_CLOSE);
        }

        private async Task FillFilterAndGoBack()
        {
            // An empty field turns into null, the reverse of what OnViewLoaded did with null, so a
            // cleared field sets no criterion.
            cardFilter.CardOrTagNumber = View.CardOrTagNumber == string.Empty ? null : View.CardOrTagNumber;
            cardFilter.Plate = View.PlateNumber == string.Empty ? null : View.PlateNumber;
            cardFilter.CostCenter = View.CostCenterSelected;
            await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<CardListViewModel>(new Dictionary<string, object> { { CardListViewModel.PARAM_FILTER, cardFilter } });
            TrackEvent(EVENT_APPLY_FILTER);
        }
    }
}
