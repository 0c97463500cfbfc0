namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Services;
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Rating payload. Only Rate, Comments and RatingId are settable. The rest are read from the
    /// app services and session on each access, so they reflect the moment of serialisation.
    /// Location is always es-MX.
    /// </summary>
    public class FacadeRatingDTO
    {
        /// <summary>
        /// Var for Property Rate
        /// </summary>
        public int Rate
        { get; set; }

        /// <summary>
        /// Var for Property Comments
        /// </summary>
        public String Comments
        { get; set; }

        public String SystemCode
        { get { return App.Instance.ServiceLocator.Get<IGeneralService>().AppBundle;} }

        /// <summary>
        /// SystemVersion and VersionName both return AppVersion.
        /// </summary>
        public String SystemVersion { get { return App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion; } }

        /// <summary>
        /// Var for Property VersionName
        /// </summary>
        public String VersionName { get { return App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion; } }

        /// <summary>
        /// GetSetRatedAppRequest never sets this, so requests built there send 0.
        /// </summary>
        public Int32 RatingId { get; set; }

        /// <summary>
        /// Var for Property ApplicationIdentifier
        /// </summary>
        public String ApplicationIdentifier { get { return "TCPRO"; } }

        /// <summary>
        /// Var for Device
        /// </summary>
        public String Device { get { return App.Instance.ServiceLocator.Get<IGeneralService>().DevicePlatform; } }

        /// <summary>
        /// Var for Property DeviceType
        /// </summary>
        public String DeviceType { get { return App.Instance.ServiceLocator.Get<IGeneralService>().DeviceBrandOrModel; } }

        /// <summary>
        /// Var for Property Locale
        /// </summary>
        public String Location { get { return "es-MX"; } }

        /// <summary>
        /// Var for Property OperatingSystem
        /// </summary>
        public String OperatingSystem { get { return App.Instance.ServiceLocator.Get<IGeneralService>().DeviceSystemVersion; } }

        /// <summary>
        /// Var for Property UserApplicationIdentifier
        /// </summary>
        public String UserApplicationIdentifier { get { return String.Format("{0}",App.Instance.Session.UserIdentifier); } }
    }
}
