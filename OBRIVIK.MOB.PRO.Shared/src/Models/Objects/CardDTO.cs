namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Card as received from the back end. Each JsonProperty name is the exact payload key, so a
    /// rename on either side silently leaves the value at 0, false or null.
    /// The key CorporateLevelAccountIdentificatoin keeps that spelling.
    /// CreditDistributionGroupDescription and RequestUserName are typed object and accept any JSON
    /// value. Card(CardDTO) reads CardTypeIdentifier rather than CardType, and uses
    /// StatusIdentifier for both Card.Status and Card.StatusIdentifier. The budget amounts here are
    /// the same pair carried by CardDispersionDTO.
    /// </summary>
    public class CardDTO
    {
        /// <summary>
        /// Var for Property AccountIdentifier
        /// </summary>
        [JsonProperty("AccountIdentification")]
        public int AccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property AvailableBalance
        /// </summary>
        [JsonProperty("AvailableBalance")]
        public double AvailableBalance
        { get; set; }

        /// <summary>
        /// Var for Property CardGroupDescription
        /// </summary>
        [JsonProperty("CardGroupDescription")]
        public string CardGroupDescription
        { get; set; }

        /// <summary>
        /// Var for Property CardGroupIdentification
        /// </summary>
        [JsonProperty("CardGroupIdentification")]
        public int CardGroupIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CardHolderIdentfier
        /// </summary>
        [JsonProperty("CardHolderIdentification")]
        public int CardHolderIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CardNumber
        /// </summary>
        [JsonProperty("CardNumber")]
        public string CardNumber
        { get; set; }

        /// <summary>
        /// Var for Property CardType
        /// </summary>
        [JsonProperty("CardType")]
        public int CardType
        { get; set; }

        /// <summary>
        /// Var for Property CardTypeIdentification
        /// </summary>
        [JsonProperty("CardTypeIdentification")]
        public int CardTypeIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelAccountIdentification
        /// </summary>
        [JsonProperty("CorporateLevelAccountIdentificatoin")]
        public int CorporateLevelAccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelAvailableBalance
        /// </summary>
        [JsonProperty("CorporateLevelAvailableBalance")]
        public double CorporateLevelAvailableBalance { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelIdentification
        /// </summary>
        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CostCenterDescription
        /// </summary>
        [JsonProperty("CostCenterDescription")]
        public string CostCenterDescription
        { get; set; }

        /// <summary>
        /// Var for Property CostCenterIdentifier
        /// </summary>
        [JsonProperty("CostCenterIdentification")]
        public int CostCenterIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CreditDistributionGroupDescription
        /// </summary>
        [JsonProperty("CreditDistributionGroupDescription")]
        public object CreditDistributionGroupDescription
        { get; set; }

        /// <summary>
        /// Var for Property CreditDistribuitonGroupIdentification
        /// </summary>
        [JsonProperty("CreditDistributionGroupIdentification")]
        public int CreditDistributionGroupIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustomerContractIdentifier
        /// </summary>
        [JsonProperty("CustomerContractIdentification")]
        public int CustomerContractIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property DistirbutionValueTypeIdentifier
        /// </summary>
        [JsonProperty("DistributionValueTypeIdentification")]
        public int DistributionValueTypeIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property EntityTypeDescription
        /// </summary>
        [JsonProperty("EntityTypeDescription")]
        public string EntityTypeDescription
        { get; set; }

        /// <summary>
        /// Var for Property EntityTypeIdentifier
        /// </summary>
        [JsonProperty("EntityTypeIdentification")]
        public int EntityTypeIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property ExpensesBudgetAmount
        /// </summary>
        [JsonProperty("ExpensesBudgetAmount")]
        public double ExpensesBudgetAmount
        { get; set; }

        /// <summary>
        /// Var for Property NewExpensesBudgetAmount
        /// </summary>
        [JsonProperty("NewExpensesBudgetAmount")]
        public double NewExpensesBudgetAmount
        { get; set; }

        /// <summary>
        /// Var for Property IdentifierNumber
        /// </summary>
        [JsonProperty("IdentificationNumber")]
        public string IdentifierNumber
        { get; set; }

        /// <summary>
        /// Var for Property isStockCard
        /// </summary>
        [JsonProperty("IsStockCard")]
        public bool IsStockCard
        { get; set; }

        /// <summary>
        /// Var for Property ManagerIdentifier
        /// </summary>
        [JsonProperty("ManagerIdentification")]
        public int ManagerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property RequestUserName
        /// </summary>
        [JsonProperty("RequestUserName")]
        public object RequestUserName
        { get; set; }

        /// <summary>
        /// Var for Property StatusChip
        /// </summary>
        [JsonProperty("StatusChip")]
        public string StatusChip
        { get; set; }

        /// <summary>
        /// Var for Property StatusDescription
        /// </summary>
        [JsonProperty("StatusDescription")]
        public string StatusDescription
        { get; set; }

        /// <summary>
        /// Var for Property StatusIdentifier
        /// </summary>
        [JsonProperty("StatusIdentification")]
        public int StatusIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property VehicleTag
        /// </summary>
        [JsonProperty("VehicleTag")]
        public string VehicleTag
        { get; set; }

        /// <summary>
        /// Copied into Card by Card(CardDTO). LockCardRequest takes its status reason from the
        /// chosen BlockingReasonDTO instead, not from here.
        /// </summary>
        [JsonProperty("CardStatusReasonIdentification")]
        public int CardStatusReasonIdentifier {
            get; set;
        }

        /// <summary>
        /// Copied into Card together with the field above. An absent key leaves it at 0.
        /// </summary>
        [JsonProperty("CardStatusReasonTypeIdentification")]
        public int CardStatusReasonTypeIdentifier {
            get; set;
        }
    }
}
