/*
 * Read-only settings of the environment chosen through SetEnvironment: encryption keys and
 * initialisation vectors for service and facade calls, analytics keys, server addresses with their
 * method names, client credentials, store, map and help links, and request header names.
 * LoginService forms its URLs by joining SSOURL with LoginMethod, PermissionsMethod or
 * OptionsMethod.
 */
namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// Read-only settings of the selected environment.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// The Environment enum has one member, Prod, so that is the only named value that can be
        /// passed.
        /// </summary>
        void SetEnvironment(Models.Enums.Environment environment);
        string ServiceKey { get; }
        string FacadeKey { get; }
        string ServiceIV { get; }
        string FacadeIV { get; }
        string AppCenterKeyAndroid { get; }
        string AppCenterKeyiOS { get; }
        string SSOURL { get; }
        /// <summary>
        /// These three are path parts only: LoginService appends each to SSOURL, so the two must
        /// join into a full address with no separator added.
        /// </summary>
        string LoginMethod { get; }
        string PermissionsMethod { get; }
        string OptionsMethod { get; }
        string FaqUrl { get; }
        string ApplicationIdentifier { get; }
        string EndUserIdentifier { get; }
        string UserName { get; }
        string TcUrl { get; }
        string FacadeUrl { get; }
        string TokenMapUrl { get; }
        int ClientIdentifier { get; }
        string ClientSecret { get; }
        string GrantType { get; }
        string Scope { get; }
        string GetCorporateLevelListMethod { get; }
        string ProductIdentifier { get; }
        string GetCardListMethod { get; }
        string VerifyConnectionUrl { get; }
        string GetTransactionFilteredList { get; }
        string GetCostCenterListMethod { get; }
        string GetBlockingReasonListMethod { get; }
        string LockCardMethod { get; }
        string AssignBalanceMethod { get; }
        string GetStationListMethod { get; }
        string GoogleAPIKey { get; }
        string FacadeUserExecuteMethod { get; }
        string MapsUrl { get; }
        string GMapsUrl { get; }
        string WazeUrl { get; }
        string WazeStoreUrl { get; }
        string HeaderVersionKey { get; }
        string HeaderAppIdentifierKey { get; }
        /// <summary>
        /// LoginService sends this value as the AppIdentifier of the FAQ request.
        /// </summary>
        string HeaderAppIdentifierValue { get; }
        string UrlMarketIOSValue { get; }
        string UrlMarketAndroidValue { get; }
        int DaySkipUpdateValue { get; }
    }
}
