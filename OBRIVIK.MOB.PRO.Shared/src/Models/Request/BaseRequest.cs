/*
 * Base request body whose token, product and application fields are computed getters: each read
 * fetches the current stored access token or configuration value from the service locator, so
 * every subclass serializes whatever is current at send time.
 */
using OBRIVIK.MOB.PRO.Shared.Services;
using Newtonsoft.Json;
using OBRIVIK.MOB.COM.Rest.Abstractions;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
	public class BaseRequest : RestRequest
	{
		[JsonProperty("token")]
		public string Token
		{
			get
			{
				return App.Instance.ServiceLocator.Get<IStorageService>().AccessToken;
			}
		}

		[JsonProperty("productId")]
		public string ProductIdentifier
		{
			get
			{
				return App.Instance.ServiceLocator.Get<IConfigurationService>().ProductIdentifier;
			}
		}

		[JsonProperty("ticketApp")]
		public string TicketApp
		{
			get
			{
				return App.Instance.ServiceLocator.Get<IConfigurationService>().ApplicationIdentifier;
			}
		}
	}
}
