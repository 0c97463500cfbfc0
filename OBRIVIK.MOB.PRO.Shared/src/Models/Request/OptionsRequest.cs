/*
 * Request body that adds a role identifier, sent as text under the JSON key roleId, to the
 * BaseRequest fields.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    using System;
    using Newtonsoft.Json;

    public class OptionsRequest: BaseRequest
    {
        /// <summary>
        /// Var for PropertyRoleIdentifier
        /// </summary>
        [JsonProperty("roleId")]
        public String RoleIdentifier
        { get; set; }
    }
}
