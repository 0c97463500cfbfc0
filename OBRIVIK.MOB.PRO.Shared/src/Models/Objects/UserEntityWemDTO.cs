/*
 * User-entity record from the service: corporate level, contract numbers, available balance and a
 * set of manager, entity and company identifiers. Every renamed identifier is read from a key
 * ending in Identification. ContractNumberWem, CorporateLevelIdentifier and ManagerIdentifier
 * share their names and types with properties of Session.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    public class UserEntityWemDTO
    {
        public double CorporateLevelAvailableBalance { get; set; }
        /// <summary>
        /// The legacy contract number is a string while ContractNumberWem is an int, so the two
        /// cannot be compared directly.
        /// </summary>
        public string ContractNumberLegacy { get; set; }

        /// <summary>
        /// Has no JsonProperty, so it maps to the key ContractNumberWem as written.
        /// </summary>
        public int ContractNumberWem { get; set; }

        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier { get; set; }

        [JsonProperty("CustomerContractCorporateLevelAccountIdentification")]
        public int CustomerContractCorporateLevelAccountIdentifier { get; set; }

        [JsonProperty("CorporateManagerIdentification")]
        public int CorporateManagerIdentifier { get; set; }

        [JsonProperty("CustomerManagerIdentification")]
        public int CustomerManagerIdentifier { get; set; }

        [JsonProperty("EntityIdentification")]
        public int EntityIdentifier { get; set; }

        [JsonProperty("EntityWemIdentification")]
        public int EntityWemIdentifier { get; set; }
        public string EntityName { get; set; }
        public bool FlagAdvanced { get; set; }

        [JsonProperty("ManagerIdentification")]
        public int ManagerIdentifier { get; set; }

        [JsonProperty("PrimeCompanyIdentification")]
        public int PrimeCompanyIdentifier { get; set; }

        [JsonProperty("UserManagerIdentification")]
        public int UserManagerIdentifier { get; set; }
    }
}
