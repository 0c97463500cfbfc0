/*
 * Declares a REST client contract: each call takes an endpoint, a RestRequest and a
 * CancellationTokenSource, and asynchronously yields a RestResponse.
 */
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public interface IClient
    {
        /// <summary>
        /// Both settings are nullable; the implementing class decides the timeout unit and what
        /// null means.
        /// </summary>
        long? TimeoutConnection { get; set; }
        int? NumberOfRetries { get; set; }

        Task<RestResponse> Execute(HttpMethod method, string endpoint, RestRequest request, CancellationTokenSource cts);
        Task<RestResponse> Delete(string endpoint, RestRequest request, CancellationTokenSource cts);
        Task<RestResponse> Get(string endpoint, RestRequest request, CancellationTokenSource cts);
        Task<RestResponse> Patch(string endpoint, RestRequest request, CancellationTokenSource cts);
        Task<RestResponse> Post(string endpoint, RestRequest request, CancellationTokenSource cts);
        Task<RestResponse> Put(string endpoint, RestRequest request, CancellationTokenSource cts);
    }
}
