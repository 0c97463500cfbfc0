/*
 * Station list page with paging, status and error list; its success flag comes from the key
 * Sucess, and GetListAsync returns StationList only when that flag is true.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetStationFilteredListResponse : BaseResponse
    {
        new public string Status { get; set; }
		[JsonProperty("List")]
        public IList<StationDTO> StationList { get; set; }
        public PagingDTO Paging { get; set; }
        [JsonProperty("Sucess")]
		new public bool InternalSuccess { get; set; }
        new public IList<object> ErrorList { get; set; }
    }
}
