namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using Newtonsoft.Json;

    /// <summary>
    /// Lock reason, read with lowercase JSON keys.
    /// </summary>
    public class BlockingReasonDTO    {
        /// <summary>
        /// Gets Or Sets IdentificationIdentifier
        /// </summary>
        [JsonProperty("identification")]
        public int Identifier {
            get; set;
        }

        /// <summary>
        /// Gets Or Sets ReasonType
        /// </summary>
        [JsonProperty("reasontype")]
        public int ReasonType {
            get; set;
        }

        /// <summary>
        /// Gets Or Sets Description
        /// </summary>
        [JsonProperty("description")]
        public string Description {
            get; set;
        }

        /// <summary>
        /// Never filled from JSON. Set it in code before LockCardRequest copies it, or the zero
        /// value is sent.
        /// </summary>
        [JsonIgnore]
        public CardOperation CardOperation {
            get; set;
        }
    }
}
