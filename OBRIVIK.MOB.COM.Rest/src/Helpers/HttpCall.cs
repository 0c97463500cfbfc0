/*
 * Sends one HTTP request on Android through OkHttp from inside an AsyncTask and reports the
 * outcome through a TaskCompletionSource. The static Execute builds an HttpCall and starts it.
 * DoInBackground creates a client, builds and runs the request, reads the whole response body, and
 * renders the request with ToStringRequest as a log. It then sets either a RestResponse or the
 * caught exception on the task. On API levels 16 to 21 the client is set up to use TLS 1.2.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Java.IO;
using System.Net.Sockets;
using Org.Apache.Http.Conn.Ssl;
using Java.Net;
using System.Collections.Generic;
using Android.OS;
using Org.Apache.Http.Client.Params;
using Android.Util;
using Org.Apache.Http.Conn.Scheme;
using Javax.Net.Ssl;
using Java.Security;
using OkHttp;
using Java.Util.Concurrent;
using OBRIVIK.MOB.COM.Rest.Abstractions;

namespace OBRIVIK.MOB.COM.Rest.Helpers
{
    /// <summary>
    /// An AsyncTask instance can be executed only once, so each request needs a new HttpCall.
    /// </summary>
    public class HttpCall : AsyncTask
    {
        private readonly string method;

        private readonly string endpoint;

        private byte[] body;

        private readonly string contentType;

        private readonly Dictionary<string, string> headers;

        /// <summary>
        /// The only channel back to the caller, since DoInBackground returns null.
        /// </summary>
        private readonly TaskCompletionSource<RestResponse> task;

        /// <summary>
        /// In milliseconds, and applied only as the connect timeout.
        /// </summary>
        private readonly long timeout;

        public HttpCall(TaskCompletionSource<RestResponse> task, string method, string endpoint, byte[] body, string contentType, Dictionary<string, string> headers, long timeout)
        {
            this.task = task;
            this.method = method;
            this.endpoint = endpoint;
            this.body = body;
            this.contentType = contentType;
            this.headers = headers;
            this.timeout = timeout;
        }

        /// <summary>
        /// Returns at once; the caller awaits tcs.Task for the result.
        /// </summary>
        public static void Execute(TaskCompletionSource<RestResponse> tcs, string method, string endpoint, byte[] body, string contentType, Dictionary<string, string> headers, long timeout)
        {
            new HttpCall(tcs, method, endpoint, body, contentType, headers, timeout).Execute();
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            try
            {
                
                var client = CreateClientWithTls12OnPreLollipop();

                // Only the connect timeout is set, so read and write timeouts keep OkHttp's
                // defaults.
                client.SetConnectTimeout(timeout, TimeUnit.Milliseconds);
                
                // Create Request
                var builder = new Request.Builder();
                builder.Url(this.endpoint);
                builder.Headers(Headers.Of(this.headers));

                // Only a GET goes without a body; any other method without one sends an empty body.
                if (body !=  null || this.method != "GET")
                {
                    builder.Method(this.method, RequestBody.Create(MediaType.Parse(this.contentType), body ?? new byte[0]));
                }
                else
                {
                    builder.Get();
                }

                var request = builder.Build();
                // Blocks this background thread. A non-success status does not throw; it is
                // reported as the response code.
                var response = client.NewCall(request).Execute();

                // Get Response Body
                var responseBodyMediaType = response.Body().ContentType();
                // Drops charset parameters. A response without a Content-Type is taken as
                // application/octet-stream; a type that ToContentType does not list throws below.
                var responseBodyContentType = responseBodyMediaType == null ? ContentType.OctetStream.ToContentTypeString() : $"{responseBodyMediaType.Type()}/{responseBodyMediaType.Subtype()}";

                // Rest Response
                var bytes = response.Body().Bytes();
                // The text is decoded as UTF-8 whatever charset the server sent, while the raw
                // bytes are kept alongside it.
                var output = System.Text.Encoding.UTF8.GetString(bytes);
                var log = this.endpoint.ToStringRequest(this.method, this.body, this.contentType, this.headers);
                // Dropped after the log is built, so this call no longer references the request
                // array.
                this.body = null;
                // TrySetResult leaves an already-completed task unchanged instead of throwing.
                task.TrySetResult(new RestResponse((HttpStatusCode)response.Code(), output, bytes, responseBodyContentType.ToContentType(), log));
            }
            catch (Exception ex)
            {
                // Any failure, including network errors and the ArgumentOutOfRangeException from
                // ToContentType, faults the task, so the awaiting caller sees the exception.
                task.TrySetException(ex);
            }

            return null;
        }

        public OkHttpClient CreateClientWithTls12OnPreLollipop()
        {
            var client = new OkHttpClient();
            // Covers API levels 16 through 21; level 22 and above, and below 16, use a default
            // OkHttpClient.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 16 && (int)Android.OS.Build.VERSION.SdkInt < 22)
            {
                var sc = SSLContext.GetInstance(Tls12SocketFactory.TLS_V_1_2);
                // Null arguments make SSLContext use its default key managers, trust managers and
                // random source.
                sc.Init(null, null, null);
                client.SetSslSocketFactory(new Tls12SocketFactory(sc.SocketFactory));

                // Lists a TLS 1.2-only variant of ModernTls first. CompatibleTls and Cleartext
                // stay allowed, so fallback connections and plain http URLs still work.
                var cs = new ConnectionSpec.Builder(ConnectionSpec.ModernTls)
                    .TlsVersions(TlsVersion.Tls12)
                    .Build();

                var specs = new List<ConnectionSpec>();
                specs.Add(cs);
                specs.Add(ConnectionSpec.CompatibleTls);
                specs.Add(ConnectionSpec.Cleartext);

                client.SetConnectionSpecs(specs);
            }
            return client;
        }
    }
}
