/*
 * Cost center page with paging and a success flag from the JSON key Sucess; unlike most responses
 * here, it does not derive from BaseResponse.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetCostCenterListResponse
    {
        [JsonProperty("List")]
        public IList<CostCenterDTO> CostCenterList { get; set; }

        public PagingDTO Paging { get; set; }
        [JsonProperty("Sucess")]
        public bool Success { get; set; }
    }
}
