/*
 * Adds two optional settings to the client, a connection timeout and a retry count.
 */
using System.Net.Http;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using Polly;

namespace OBRIVIK.MOB.COM.Rest
{
    public partial class Client : IClient
    {
        public long? TimeoutConnection { get; set; }

        public int? NumberOfRetries { get; set; }
    }
}
