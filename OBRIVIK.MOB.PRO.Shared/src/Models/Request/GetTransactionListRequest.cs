namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;

    /// <summary>
    /// Transaction query for one account and card. Security and Paging are rebuilt on every read,
    /// and paging is always built as PagingDTO(0, 0, 0, true).
    /// </summary>
    public class GetTransactionListRequest : BaseRequest
    {
        /// <summary>
        /// Var for Property TransactionHeader
        /// </summary>
        public TransactionFilteredDTO TransactionHeader
        { get; set; }

        /// <summary>
        /// Var for Property Security
        /// </summary>
        public SecurityDTO Security
        { get { return new SecurityDTO(); } }

        /// <summary>
        /// Var for Property Paging
        /// </summary>
        public PagingDTO Paging
        { get { return new PagingDTO(0,0,0,true); } }

        /// <summary>
        /// Constructor by Default for GetTransactionListRequest
        /// </summary>
        /// <param name="account"></param>
        /// <param name="card"></param>
        public GetTransactionListRequest(Account account, Card card)
        {
            TransactionHeader = new TransactionFilteredDTO(account, card);
        }
    }
}
