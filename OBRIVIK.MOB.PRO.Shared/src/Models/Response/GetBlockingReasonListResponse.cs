/*
 * Blocking reason list response; the success flag binds to the JSON key spelled Sucess, so
 * changing that attribute text would stop it being read.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetBlockingReasonListResponse : BaseResponse
    {
        [JsonProperty("List")]
        public IList<BlockingReasonDTO> BlockingReasonList { get; set; }

        [JsonProperty("Sucess")]
        public bool InternalSuccess { get; set; }
        public IList<object> ErrorList { get; set; }
    }
}
