/*
 * Exercises the REST client against a real loopback HttpListener. The listener answers every call
 * with a fixed status, body and content type and records what it received. Request classes tag
 * properties with RestHeader, RestParameter, RestRequired or JsonProperty. The tests check where
 * each kind lands in the HTTP call: a header, the query string, or a JSON or form body. They also
 * check validation before sending, retries, culture-invariant escaping and the text form of the
 * request log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class RestClientTests
    {
        /// <summary>
        /// Token goes to a header, and Page, Query and Amount go to the query. Only Name is
        /// serialised into the body. The nullable types let unset parameters be left out.
        /// </summary>
        private class EchoRequest : RestRequest
        {
            [RestHeader("X-Token")] public string Token { get; set; }
            [RestParameter("page")] public int? Page { get; set; }
            [RestParameter("q")] public string Query { get; set; }
            [RestParameter("amount")] public decimal? Amount { get; set; }
            [JsonProperty("name")] public string Name { get; set; }
        }

        private class RequiredRequest : RestRequest
        {
            /// <summary>
            /// A null required property makes Post throw ArgumentNullException before sending.
            /// </summary>
            [RestRequired] public string Name { get; set; }
        }

        private class PlainIntRequest : RestRequest
        {
            /// <summary>
            /// An untagged int property makes Post throw ArgumentException, as the test expects.
            /// </summary>
            public int Count { get; set; }
        }

        /// <summary>
        /// A listener on 127.0.0.1 that answers every call with the given status, body and type and
        /// keeps what it saw.
        /// </summary>
        private sealed class Listener : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Fields in order: HTTP method, path with query, X-Token header, request content type
            /// and raw body.
            /// </summary>
            public readonly List<(string Method, string Url, string Token, string Type, string Body)> Seen = new List<(string, string, string, string, string)>();
            public string Url { get; }

            public Listener(int status, string body, string type)
            {
                // Binding to port 0 lets the OS choose a free port. The port is freed again and
                // reused as the HttpListener prefix.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = $"http://127.0.0.1:{port}/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // The loop serves requests on a pool thread. When Dispose closes the listener, the
                // pending GetContextAsync throws and the task ends.
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        var context = await listener.GetContextAsync();
                        var request = context.Request;
                        // The lock is needed because Seen is filled on the pool thread while the
                        // test thread reads it.
                        lock (Seen)
                        {
                            Seen.Add((request.HttpMethod, request.Url.PathAndQuery, request.Headers["X-Token"], request.ContentType, new StreamReader(request.InputStream).ReadToEnd()));
                        }

                        var bytes = System.Text.Encoding.UTF8.GetBytes(body);
                        context.Response.StatusCode = status;
                        context.Response.ContentType = type;
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
            }

            public void Dispose() => listener.Close();
        }

        [Fact]
        public async Task PostSendsHeaderParameterAndBodyAndReturnsTheResponse()
        {
            using var server = new Listener(200, "{\"ok\":true}", "application/json; charset=utf-8");
            var request = new EchoRequest { Token = "abc", Page = 2, Name = "card" };

            var response = await RestClient.Instance.Post($"{server.Url}cards", request, new CancellationTokenSource());

            Assert.Equal(HttpStatusCode.OK, response.Code);
            Assert.True(response.Success);
            Assert.Equal("{\"ok\":true}", response.Body);
            Assert.Equal(ContentType.Json, response.ContentType);
            var seen = Assert.Single(server.Seen);
            Assert.Equal("POST", seen.Method);
            // Only Page is set among the parameters, so the query holds just page=2. The header
            // and query values also stay out of the body.
            Assert.Equal("/cards?page=2", seen.Url);
            Assert.Equal("abc", seen.Token);
            // The request carries the type without a charset, while the charset in the response
            // type still maps to ContentType.Json.
            Assert.Equal("application/json", seen.Type);
            Assert.Equal("{\"name\":\"card\"}", seen.Body);
        }

        [Fact]
        public async Task InvalidRequestsThrowBeforeAnythingIsSent()
        {
            using var server = new Listener(200, "{}", "application/json");

            await Assert.ThrowsAsync<ArgumentNullException>(() => RestClient.Instance.Post(server.Url, new RequiredRequest(), new CancellationTokenSource()));
            await Assert.ThrowsAsync<ArgumentException>(() => RestClient.Instance.Post(server.Url, new PlainIntRequest { Count = 1 }, new CancellationTokenSource()));
            Assert.Empty(server.Seen);
        }

        [Theory]
        [InlineData(500, 2)]
        [InlineData(404, 1)]
        public async Task OnlyServerErrorsAreRetried(int status, int calls)
        {
            using var server = new Listener(status, "{\"error\":1}", "application/json");
            // One retry gives two calls for 500 and a single call for 404, so only server errors
            // are repeated.
            var client = new Client { NumberOfRetries = 1 };

            var response = await client.Post(server.Url, new EchoRequest { Name = "x" }, new CancellationTokenSource());

            Assert.Equal((HttpStatusCode)status, response.Code);
            Assert.False(response.Success);
            Assert.Equal(calls, server.Seen.Count);
        }

        [Fact]
        public async Task FormUrlEncodedBodyUsesJsonPropertyNames()
        {
            using var server = new Listener(200, "done", "text/plain");
            var request = new EchoRequest { Name = "card", Token = "t", ContentType = ContentType.FormUrlEncoded };

            var response = await RestClient.Instance.Post(server.Url, request, new CancellationTokenSource());

            Assert.Equal(ContentType.PlainText, response.ContentType);
            var seen = Assert.Single(server.Seen);
            Assert.Equal("application/x-www-form-urlencoded", seen.Type);
            // The form field takes its JsonProperty name, and Token stays in its header rather
            // than the body.
            Assert.Equal("name=card", seen.Body);
        }

        [Fact]
        public async Task ParameterAndFormValuesAreEscapedAndInvariant()
        {
            using var server = new Listener(200, "done", "text/plain");
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                await RestClient.Instance.Post(server.Url, new EchoRequest { Query = "a&b=c #d", Amount = 1.5m, Name = "x&y=z", ContentType = ContentType.FormUrlEncoded }, new CancellationTokenSource());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            var seen = Assert.Single(server.Seen);
            // & becomes %26, = becomes %3D, space becomes %20 and # becomes %23. 1.5m stays "1.5"
            // although de-DE would write "1,5".
            Assert.Equal("/?q=a%26b%3Dc%20%23d&amount=1.5", seen.Url);
            Assert.Equal("name=x%26y%3Dz", seen.Body);
        }

        [Fact]
        public async Task CallsWithoutABodyKeepTheirMethodAnUntypedAnswerSucceedsAndALateCancelIsIgnored()
        {
            // A null response type comes back as ContentType.OctetStream.
            using var server = new Listener(200, string.Empty, null);
            var cts = new CancellationTokenSource();

            var plain = await RestClient.Instance.Delete(server.Url, null, cts);
            var typed = await RestClient.Instance.Delete(server.Url, new RestRequest { ContentType = ContentType.PlainText }, cts);
            var empty = await RestClient.Instance.Post(server.Url, new RestRequest(), cts);
            // Cancelling after every call has completed must not change the results already
            // returned.
            cts.Cancel();

            Assert.True(plain.Success);
            Assert.Equal(ContentType.OctetStream, plain.ContentType);
            Assert.True(typed.Success);
            Assert.True(empty.Success);
            // A null request and an empty request still send with their own methods.
            Assert.Equal(new[] { "DELETE", "DELETE", "POST" }, server.Seen.Select(s => s.Method));
        }

        [Fact]
        public void RequestLogShowsContentTypeAndIndentedJsonOnlyWhenThereIsABody()
        {
            var headers = new Dictionary<string, string> { { "X-Token", "abc" } };

            var get = "http://h/x?a=1".ToStringRequest("GET", null, null, headers);
            var post = "http://h/x".ToStringRequest("POST", System.Text.Encoding.UTF8.GetBytes("{\"a\":1}"), "application/json", headers);

            Assert.DoesNotContain("Content-Type", get);
            // The log begins with a newline, then the method with path and query, the Host taken
            // from the URL, and each header.
            Assert.StartsWith($"{Environment.NewLine}GET /x?a=1{Environment.NewLine}Host: h{Environment.NewLine}X-Token: abc", get);
            Assert.Contains("Content-Type: application/json", post);
            // The body is logged as indented JSON, hence the space after the colon.
            Assert.Contains("\"a\": 1", post);
        }
    }
}
