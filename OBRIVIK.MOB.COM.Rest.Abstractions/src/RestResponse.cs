/*
 * Holds the outcome of a call made through IClient: status code, text body, raw bytes, content
 * type and a request string.
 */
using OBRIVIK.MOB.COM.Rest.Abstractions;
using System.Net;

namespace OBRIVIK.MOB.COM.Rest
{
    public class RestResponse
    {        
        private byte[] bytes;
        /// <summary>
        /// Only 200 OK counts as success, so a 201 or 204 response gives false.
        /// </summary>
        public bool Success { get => Code == HttpStatusCode.OK; }
        public HttpStatusCode Code { get; private set; }
        public string Body { get; private set; }
        public byte[] Bytes
        {
            get
            {
                // Bytes can be read once: the first read returns a copy and clears the field, so
                // every later read returns null.
                if (this.bytes != null)
                {
                    byte[] dup = new byte[this.bytes.Length];
                    this.bytes.CopyTo(dup, 0);
                    this.bytes = null;
                    return dup;
                }

                return this.bytes;
            }
        }
        public ContentType ContentType { get; set; }
        public string StringRequest { get; private set; }
        public RestResponse(HttpStatusCode code, string body, byte[] bytes, ContentType contentType, string stringRequest)
        {
            Code = code;
            Body = body;
            this.bytes = bytes;
            ContentType = contentType;
            StringRequest = stringRequest;
        }
    }
}
