namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Helpers;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;

    /// <summary>
    /// App-side card, usually built from CardDTO. BalanceString and NumberFormatted are derived
    /// from Balance and Number on each read.
    /// </summary>
    public class Card
    {
        /// <summary>
        /// Var for Property AccountIdentifier
        /// </summary>
        public int AccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CardIdentifier
        /// </summary>
        public string Identifier
        { get; set; }

        /// <summary>
        /// Var for Property HolderIdentifier
        /// </summary>
        public int HolderIdentifier
        {  get; set; }

        /// <summary>
        /// Var for Property DispersionIdentifier
        /// </summary>
        public int DistributionValueTypeIdentifier
        {  get; set; }

        /// <summary>
        /// Var for Property StatusIdentifier
        /// </summary>
        public int StatusIdentifier
        {  get; set; }

        /// <summary>
        /// Var for Property Name
        /// </summary>
        public string Name
        { get; set; }

        /// <summary>
        /// Var for Property Balance
        /// </summary>
        public double Balance
        { get; set; }

        /// <summary>
        /// Var for Property isStockCard
        /// </summary>
        public bool IsStockCard
        { get; set; }

        /// <summary>
        /// Var for Property BalanceString
        /// </summary>
        public string BalanceString
        { get { return Extensions.ToAmountString(Balance); } }

        /// <summary>
        /// Var for Property Number
        /// </summary>
        public string Number
        { get; set; }

        /// <summary>
        /// Var for Property NumberFormatted
        /// </summary>
        public string NumberFormatted
        { get { return Extensions.ToFormattedString(this.Number); } }

        /// <summary>
        /// Var for Property Plate
        /// </summary>
        public string Plate
        { get; set; }

        /// <summary>
        /// Var for Property Type
        /// </summary>
        public CardType Type
        { get; set; }

        /// <summary>
        /// Var for Property Status
        /// </summary>
        public CardStatus Status
        { get; set; }

        /// <summary>
        /// Var for Property ClientCode
        /// </summary>
        public CostCenter CostCenter
        { get; set; }

        /// <summary>
        /// Var for Property CardGroup
        /// </summary>
        public CostCenter CardGroup
        { get; set; }

        public int CardStatusReasonIdentifier {
            get; set;
        }

        public int CardStatusReasonTypeIdentifier {
            get; set;
        }

        /// <summary>
        /// Constructor DEfault Card Constructor
        /// </summary>
        public Card()
        { }

        /// <summary>
        /// Constructor for Card
        /// </summary>
        /// <param name="card"></param>
        public Card(CardDTO card)
        {
            // Name is filled from IdentifierNumber, the same value as Identifier, so a card shows
            // its identification number as its name.
            Identifier = card.IdentifierNumber;
            AccountIdentifier = card.AccountIdentifier;
            HolderIdentifier = card.CardHolderIdentifier;
            Name = card.IdentifierNumber;
            Balance = card.AvailableBalance;
            Number = card.CardNumber;
            IsStockCard = card.IsStockCard;
            StatusIdentifier= card.StatusIdentifier;
            Plate = card.VehicleTag;
            // Type comes from CardTypeIdentifier, not from the DTO's CardType field. Both enum
            // casts are unchecked, so an unmatched number becomes that value instead of throwing.
            Type = (CardType)card.CardTypeIdentifier;
            // Status and StatusIdentifier come from the same source value. They agree only until
            // one of them is changed on its own.
            Status = (CardStatus)card.StatusIdentifier;
            // The parameterless constructor leaves these null. This one always builds both
            // objects, even for zero ids and null descriptions.
            this.CostCenter = new CostCenter(card.CostCenterIdentifier, card.CostCenterDescription);
            CardGroup = new CostCenter(card.CardGroupIdentifier, card.CardGroupDescription);
            DistributionValueTypeIdentifier = card.DistributionValueTypeIdentifier;
            CardStatusReasonIdentifier = card.CardStatusReasonIdentifier;
            CardStatusReasonTypeIdentifier = card.CardStatusReasonTypeIdentifier;

        }
    }
}
