/*
 * Declares the asynchronous calls for fetching the stations in a location region, a route and a
 * token, each wrapping its result in Attempt.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;

namespace OBRIVIK.MOB.PRO.Shared.Services.GeolocationApi
{
    public interface IGeoLocationApiService
    {
        /// <summary>
        /// This takes a whole CancellationTokenSource rather than a token, and showProgress is true
        /// whenever a caller leaves it out.
        /// </summary>
        Task<Attempt<IList<StationDTO>>> GetListAsync(LocationRegionDTO location, CancellationTokenSource cancellationTokenSource, bool showProgress = true);


        /// <summary>
        /// GetRoute takes no CancellationTokenSource, unlike GetListAsync and GetToken.
        /// </summary>
        Task<Attempt<string>> GetRoute(GoogleApiRequest routeRequest, bool showProgress = true);

		Task<Attempt<string>> GetToken(CancellationTokenSource cancellationTokenSource, bool showProgress = true);
    }
}
