// Stand-in for the legacy Apache HTTP client bundled in the Android host (Mono.Android): only the
// members the app calls; the request is made by System.Net.Http.HttpClient.
namespace Org.Apache.Http
{
    public interface IHttpResponse
    {
    }
}

namespace Org.Apache.Http.Client.Methods
{
    public interface IHttpUriRequest
    {
        string Uri { get; }
    }

    public class HttpGet : Java.Lang.Object, IHttpUriRequest
    {
        public HttpGet(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }
    }
}

namespace Org.Apache.Http.Impl.Client
{
    using System.Net.Http;
    using Org.Apache.Http.Client.Methods;

    public class DefaultHttpClient : Java.Lang.Object
    {
        private class Result : IHttpResponse
        {
        }

        private class Manager : Org.Apache.Http.Conn.IClientConnectionManager
        {
            public void Shutdown()
            {
            }
        }

        /// <summary>
        /// Each request's connection is closed once it is answered, so shutting down has nothing
        /// left to close.
        /// </summary>
        public Org.Apache.Http.Conn.IClientConnectionManager ConnectionManager { get; } = new Manager();

        /// <summary>
        /// Throws when the address cannot be reached, as the real client does.
        /// </summary>
        public IHttpResponse Execute(IHttpUriRequest request)
        {
            using (var client = new HttpClient())
            using (var response = client.Send(new HttpRequestMessage(System.Net.Http.HttpMethod.Get, request.Uri)))
            {
                return new Result();
            }
        }
    }
}

namespace Org.Apache.Http.Conn
{
    public interface IClientConnectionManager
    {
        void Shutdown();
    }
}

// Namespaces the REST client imports without naming any of their types.
namespace Org.Apache.Http.Conn.Ssl
{
    public class AllowAllHostnameVerifier : Java.Lang.Object
    {
    }
}

namespace Org.Apache.Http.Client.Params
{
    public class HttpClientParams : Java.Lang.Object
    {
    }
}

namespace Org.Apache.Http.Conn.Scheme
{
    public class SchemeRegistry : Java.Lang.Object
    {
    }
}

namespace Java.IO
{
    public class IOException : System.Exception
    {
    }
}
