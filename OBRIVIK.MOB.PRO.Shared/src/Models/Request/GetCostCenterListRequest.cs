/*
 * Cost center query with a filter built from the account, plus security and paging objects that
 * are created anew on every read.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class GetCostCenterListRequest
    {
        [JsonProperty("Item")]
        public CenterCostFilterDTO CenterCostFilter { get; set; }

        public SecurityDTO Security => new SecurityDTO();

        /// <summary>
        /// Paging is always PagingDTO(0, 0, 0, true) and has no setter.
        /// </summary>
        public PagingDTO Paging => new PagingDTO(0, 0, 0, true);

        public GetCostCenterListRequest() { }

        public GetCostCenterListRequest(Account account)
        {
            CenterCostFilter = new CenterCostFilterDTO(account);
        }
    }
}
