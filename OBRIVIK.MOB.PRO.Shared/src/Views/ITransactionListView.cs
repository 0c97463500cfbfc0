/*
 * Transaction list screen with a search text that can be read and written, a write-only
 * placeholder, and a call that shows the transactions.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface ITransactionListView : IBaseView
    {
        void ShowTransactionList(IList<Transaction> transactionList);
        string SearchText { get; set; }
        string SearchPlaceholder { set; }
    }
}
