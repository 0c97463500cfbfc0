/*
 * Result of a rating lookup or update, with the success flag read from the key Success.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetFacadeRatingExistResponse : BaseResponse
    {
        public RatingExistsDTO RatingExists { get; set; }

        [JsonProperty("Success")]
        public bool InternalSuccess { get; set; }

        public object[] ErrorList { get; set; }

        /// <summary>
        /// Hides the base EncodedMessage, so through this type the encoded payload is read from
        /// UserExecuteResult instead of Token.
        /// </summary>
        [JsonProperty("UserExecuteResult")]
        new public string EncodedMessage { get; set; }
    }
}
