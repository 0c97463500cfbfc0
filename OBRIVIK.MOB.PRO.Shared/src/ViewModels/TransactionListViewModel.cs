/*
 * Shows a card's transactions and filters them by search text. OnViewLoaded has to run before any
 * filtering, because it sets the view's texts and fills AllTransactionList from the navigation
 * parameters. FilterTransactionsByString then reuses that list. Going back logs a close event and
 * pops to the card list.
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
    public class TransactionListViewModel : BaseViewModel
    {
        /// <summary>
        /// The key under which the navigation parameters carry the transaction list.
        /// </summary>
        public static readonly string PARAM_TRANSACTION_LIST = "transacList";

        /// <summary>
        /// The event id and name passed to TrackEvent when the screen is left.
        /// </summary>
        readonly Tuple<ushort, string> EVENT_CLOSE = new Tuple<ushort, string>(2, "CloseTransactions");

        public ITransactionListView View { get; set; }

        public Action FilterTransactionsByString { get; set; }


        /// <summary>
        /// Holds the full list received through navigation; filtering reads it and does not replace
        /// it.
        /// </summary>
        IList<Transaction> AllTransactionList;


        
        public TransactionListViewModel()
        {
            FilterTransactionsByString = () =>
            {
                // An entry is kept when its AmountString contains the upper-cased search text;
                // searching 12 keeps an entry whose AmountString contains 12. The filtered copy is
                // shown while AllTransactionList stays whole.
                View.ShowTransactionList(AllTransactionList.Where(e => e.AmountString.Contains(View.SearchText.ToUpper())).ToList());
            };
        }


        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            View.Title = AppResources.CardTransactionListTitle;

            View.SearchText = string.Empty;
            View.SearchPlaceholder = AppResources.CardListSearch;
            
            object transactionListParam;

            if (parameters != null && parameters.TryGetValue(PARAM_TRANSACTION_LIST, out transactionListParam))
            {
                // The parameter is round-tripped through JSON so the passed object becomes an
                // IList<Transaction>. If the key is absent, the list is not set and the view is
                // not filled.
                AllTransactionList = transactionListParam.ToJson().ToObject<IList<Transaction>>();
                View.ShowTransactionList(AllTransactionList);
            }
        }

        public override async Task OnBackAsync()
        {
            TrackEvent(EVENT_CLOSE);

            // Navigates back to CardListViewModel after the close event is tracked.
            await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<CardListViewModel>();
        }
    }
}
