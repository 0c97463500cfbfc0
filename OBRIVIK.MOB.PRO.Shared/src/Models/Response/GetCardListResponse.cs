/*
 * Card list page with paging data and a success flag read from the JSON key Sucess, spelled
 * exactly as the attribute gives it.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetCardListResponse
    {
        [JsonProperty("List")]
        public IList<CardDTO> CardList { get; set; }
        public PagingDTO Paging { get; set; }

        [JsonProperty("Sucess")]
        public bool Success { get; set; }
    }
}
