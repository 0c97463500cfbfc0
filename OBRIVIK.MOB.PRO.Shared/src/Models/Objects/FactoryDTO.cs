namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Identifier is read from the Identification key, while Description uses its own name.
    /// </summary>
    public class FactoryDTO
    {
        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        [JsonProperty("Identification")]
        public int Identifier
        { get; set; }

        /// <summary>
        /// Var for Property Description
        /// </summary>
        public string Description
        { get; set; }
    }
}
