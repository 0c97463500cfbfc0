/*
 * Token request whose client id, secret, grant type and scope are copied from configuration once,
 * when the request is constructed, and sent form-encoded.
 */
using OBRIVIK.MOB.COM.Rest.Abstractions;
using OBRIVIK.MOB.PRO.Shared.Services;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
    public class EDGBaseRequest : RestRequest
    {
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();

        [JsonProperty("client_id")]
        public int? ClientIdentifier { get; set; }

        [JsonProperty("client_secret")]
        public string ClientSecret { get; set; }

        [JsonProperty("grant_type")]
        public string GrantType { get; set; }

        [JsonProperty("scope")]
        public string Scope { get; set; }

        public EDGBaseRequest()
        {
            // Unlike BaseRequest's computed getters, these values are captured here, so
            // configuration changes after construction do not reach an existing request.
            ClientIdentifier = ConfigurationService.ClientIdentifier;
            ClientSecret = ConfigurationService.ClientSecret;
            GrantType = ConfigurationService.GrantType;
            Scope = ConfigurationService.Scope;
            // Sets form URL encoding, so these fields are sent as form parameters rather than as a
            // JSON body.
            ContentType = ContentType.FormUrlEncoded;
        }
    }
}
