using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;
using System.IO;
using System.Reflection;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
	/// <summary>
	/// Settings load from a JSON resource embedded for the chosen environment. Every property reads
	/// configObject, so SetEnvironment must run first or any getter throws NullReferenceException.
	/// </summary>
	public class ConfigurationService : IConfigurationService
	{
		/// <summary>
		/// Null until SetEnvironment runs. Each later call replaces it completely, so values from
		/// an earlier environment never carry over.
		/// </summary>
		private Configuration configObject;

		/// <summary>
		/// The resource name comes from the enum value's name. For example, a member named Dev
		/// resolves to Config-Dev.json under the Services.Configuration namespace path. A renamed
		/// member or file breaks the match.
		/// </summary>
		public void SetEnvironment(Environment environment)
		{
			// Asignar los datos de configuración de acuerdo al ambiente seleccionado
			var assembly = typeof(ConfigurationService).GetTypeInfo().Assembly;

			// Open config file
			Stream configStream = assembly.GetManifestResourceStream($"OBRIVIK.MOB.PRO.Shared.Services.Configuration.Config-{environment}.json");
			// GetManifestResourceStream returns null for an unknown name. The StreamReader
			// constructor then throws ArgumentNullException, so an unmatched environment fails
			// here and not at the first getter.
			using (var reader = new StreamReader(configStream))
			{
				// Deserialize config file to POCO
				configObject = JsonConvert.DeserializeObject<Configuration>(reader.ReadToEnd());
			}
		}
		// Llave del servicio
		public string ServiceKey => configObject.ServiceKey;

		// Llave de la fachada
		public string FacadeKey => configObject.FacadeKey;

		// IV del servicio
		public string ServiceIV => configObject.ServiceIV;

		// IV de la fachada
		public string FacadeIV => configObject.FacadeIV;

		// Identificador de App Android en AppCenter
		public string AppCenterKeyAndroid => configObject.AppCenterKeyAndroid;

		// Identificador de App iOS en AppCenter
		public string AppCenterKeyiOS => configObject.AppCenterKeyiOS;

		// Host del SSO
		public string SSOURL => configObject.SSOURL;

		// Metodo del sso para loguin
		public string LoginMethod => configObject.LoginMethod;

		// Metodo del sso para consulta de permisos
		public string PermissionsMethod => configObject.PermissionsMethod;

		// Metodo del sso para consulta de opciones del rol
		public string OptionsMethod => configObject.OptionsMethod;

		// URL del FAQ 
		public string FaqUrl => configObject.FaqUrl;

		// Identificador de Aplicación
		public string ApplicationIdentifier => configObject.ApplicationIdentifier;

		// Identificador del Usuario Final
		public string EndUserIdentifier => configObject.EndUserIdentifier;

		// usuario MOB
		public string UserName => configObject.UserName;
		// URL del TC
		public string TcUrl => configObject.TcUrl;

		// URL de la fachada
		public string FacadeUrl => configObject.FacadeUrl;

		// URL del TokenMap
		public string TokenMapUrl => configObject.TokenMapUrl;

		// Identificador del cliente
		public int ClientIdentifier => configObject.ClientIdentifier;

		// Secreto del cliente
		public string ClientSecret => configObject.ClientSecret;

		// Tipo de concesión
		public string GrantType => configObject.GrantType;

		// Alcance de acceso
		public string Scope => configObject.Scope;

		// Método del TC MOB para consultar la lista de los niveles corporativos
		public string GetCorporateLevelListMethod => configObject.GetCorporateLevelListMethod;

		// Identificador del producto
		public string ProductIdentifier => configObject.ProductIdentifier;

		// Método del TC MOB para consultar la lista de tarjetas
		public string GetCardListMethod => configObject.GetCardListMethod;

		// Metodo de Fachada para validar si se tiene conexión
		public string VerifyConnectionUrl => configObject.VerifyConnectionUrl;

		public string GetTransactionFilteredList => configObject.GetTransactionFilteredList;

		// Método del TC MOB para consultar la lista de centros de costo
		public string GetCostCenterListMethod => configObject.GetCostCenterListMethod;

		// Método del TC MOB para consultar la llista de los motivos de bloqueo
		public string GetBlockingReasonListMethod => configObject.GetBlockingReasonListMethod;

		// Método del TC MOB para bloquear una tarjeta
		public string LockCardMethod => configObject.LockCardMethod;

		// Método para asignar saldo
		public string AssignBalanceMethod => configObject.AssignBalanceMethod;

		// Método del TC MOB para consultar la lista de estaciones de servicio
		public string GetStationListMethod => configObject.GetStationListMethod;

		// API Key de Google Maps
		public string GoogleAPIKey => configObject.GoogleAPIKey;

		// Método del Facade MOB para consultar la información del usuario
		public string FacadeUserExecuteMethod => configObject.FacadeUserExecuteMethod;

		public string MapsUrl => configObject.MapsUrl;

		public string GMapsUrl => configObject.GMapsUrl;

		public string WazeUrl => configObject.WazeUrl;
		public string WazeStoreUrl => configObject.WazeStoreUrl;


		public string HeaderVersionKey => configObject.HeaderVersionKey; 
		public string HeaderAppIdentifierKey => configObject.HeaderAppIdentifierKey; 
		public string HeaderAppIdentifierValue => configObject.HeaderAppIdentifierValue;
		public string UrlMarketIOSValue => configObject.UrlMarketIOSValue;
		public string UrlMarketAndroidValue => configObject.UrlMarketAndroidValue;
        /// <summary>
        /// Unlike the string settings, this integer cannot be null. A value missing from the JSON
        /// reads the same as an explicit zero.
        /// </summary>
        public int DaySkipUpdateValue => configObject.DaySkipUpdateValue;

	}
}
