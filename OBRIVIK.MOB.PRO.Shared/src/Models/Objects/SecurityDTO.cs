/*
 * Security context built only from read-only properties. Each read looks up IConfigurationService
 * or IConnectivityService through App.Instance.ServiceLocator, so the values reflect those
 * services at the moment of serialization.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using Newtonsoft.Json;

    using OBRIVIK.MOB.PRO.Shared.Services;

    public class SecurityDTO
    {
        [JsonProperty("ApplicationIdentification")]
        public string ApplicationIdentifier => App.Instance.ServiceLocator.Get<IConfigurationService>().ApplicationIdentifier;

        /// <summary>
        /// Has no JsonProperty, so it is serialized under its own name, UserName.
        /// </summary>
        public string UserName => App.Instance.ServiceLocator.Get<IConfigurationService>().UserName;

        [JsonProperty("EndUserIdentification")]
        public string EndUserIdentifier => App.Instance.ServiceLocator.Get<IConfigurationService>().EndUserIdentifier;

        [JsonProperty("EndUserIP")]
        public string EndUserIp => App.Instance.ServiceLocator.Get<IConnectivityService>().GetIpAddress(true);
    }
}
