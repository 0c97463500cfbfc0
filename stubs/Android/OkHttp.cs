// Stand-in for the OkHttp 2.x binding (namespace OkHttp): only the members the app calls; the calls
// are made by System.Net.Http.HttpClient.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace OkHttp
{
    public class OkHttpClient : Java.Lang.Object
    {
        private TimeSpan connectTimeout = TimeSpan.FromSeconds(10);

        public void SetConnectTimeout(long timeout, Java.Util.Concurrent.TimeUnit unit)
        {
            connectTimeout = TimeSpan.FromMilliseconds(unit.ToMillis(timeout));
        }

        /// <summary>
        /// The factory is ignored, so requests use the default TLS settings of the .NET HttpClient;
        /// the real OkHttp makes its TLS connections through the given socket factory.
        /// </summary>
        public OkHttpClient SetSslSocketFactory(Javax.Net.Ssl.SSLSocketFactory factory)
        {
            return this;
        }

        /// <summary>
        /// The specs are ignored, so TLS versions and cleartext are not limited by them; the real
        /// OkHttp allows only connections that match one of the given specs.
        /// </summary>
        public OkHttpClient SetConnectionSpecs(IList<ConnectionSpec> specs)
        {
            return this;
        }

        public Call NewCall(Request request)
        {
            return new Call(new HttpClient(new SocketsHttpHandler { ConnectTimeout = connectTimeout }) { Timeout = TimeSpan.FromSeconds(30) }, request);
        }
    }

    public class Call : Java.Lang.Object
    {
        private readonly HttpClient client;
        private readonly Request request;

        internal Call(HttpClient client, Request request)
        {
            this.client = client;
            this.request = request;
        }

        public Response Execute()
        {
            var message = new HttpRequestMessage(new System.Net.Http.HttpMethod(request.MethodName), request.Url);
            if (request.Body != null)
            {
                message.Content = new ByteArrayContent(request.Body.Bytes);
                if (request.Body.Type != null)
                {
                    message.Content.Headers.TryAddWithoutValidation("Content-Type", request.Body.Type.ToString());
                }
            }

            foreach (var header in request.Headers.Values)
            {
                message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            // A network failure surfaces as the HttpRequestException that HttpClient.Send throws,
            // not as the IOException the real Call.Execute throws.
            using (client)
            using (var response = client.Send(message))
            {
                var bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                var type = response.Content.Headers.ContentType;
                return new Response((int)response.StatusCode, new ResponseBody(type == null ? null : MediaType.Parse(type.ToString()), bytes));
            }
        }
    }

    public class Request : Java.Lang.Object
    {
        internal string Url;
        internal string MethodName;
        internal Headers Headers;
        internal RequestBody Body;

        public class Builder : Java.Lang.Object
        {
            private readonly Request request = new Request { MethodName = "GET", Headers = OkHttp.Headers.Of(new Dictionary<string, string>()) };

            public Builder Url(string url)
            {
                request.Url = url;
                return this;
            }

            public Builder Headers(Headers headers)
            {
                request.Headers = headers;
                return this;
            }

            public Builder Method(string method, RequestBody body)
            {
                request.MethodName = method;
                request.Body = body;
                return this;
            }

            public Builder Get()
            {
                return Method("GET", null);
            }

            public Request Build()
            {
                // This returns the builder's single instance, so later builder calls change
                // requests already built, and a missing Url is not rejected; the real builder
                // makes a new request each time and throws when no url was set.
                return request;
            }
        }
    }

    public class Headers : Java.Lang.Object
    {
        internal IDictionary<string, string> Values;

        public static Headers Of(IDictionary<string, string> values)
        {
            return new Headers { Values = values ?? new Dictionary<string, string>() };
        }
    }

    public class RequestBody : Java.Lang.Object
    {
        internal MediaType Type;
        internal byte[] Bytes;

        public static RequestBody Create(MediaType type, byte[] bytes)
        {
            return new RequestBody { Type = type, Bytes = bytes };
        }
    }

    public class MediaType : Java.Lang.Object
    {
        private string type;
        private string subtype;
        private string text;

        public static MediaType Parse(string text)
        {
            var parts = (text ?? string.Empty).Split(';')[0].Trim().Split('/');
            return parts.Length != 2 ? null : new MediaType { type = parts[0].ToLowerInvariant(), subtype = parts[1].ToLowerInvariant(), text = text };
        }

        public string Type() => type;

        public string Subtype() => subtype;

        public override string ToString() => text;
    }

    public class Response : Java.Lang.Object
    {
        private readonly int code;
        private readonly ResponseBody body;

        internal Response(int code, ResponseBody body)
        {
            this.code = code;
            this.body = body;
        }

        public int Code() => code;

        public ResponseBody Body() => body;
    }

    public class ResponseBody : Java.Lang.Object
    {
        private readonly MediaType type;
        private readonly byte[] bytes;

        internal ResponseBody(MediaType type, byte[] bytes)
        {
            this.type = type;
            this.bytes = bytes;
        }

        public MediaType ContentType() => type;

        public byte[] Bytes() => bytes;
    }

    public class ConnectionSpec : Java.Lang.Object
    {
        public static ConnectionSpec ModernTls { get; } = new ConnectionSpec();
        public static ConnectionSpec CompatibleTls { get; } = new ConnectionSpec();
        public static ConnectionSpec Cleartext { get; } = new ConnectionSpec();

        private TlsVersion[] versions = new TlsVersion[0];

        public class Builder : Java.Lang.Object
        {
            private readonly ConnectionSpec spec = new ConnectionSpec();

            public Builder(ConnectionSpec spec)
            {
                this.spec.versions = spec.versions;
            }

            public Builder TlsVersions(params TlsVersion[] versions)
            {
                spec.versions = versions.ToArray();
                return this;
            }

            public ConnectionSpec Build()
            {
                return spec;
            }
        }
    }

    public sealed class TlsVersion : Java.Lang.Object
    {
        public static TlsVersion Tls12 { get; } = new TlsVersion();
    }
}
