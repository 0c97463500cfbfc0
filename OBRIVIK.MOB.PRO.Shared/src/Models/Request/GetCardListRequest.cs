/*
 * Card list query made of a filter built from the account and the card filter, serialized as Item,
 * a new security block on each read, and settable paging.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class GetCardListRequest
    {
        [JsonProperty("Item")]
        public CardFilterDTO CardFilter { get; set; }

        public SecurityDTO Security => new SecurityDTO();

        public PagingDTO Paging { get; set; }

        /// <summary>
        /// Leaves CardFilter and Paging null.
        /// </summary>
        public GetCardListRequest() { }

        public GetCardListRequest(Account account, CardFilter cardFilter)
        {
            CardFilter = new CardFilterDTO(account, cardFilter);
        }
    }

}
