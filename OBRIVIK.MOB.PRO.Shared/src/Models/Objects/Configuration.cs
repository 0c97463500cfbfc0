namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using OBRIVIK.MOB.PRO.Shared.Services;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using System;

    /// <summary>
    /// Runtime settings behind IConfigurationService. Every member is a plain auto-property with no
    /// checks, so each string is null and each int is 0 until something assigns it.
    /// ApplicationIdentifier is also read by FacadeUserDTO and sent as its DeviceIdentification.
    /// Changing it therefore changes what the back end receives as the device.
    /// </summary>
    public class Configuration : IConfigurationService
    {
        public void SetEnvironment(Enums.Environment environment)
        {
        }

        /// <summary>
        /// Var for Property ServiceKey
        /// </summary>
        public string ServiceKey
        { get; set; }

        /// <summary>
        /// Var for Property FacadeKey
        /// </summary>
        public string FacadeKey
        { get; set; }

        /// <summary>
        /// Var for Property ServiceIV
        /// </summary>
        public string ServiceIV
        { get; set; }

        /// <summary>
        /// Var for Property FacadeIV
        /// </summary>
        public string FacadeIV
        { get; set; }

        /// <summary>
        /// Key of AppCenter in Android
        /// </summary>
        public String AppCenterKeyAndroid
        { get; set; }

        /// <summary>
        /// Key of AppCenter in iOS
        /// </summary>
        public String AppCenterKeyiOS
        { get; set; }

        /// <summary>
        /// Var for Property SSOURL
        /// </summary>
        public string SSOURL
        { get; set; }

        /// <summary>
        /// Var for Property LoginMethod
        /// </summary>
        public string LoginMethod
        { get; set; }

        /// <summary>
        /// Var for Property PermissionsMethod
        /// </summary>
        public string PermissionsMethod
        { get; set; }

        /// <summary>
        /// Var for Property OptionsMethod
        /// </summary>
        public string OptionsMethod
        { get; set; }


        /// <summary>
        /// Like the other links, this is only stored here. Nothing in this class builds or checks
        /// it.
        /// </summary>
        public string FaqUrl
        {get;set;
        }

        /// <summary>
        /// Var for Property ApplicationIdentifier
        /// </summary>
        public string ApplicationIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property EndUserIdentifier
        /// </summary>
        public string EndUserIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property UserName
        /// </summary>
        public string UserName
        { get; set; }

        /// <summary>
        /// Var for Property TCUrl
        /// </summary>
        public string TcUrl
        { get; set; }

        /// <summary>
        /// Var for Property FacadeUrl
        /// </summary>
        public string FacadeUrl
        { get; set; }

        /// <summary>
        /// Var for Property TokenMapUrl
        /// </summary>
        public string TokenMapUrl
        { get; set; }

        /// <summary>
        /// Var for Property ClientIdentifier
        /// </summary>
        public int ClientIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property ClientSecret
        /// </summary>
        public string ClientSecret
        { get; set; }

        /// <summary>
        /// Var for Property GrantType
        /// </summary>
        public string GrantType
        { get; set; }

        /// <summary>
        /// Var for Property Scope
        /// </summary>
        public string Scope
        { get; set; }
        
        /// <summary>
        /// Var for Property GetCorporateLevelListMethod
        /// </summary>
        public string GetCorporateLevelListMethod
        { get; set; }

        /// <summary>
        /// Var for Property ProductIdentifier
        /// </summary>
        public string ProductIdentifier
        { get; set; }

        /// <summary>
        /// Var for Property GetCardListMethod
        /// </summary>
        public string GetCardListMethod
        { get; set; }

        /// <summary>
        /// Var for Property GetCostCenterListMethod
        /// </summary>
        public string GetCostCenterListMethod
        { get; set; }

        /// <summary>
        /// Var for Property GetTransactionFilteredList
        /// </summary>
        public String GetTransactionFilteredList
        { get; set; }

        /// <summary>
        /// Var for Property GetBlockingReasonListMethod
        /// </summary>
        public string GetBlockingReasonListMethod
        { get; set; }

        /// <summary>
        /// Var for Property LockCardMethod
        /// </summary>
        public string LockCardMethod
        { get; set; }

        /// <summary>
        /// Var for Property VerifyConnectionUrl
        /// </summary>
        public String VerifyConnectionUrl
        { get; set; }

        /// <summary>
        /// Var for Property AssignBalanceMethod
        /// </summary>
        public string AssignBalanceMethod
        { get; set; }

        /// <summary>
        /// Var for Property GetStationListMethod
        /// </summary>
        public string GetStationListMethod
        { get; set; }

        /// <summary>
        /// Var for Property GoogleAPIKey
        /// </summary>
        public string GoogleAPIKey
        { get; set; }

        /// <summary>
        /// Var for Property FacadeUserMethod
        /// </summary>
        public string FacadeUserExecuteMethod
        { get; set; }

        /// <summary>
        /// Var for Property MapsUrl
        /// </summary>
        public string MapsUrl
        { get; set; }

        /// <summary>
        /// Var for Property GeoMapsUrl
        /// </summary>
        public string GMapsUrl
        { get; set; }

        /// <summary>
        /// Var for Property WazeURL
        /// </summary>
        public string WazeUrl
        { get; set; }

        /// <summary>
        /// Var for Property WazeStoreURL
        /// </summary>
        public string WazeStoreUrl
        { get; set; }

        /// <summary>
        /// Header Version Key
        /// </summary>
        public string HeaderVersionKey
        { get; set; }

        /// <summary>
        /// Header App Identifier Key
        /// </summary>
        public string HeaderAppIdentifierKey
        { get; set; }

        /// <summary>
        /// Header App Identifier Value
        /// </summary>
        public string HeaderAppIdentifierValue
        { get; set; }

        /// <summary>
        /// Value Url Market IOS
        /// </summary>
        public string UrlMarketIOSValue
        { get; set; }

        /// <summary>
        /// Var for Property UrlMarketAndroidValue
        /// </summary>
        public string UrlMarketAndroidValue
        { get; set; }

        /// <summary>
        /// Value Day Skip Update
        /// </summary>
        public int DaySkipUpdateValue
        { get; set; }
    }
}
