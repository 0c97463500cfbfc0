/*
 * Common response base that adds an encoded message, read from the Token JSON field, and a
 * MessageResponse string to the REST response.
 */
using System.Net;
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
	public class BaseResponse : RestResponse
	{
		[JsonProperty("Token")]
		public string EncodedMessage { get; set; }

		public BaseResponse (HttpStatusCode code, string body, byte[] bytes, ContentType contentType, string stringRequest) : base (code, body, bytes, contentType, stringRequest)
		{
		}

		/// <summary>
		/// Gives instances built without a live HTTP response, such as ones deserialized from a
		/// body, an OK status, an empty body and a JSON content type.
		/// </summary>
		public BaseResponse () : base (HttpStatusCode.OK, string.Empty, null, ContentType.Json, string.Empty)
		{
		}

		public string MessageResponse { get; set; }
	}
}
