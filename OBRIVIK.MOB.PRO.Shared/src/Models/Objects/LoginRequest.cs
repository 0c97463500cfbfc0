/*
 * Login request body derived from RestRequest. Newtonsoft.Json writes the credentials under the
 * short keys user, pass and iv.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.COM.Rest.Abstractions;
    using OBRIVIK.MOB.PRO.Shared.Helpers;
    using Newtonsoft.Json;

    public class LoginRequest : RestRequest
    {
        [JsonProperty("user")]
        public string User { get; set; }

        [JsonProperty("pass")]
        public string Password { get; set; }

        [JsonProperty("iv")]
        public string Iv { get; set; }

        /// <summary>
        /// Getter-only, so callers cannot set it; its value always comes from
        /// Constants.ENCRYPTION_TYPE.
        /// </summary>
        [JsonProperty("encryptionType")]
        public ushort? EncryptionType => Constants.ENCRYPTION_TYPE;
    }
}
