namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Card search filter. CardGroupIdentifier and CardTypeIdentifier have no setter and are always
    /// sent as 0.
    /// </summary>
    public class CardFilterDTO
    {
        /// <summary>
        /// Var for Property IdentifierNumber
        /// </summary>
        [JsonProperty("IdentificationNumber")]
        public string IdentifierNumber
        { get; set; }

        /// <summary>
        /// Var for Property CardGroupIdentifier
        /// </summary>
        [JsonProperty("CardGroupIdentification")]
        public int CardGroupIdentifier
        { get { return 0; } }

        /// <summary>
        /// Var for Property ManagerIdentifier
        /// </summary>
        [JsonProperty("ManagerIdentification")]
        public int ManagerIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property ContractNumber
        /// </summary>
        [JsonProperty("CustomerContractIdentification")]
        public int CustomerContractIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CorporateLevelIdentifier
        /// </summary>
        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CardNumber
        /// </summary>
        [JsonProperty("CardNumber")]
        public string CardNumber
        { get; set; }

        /// <summary>
        /// Var for Property VehicleTag
        /// </summary>
        [JsonProperty("VehicleTag")]
        public string VehicleTag
        { get; set; }

        /// <summary>
        /// Var for Property CardTypeIdentifier
        /// </summary>
        [JsonProperty("CardTypeIdentification")]
        public int CardTypeIdentifier
        { get { return 0; } }

        /// <summary>
        /// Var for Property CostCenterIdentifier
        /// </summary>
        [JsonProperty("CostCenterIdentification")]
        public int CostCenterIdentifier
        { get; set; }

        /// <summary>
        /// Constructor by Default for CardFilterDTO
        /// </summary>
        public CardFilterDTO()
        { }

        /// <summary>
        /// Constructor for CardFilterDTO
        /// </summary>
        public CardFilterDTO(Account account, CardFilter cardFilter)
        {
            // cardFilter must not be null. Identifier passes through unchanged and may be null,
            // while the other text fields are normalised to empty strings.
            this.IdentifierNumber = cardFilter.Identifier;
            this.CardNumber = cardFilter.CardOrTagNumber ?? string.Empty;
            this.CostCenterIdentifier = cardFilter.CostCenter?.Identifier ?? 0;
            this.VehicleTag = cardFilter.Plate ?? string.Empty;
            // A null account sends 0 for the manager, contract and corporate level. The corporate
            // level is the account's Identifier, and the contract is ContractNumberWem.
            this.ManagerIdentifier = account?.ManagerIdentifier ?? 0;
            this.CustomerContractIdentifier = account?.ContractNumberWem ?? 0;
            this.CorporateLevelIdentifier = account?.Identifier ?? 0;
        }
    }
}
