/*
 * Login result holding factory configuration, status and token; PermissionList is excluded from
 * JSON, so any value it has is assigned in code, not read from the response body.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
	public class LoginResponse : BaseResponse
	{
		public FactoryConfigDTO FactoryConfig { get; set; }

		new public string Status { get; set; }

		public string Token { get; set; }

		[JsonIgnore]
		public IList<UserPermission> PermissionList { get; set; }
	}
}
