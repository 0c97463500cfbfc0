/*
 * Carries a request's content type and its text or byte payload, all marked JsonIgnore so
 * serialization omits them.
 */
using Newtonsoft.Json;

namespace OBRIVIK.MOB.COM.Rest.Abstractions
{
    public class RestRequest
    {
        [JsonIgnore] public ContentType ContentType { get; set; } = ContentType.Json;
        [JsonIgnore] public string Body { get; set; } = null;
        [JsonIgnore] public byte[] Bytes { get; set; } = null;
    }
}
