namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Identifier and Name are read from the payload keys Identification and Description.
    /// </summary>
    public class CostCenterDTO
    {
        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        [JsonProperty("Identification")]
        public int Identifier
        { get; set; }

        /// <summary>
        /// Var for Property Name
        /// </summary>
        [JsonProperty("Description")]
        public string Name
        { get; set; }
    }
}
