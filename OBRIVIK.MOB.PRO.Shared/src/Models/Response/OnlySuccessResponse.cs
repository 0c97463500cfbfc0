/*
 * Carries only a success flag, read from the key Sucess, and an untyped error list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
	public class OnlySuccessResponse : BaseResponse
	{
		[JsonProperty("Sucess")]
		new public bool InternalSuccess { get; set; }
		public IList<object> ErrorList { get; set; }
	}
}
