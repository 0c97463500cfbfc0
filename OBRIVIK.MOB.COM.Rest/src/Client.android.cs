using OBRIVIK.MOB.COM.Rest.Helpers;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.COM.Rest
{
    public partial class Client
    {
        /// <summary>
        /// Runs the call on an AsyncTask and bridges its result through a TaskCompletionSource.
        /// Cancelling cts sets the task to canceled, but the background call keeps running; its
        /// later TrySetResult or TrySetException is then ignored.
        /// </summary>
        public async Task<RestResponse> ExecuteCall(string method, string endpoint, byte[] body, string contentType, Dictionary<string, string> headers, CancellationTokenSource cts)
        {
            var tcs = new TaskCompletionSource<RestResponse>();
            // TrySetCanceled, so a token that fires after the call has finished changes nothing;
            // the registration ends with the call.
            using var registration = cts.Token.Register(() => tcs.TrySetCanceled());
            HttpCall.Execute(tcs, method, endpoint, body, contentType, headers, TimeoutConnection ?? 10000);
            return await tcs.Task;
        }
    }
}
