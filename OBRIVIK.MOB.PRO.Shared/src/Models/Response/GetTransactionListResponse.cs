/*
 * Transaction list page with paging, status and error list, whose success flag is read from the
 * JSON key Sucess as spelled.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
	public class GetTransactionListResponse : BaseResponse
	{
        new public string Status { get; set; }


		[JsonProperty("List")]
		public IList<TransactionDTO> TransactionList { get; set; }

		public PagingDTO Paging { get; set; }

		[JsonProperty("Sucess")]
		new public bool InternalSuccess { get; set; }
		new public IList<object> ErrorList { get; set; }

	}
}
