namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// Legacy entity data inside a grant. The Identifier properties map to keys ending in
    /// Identification. The key CustumerMerchantIdentification must keep that spelling to match the
    /// payload. Descriptions and names use their property names as keys.
    /// </summary>
    public class EntityLegacyDTO
    {
        /// <summary>
        /// Var for Property BranchDescription
        /// </summary>
        public string BranchDescription
        { get; set; }

        /// <summary>
        /// Var for Property BranchIdentification
        /// </summary>
        [JsonProperty("BranchIdentification")]
        public int BranchIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property CustumerMerchantIdentification
        /// </summary>
        [JsonProperty("CustumerMerchantIdentification")]
        public int CustomerMerchantIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property EntityIdentification
        /// </summary>
        [JsonProperty("EntityIdentification")]
        public int EntityIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property EntityName
        /// </summary>
        public string EntityName
        { get; set; }

        /// <summary>
        /// Var for Property GroupDescription
        /// </summary>
        public string GroupDescription
        { get; set; }

        /// <summary>
        /// Var for Property GroupIdentification
        /// </summary>
        [JsonProperty("GroupIdentification")]
        public int GroupIdentifier
        { get; set; }
    }

}
