// Stand-in for Javax.Net and Javax.Net.Ssl of the Android host (Mono.Android). Sockets are made by
// HttpClient in the OkHttp stand-in; these types exist so that the app's socket factory compiles and runs.
using Java.Net;

namespace Javax.Net
{
    public abstract class SocketFactory : Java.Lang.Object
    {
        public abstract Socket CreateSocket(string host, int port);
        public abstract Socket CreateSocket(string host, int port, InetAddress localHost, int localPort);
        public abstract Socket CreateSocket(InetAddress host, int port);
        public abstract Socket CreateSocket(InetAddress address, int port, InetAddress localAddress, int localPort);
    }
}

namespace Javax.Net.Ssl
{
    public interface IKeyManager
    {
    }

    public interface ITrustManager
    {
    }

    public abstract class SSLSocketFactory : Javax.Net.SocketFactory
    {
        public abstract string[] GetDefaultCipherSuites();
        public abstract string[] GetSupportedCipherSuites();
        public abstract Socket CreateSocket(Socket s, string host, int port, bool autoClose);
    }

    public class SSLSocket : Socket
    {
        public void SetEnabledProtocols(string[] protocols)
        {
        }
    }

    public class SSLContext : Java.Lang.Object
    {
        private SSLContext()
        {
        }

        public static SSLContext GetInstance(string protocol) => new SSLContext();

        /// <summary>
        /// Key managers, trust managers and the random source are ignored; Android uses them for
        /// the handshake.
        /// </summary>
        public void Init(IKeyManager[] km, ITrustManager[] tm, Java.Security.SecureRandom random)
        {
            SocketFactory = new DefaultFactory();
        }

        public SSLSocketFactory SocketFactory { get; private set; }

        private class DefaultFactory : SSLSocketFactory
        {
            public override string[] GetDefaultCipherSuites() => new string[0];
            public override string[] GetSupportedCipherSuites() => new string[0];
            public override Socket CreateSocket(Socket s, string host, int port, bool autoClose) => Open();
            public override Socket CreateSocket(string host, int port) => Open();
            public override Socket CreateSocket(string host, int port, InetAddress localHost, int localPort) => Open();
            public override Socket CreateSocket(InetAddress host, int port) => Open();
            public override Socket CreateSocket(InetAddress address, int port, InetAddress localAddress, int localPort) => Open();

            /// <summary>
            /// Host and port go unused and the socket is not connected, unlike Android's factory.
            /// </summary>
            private Socket Open() => new SSLSocket();
        }
    }
}
