/*
 * Corporate-level entities returned under List, with a status string, an untyped error list and a
 * success flag taken from the key Sucess.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetCorporateLevelListResponse : BaseResponse
    {
        public string Status { get; set; }

        [JsonProperty("List")]
        public IList<UserEntityWemDTO> UserEntityList { get; set; }

        [JsonProperty("Sucess")]
        public bool InternalSuccess { get; set; }
        public IList<object> ErrorList { get; set; }
    }
}
