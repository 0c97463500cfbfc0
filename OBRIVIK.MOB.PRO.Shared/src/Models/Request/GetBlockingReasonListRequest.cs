/*
 * Request wrapper pairing a security block with blocking data, serialized as Item; the constructor
 * argument sets the data's unlock flag.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class GetBlockingReasonListRequest
    {
        /// <summary>
        /// Expression-bodied, so every read, including serialization, creates a new SecurityDTO.
        /// </summary>
        public SecurityDTO Security => new SecurityDTO();

        [JsonProperty("Item")]
        public BlockingDataDTO Data { get; private set; }

        /// <summary>
        /// The parameterless form asks for unlock reasons (isUnlock true).
        /// </summary>
        public GetBlockingReasonListRequest() : this(true)
        {
        }

        public GetBlockingReasonListRequest(bool isUnlock)
        {
            Data = new BlockingDataDTO(isUnlock);
        }
    }
}
