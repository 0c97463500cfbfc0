/*
 * Permission data read from the JSON key Acces, plus a permission list that JSON serialization
 * skips.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
	public class PermissionsResponse : BaseResponse
	{
        [JsonProperty("Acces")]
        public AccessDTO Access { get; set; }

        [JsonIgnore]
        public IList<UserPermission> PermissionList { get; set; }

        /// <summary>
        /// Valid only when MessageResponse is exactly SUCCES, compared case-sensitively, so SUCCESS
        /// or null counts as invalid.
        /// </summary>
        public bool IsValid => MessageResponse == "SUCCES";
    }
}
