namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;

    /// <summary>
    /// Lock or unlock request built from an account, a card and a chosen reason. All three must be
    /// non-null, because their members are read directly.
    /// </summary>
    public class LockCardRequest
    {
        /// <summary>
        /// Var for Property Card
        /// </summary>
        public LockCardDTO Card
        { get; set; }

        /// <summary>
        /// Var for Property WattsItem
        /// </summary>
        public WattsItemDTO WattsItem
        { get; set; }

        /// <summary>
        /// Var for Property Security
        /// </summary>
        public SecurityDTO Security
        { get { return new SecurityDTO(); } }

        /// <summary>
        /// Constructor by Default for LockCardRequest
        /// </summary>
        /// <param name="account"></param>
        /// <param name="card"></param>
        /// <param name="reason"></param>
        public LockCardRequest(Account account, Card card, BlockingReasonDTO reason)
        {
            // The status stays the card's current one. The reason supplies the status reason, its
            // type and the operation class.
            Card = new LockCardDTO()
            {
                CardNumber = card.Number,
                IsStockCard = card.IsStockCard,
                CardTypeIdentifier = (int)card.Type,
                StatusIdentifier = card.StatusIdentifier,
                CardStatusReasonIdentifier = reason.Identifier,
                CardStatusReasonTypeIdentifier = reason.ReasonType,
                CardOperationClass = reason.CardOperation
            };

            WattsItem = new WattsItemDTO()
            {
                CustomerContractIdentifier = account.ContractNumberWem,
                CustomerIdentifier = account.CustomerIdentifier,
                ManagerIdentifier = account.ManagerIdentifier
            };
        }
    }
}
