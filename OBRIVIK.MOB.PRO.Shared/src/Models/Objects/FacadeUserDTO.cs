namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Services;
    using Newtonsoft.Json;
    /// <summary>
    /// Current user and device, read from the session and services on every access. Nothing is
    /// stored, so the same instance can give different values over time. DeviceIdentifier is the
    /// configured ApplicationIdentifier.
    /// </summary>
    public class FacadeUserDTO
    {
        /// <summary>
        /// Var for Property Identifier
        /// </summary>
        [JsonProperty("Identification")]
        public int Identifier
        { get { return App.Instance.Session.UserIdentifier; } }

        /// <summary>
        /// Var for Property Email
        /// </summary>
        public string Email
        { get { return App.Instance.Session.UserEmail; } }

        /// <summary>
        /// Var for Property DeviceIdentifier
        /// </summary>
        [JsonProperty("DeviceIdentification")]
        public string DeviceIdentifier
        { get { return App.Instance.ServiceLocator.Get<IConfigurationService>().ApplicationIdentifier; } }

        /// <summary>
        /// Var for Property DevicePlataform
        /// </summary>
        public string DevicePlataform
        { get { return App.Instance.ServiceLocator.Get<IGeneralService>().DevicePlatform; } }

        /// <summary>
        /// Var for Property DeviceBrandOrModel
        /// </summary>
        public string DeviceBrandOrModel
        { get { return App.Instance.ServiceLocator.Get<IGeneralService>().DeviceBrandOrModel; } }
    }
}
