/*
 * Holds a list of transactions under one grouping label.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System.Collections.Generic;

    public class TransactionsGrouped
    {
        public string Grouped { get; set; }
        public IList<Transaction> TransactionList { get; set; }
    }
}
