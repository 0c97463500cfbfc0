namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;
    /// <summary>
    /// One grant of the user on an entity, with its role, product and the nested EntityLegacyDTO
    /// and UserEntityWemDTO records. ProductIdentifier and RoleIdentifier are read from keys ending
    /// in Identification. RoleScope is typed object and accepts any JSON value.
    /// </summary>
    public class EntityGrantSessionDTO
    {
        /// <summary>
        /// Var for Property EntityLegacy
        /// </summary>
        public EntityLegacyDTO EntityLegacy
        { get; set; }

        /// <summary>
        /// Var for Property EntityType
        /// </summary>
        public int EntityType
        { get; set; }

        /// <summary>
        /// Var for Property FlagTotalAccess
        /// </summary>
        public bool FlagTotalAccess
        { get; set; }

        /// <summary>
        /// Var for Property ProductIdentifier
        /// </summary>
        [JsonProperty("ProductIdentification")]
        public int ProductIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property RoleIdentifier
        /// </summary>
        [JsonProperty("RoleIdentification")]
        public int RoleIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property RoleName
        /// </summary>
        public string RoleName
        { get; set; }

        /// <summary>
        /// Var for Property RoleScope
        /// </summary>
        public object RoleScope
        { get; set; }
        
        /// <summary>
        /// Var for Property Ticket
        /// </summary>
        public string Ticket
        { get; set; }

        /// <summary>
        /// Var for Property UserEntityWem
        /// </summary>
        public UserEntityWemDTO UserEntityWem
        { get; set; }
    }
}
