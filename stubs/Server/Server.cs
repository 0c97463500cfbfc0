// Stand-in for the app's back-end servers: one HttpListener on 127.0.0.1 that dispatches by path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using OBRIVIK.MOB.COM.Rest;

namespace OBRIVIK.MOB.PRO.Stubs
{
    /// <summary>
    /// Reads settings.json and seed.json, then answers the app's calls until stopped.
    /// </summary>
    public partial class Server
    {
        #region Reply
        /// <summary>
        /// What a route answers: status, content type and body.
        /// </summary>
        class Reply
        {
            public int Status = 200;
            public string ContentType = "application/json";
            public string Body;
        }

        /// <summary>
        /// An expected failure: answered with its 4xx status and message.
        /// </summary>
        class Refusal : Exception
        {
            public int Status { get; }

            public Refusal(int status, string message) : base(message)
            {
                Status = status;
            }
        }

        /// <summary>
        /// Leaves out RestResponse's own members (Code, Body, ...) when the app's response models are written.
        /// </summary>
        class ReplyContractResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                return base.CreateProperties(type, memberSerialization).Where(p => p.DeclaringType != typeof(RestResponse)).ToList();
            }
        }

        static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new ReplyContractResolver(),
            NullValueHandling = NullValueHandling.Ignore
        };
        #endregion

        HttpListener listener;
        readonly Dictionary<string, Func<HttpListenerRequest, string, Reply>> routes;

        public Settings Settings { get; }
        public State State { get; }
        public string BaseUrl => $"http://127.0.0.1:{Settings.Port}/";

        /// <summary>
        /// Loads settings.json and seed.json from the given folder (by default the program's own).
        /// </summary>
        public Server(string folder = null)
        {
            folder = folder ?? AppContext.BaseDirectory;
            Settings = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(Path.Combine(folder, "settings.json")));
            State = JsonConvert.DeserializeObject<State>(File.ReadAllText(Path.Combine(folder, "seed.json")));
            var now = DateTime.UtcNow;
            foreach (var transaction in State.Transactions)
            {
                transaction.TransactionTime = new DateTime(now.AddDays(-transaction.DaysAgo).Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
            }
            routes = new Dictionary<string, Func<HttpListenerRequest, string, Reply>>(StringComparer.OrdinalIgnoreCase)
            {
                ["/sso/login"] = Login,
                ["/sso/permissions"] = Permissions,
                ["/sso/options"] = Options,
                ["/tc/GetCorporateLevelList"] = Tc(GetCorporateLevelList),
                ["/tc/GetCostCenterList"] = Tc(GetCostCenterList),
                ["/tc/GetCardList"] = Tc(GetCardList),
                ["/tc/GetBlockingReasonList"] = Tc(GetBlockingReasonList),
                ["/tc/LockCard"] = Tc(LockCard),
                ["/tc/AssignBalance"] = Tc(AssignBalance),
                ["/tc/GetTransactionFilteredList"] = Tc(GetTransactionFilteredList),
                ["/tc/GetStationList"] = Tc(GetStationList),
                ["/facade/UserExecute"] = UserExecute,
                ["/edg/token"] = MapToken,
                ["/faq"] = Faq,
                ["/connectivity"] = Connectivity,
                ["/directions"] = Directions,
                ["/store"] = Store
            };
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            listener?.Close();
            listener = null;
        }

        async Task Listen()
        {
            var current = listener;
            while (current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await current.GetContextAsync();
                }
                catch (Exception) when (!current.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Reply reply;
            if (!routes.TryGetValue(request.Url.AbsolutePath.TrimEnd('/'), out var route))
            {
                reply = Json(new { Message = "No route " + request.Url.AbsolutePath }, 404);
            }
            else
            {
                try
                {
                    lock (State)
                    {
                        reply = route(request, body);
                    }
                }
                catch (Refusal refusal)
                {
                    reply = Json(new { Message = refusal.Message }, refusal.Status);
                }
                catch (JsonException ex)
                {
                    reply = Json(new { Message = "Bad JSON: " + ex.Message }, 400);
                }
                catch (Exception ex)
                {
                    // A fault of this server, not of the request.
                    reply = Json(new { Message = ex.ToString() }, 500);
                }
            }
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {request.HttpMethod} {request.Url.PathAndQuery} -> {reply.Status}");
            try
            {
                var bytes = Encoding.UTF8.GetBytes(reply.Body ?? string.Empty);
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType + "; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (HttpListenerException)
            {
                // The client went away.
            }
        }

        #region Helpers
        static Reply Json(object value, int status = 200)
        {
            return new Reply { Status = status, Body = JsonConvert.SerializeObject(value, JsonSettings) };
        }

        static Reply Text(string contentType, string text, int status = 200)
        {
            return new Reply { Status = status, ContentType = contentType, Body = text };
        }

        /// <summary>
        /// Reads a key of a request object as T, refusing the request when it is missing.
        /// </summary>
        static T Get<T>(JObject json, string key)
        {
            var token = json?[key];
            if (token == null || token.Type == JTokenType.Null)
            {
                throw new Refusal(400, "Missing " + key);
            }
            return token.ToObject<T>();
        }

        static JObject ParseObject(string json)
        {
            return JToken.Parse(json) as JObject ?? throw new Refusal(400, "A JSON object was expected");
        }

        /// <summary>
        /// AES-CBC/PKCS7 with the given base64 key and IV, as the app's Crypter does.
        /// </summary>
        static Aes CreateAes(string key, string iv)
        {
            var aes = Aes.Create();
            aes.Key = Convert.FromBase64String(key);
            aes.IV = Convert.FromBase64String(iv);
            return aes;
        }

        static string Encrypt(string text, string key, string iv)
        {
            using (var aes = CreateAes(key, iv))
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.EncryptCbc(bytes, aes.IV));
            }
        }

        static string Decrypt(string cipher, string key, string iv)
        {
            try
            {
                using (var aes = CreateAes(key, iv))
                {
                    return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipher), aes.IV));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentNullException)
            {
                throw new Refusal(400, "Cannot decrypt the request");
            }
        }
        #endregion
    }
}
