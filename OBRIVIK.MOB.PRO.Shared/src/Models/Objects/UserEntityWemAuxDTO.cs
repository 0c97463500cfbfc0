/*
 * Reduced form of UserEntityWemDTO that holds only a corporate level identifier and its available
 * balance.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    public class UserEntityWemAuxDTO
    {
        public double CorporateLevelAvailableBalance { get; set; }

        [JsonProperty("CorporateLevelIdentification")]
        public int CorporateLevelIdentifier { get; set; }
    }
}
