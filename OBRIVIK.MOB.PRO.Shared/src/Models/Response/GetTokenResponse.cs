/*
 * Maps the token endpoint's access_token, expires_in and token_type fields; GetToken returns Token
 * alone.
 */
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class GetTokenResponse
    {
        [JsonProperty("access_token")]
        public string Token { get; set; }

        [JsonProperty("expires_in")]
        public double ExpiresIn { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

    }
}
