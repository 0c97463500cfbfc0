/*
 * Wraps an SSLSocketFactory so that each SSLSocket it creates has only TLS 1.2 enabled. Cipher
 * suite queries and every CreateSocket overload pass straight through to the wrapped factory, and
 * the result then goes through Patch.
 */
using Javax.Net;
using Javax.Net.Ssl;
using Java.Net;

namespace OBRIVIK.MOB.COM.Rest.Helpers
{
    public class Tls12SocketFactory : SSLSocketFactory
    {
        /// <summary>
        /// Also used by HttpCall as the protocol name passed to SSLContext.GetInstance.
        /// </summary>
        public const string TLS_V_1_2 = "TLSv1.2";
        private readonly SSLSocketFactory socketFactory;

        public Tls12SocketFactory(SSLSocketFactory socketFactory)
        {
            this.socketFactory = socketFactory;
        }

        public override string[] GetDefaultCipherSuites()
        {
            return socketFactory.GetDefaultCipherSuites();
        }

        public override string[] GetSupportedCipherSuites()
        {
            return socketFactory.GetSupportedCipherSuites();
        }

        public override Socket CreateSocket(Socket s, string host, int port, bool autoClose)
        {
            return Patch(socketFactory.CreateSocket(s, host, port, autoClose));
        }

        public override Socket CreateSocket(string host, int port)
        {
            return Patch(socketFactory.CreateSocket(host, port));
        }

        public override Socket CreateSocket(string host, int port, InetAddress localHost, int localPort)
        {
            return Patch(socketFactory.CreateSocket(host, port, localHost, localPort));
        }

        public override Socket CreateSocket(InetAddress host, int port)
        {
            return Patch(socketFactory.CreateSocket(host, port));
        }

        public override Socket CreateSocket(InetAddress address, int port, InetAddress localAddress, int localPort)
        {
            return Patch(socketFactory.CreateSocket(address, port, localAddress, localPort));
        }

        /// <summary>
        /// A socket that is not an SSLSocket is returned unchanged. SetEnabledProtocols replaces
        /// the whole list, so every other protocol version is off on a patched socket.
        /// </summary>
        private Socket Patch(Socket socket)
        {
            if (socket is SSLSocket sslSocket)
            {
                sslSocket.SetEnabledProtocols(new string[] { TLS_V_1_2 });
            }

            return socket;
        }
    }

}
