namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Balance order for a corporate level. Properties with JsonProperty go out under their
    /// Identification keys. OrderValue, OrderNumber and
    /// CorporateLevelAvailableExpensesBudgetBalance use their own names. OrderValue is a double,
    /// while the available balance is an int. UserLoginIdentification uses the same name on both
    /// sides.
    /// </summary>
    public class CardRequsitionDTO
    {
        /// <summary>
        /// Var for Property CorporateLevelIdentifier
        /// </summary>
        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelAccountIdentifier
        /// </summary>
        [JsonProperty("CustomerContractCorporateLevelAccountIdentification")]
        public int CustomerContractCorporateLevelAccountIdentifier
        { get; set; }

        /// <summary>
        /// Var for Propety CustomerContractIdentification
        /// </summary>
        [JsonProperty("CustomerContractIdentification")]
        public int CustomerContractIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustomerContractIdentification
        /// </summary>
        [JsonProperty("CustomerManagerIdentification")]
        public int CustomerManagerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property NewRequestedValue
        /// </summary>
        public double OrderValue
        { get; set; }

        /// <summary>
        /// Var for Property OrderNumber
        /// </summary>
        public int OrderNumber
        { get; set; }

        /// <summary>
        /// Var for Property UserIdentfier
        /// </summary>
        [JsonProperty("UserIdentification")]
        public int UserIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property UserLoginIdentifier
        /// </summary>
        [JsonProperty("UserLoginIdentification")]
        public int UserLoginIdentification
        { get; set; }

        /// <summary>
        /// Var for Property ServiceIdentification
        /// </summary>
        [JsonProperty("ServiceIdentification")]
        public int ServiceIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelAvailableExpensesBudgetBalance
        /// </summary>
        public int CorporateLevelAvailableExpensesBudgetBalance
        { get; set; }
    }
}
