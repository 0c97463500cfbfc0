/*
 * Three integer identifiers for a customer, its contract and its manager, each read from a key
 * ending in Identification.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    public class WattsItemDTO
    {
        [JsonProperty("CustomerIdentification")]
        public int CustomerIdentifier { get; set; }

        [JsonProperty("CustomerContractIdentification")]
        public int CustomerContractIdentifier { get; set; }

        [JsonProperty("ManagerIdentification")]
        public int ManagerIdentifier { get; set; }
    }
}
