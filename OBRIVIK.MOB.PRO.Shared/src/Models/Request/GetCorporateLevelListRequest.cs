/*
 * Sends a list of corporate levels, copying only each entity's identifier and available balance
 * into the auxiliary type serialized as List.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Request
{
	public class GetCorporateLevelListRequest : BaseRequest
	{
		[JsonProperty("List")]
		public IList<UserEntityWemAuxDTO> UserEntityList { get; set; }

		public SecurityDTO Security { get; set; }

		public GetCorporateLevelListRequest(IList<UserEntityWemDTO> userEntityList)
		{
            UserEntityList = new List<UserEntityWemAuxDTO>();
            // An empty input gives an empty list, while a null input throws in foreach; Security
            // is not set here, so it stays null unless assigned later.
            foreach(var user in userEntityList)
            {
				UserEntityList.Add(new UserEntityWemAuxDTO
				{
					CorporateLevelAvailableBalance = user.CorporateLevelAvailableBalance,
					CorporateLevelIdentifier = user.CorporateLevelIdentifier
				});
			}
		}
	}
}
