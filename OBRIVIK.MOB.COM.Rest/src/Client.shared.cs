/*
 * Turns a RestRequest object into an HTTP call, reading its properties by reflection, and sends it
 * under a retry policy. The verb methods call Execute, which hands a local adapter over
 * ExecuteCall to SharedExecute. SharedExecute checks the request's properties and appends the
 * query string built from RestParameterAttribute properties. Except for GET, it also builds the
 * body and content type. It then collects RestHeaderAttribute properties as headers and invokes
 * the adapter inside a Polly policy. The remaining helpers serialize bodies as JSON or form data,
 * convert between the ContentType enum and MIME strings, render a request as HTTP-like text for
 * logs, and read a stream to bytes.
 */
using OBRIVIK.MOB.COM.Rest.Abstractions;
using OBRIVIK.MOB.COM.Rest.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Polly;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.COM.Rest
{
    public partial class Client : IClient
    {
        public async Task<RestResponse> Execute(HttpMethod method, string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            // Adapts ExecuteCall to the delegate type SharedExecute expects, so SharedExecute can
            // run the call once per retry attempt.
            Task<RestResponse> ExecuteCaller(string callMethod, string callEndpoint, byte[] callBody, string callContentType, Dictionary<string, string> callHeaders, CancellationTokenSource callCts) => ExecuteCall(callMethod, callEndpoint, callBody, callContentType, callHeaders, callCts);

            return await this
                .SharedExecute(
                    request,
                    method,
                    endpoint,
                    cts,
                    ExecuteCaller);
        }

        /// <summary>
        /// Each verb helper only fixes the HttpMethod and delegates to Execute.
        /// </summary>
        public async Task<RestResponse> Delete(string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            return await Execute(HttpMethod.Delete, endpoint, request, cts);
        }

        public async Task<RestResponse> Get(string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            return await Execute(HttpMethod.Get, endpoint, request, cts);
        }

        public async Task<RestResponse> Patch(string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            return await Execute(HttpMethod.Patch, endpoint, request, cts);
        }

        public async Task<RestResponse> Post(string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            return await Execute(HttpMethod.Post, endpoint, request, cts);
        }

        public async Task<RestResponse> Put(string endpoint, RestRequest request, CancellationTokenSource cts)
        {
            return await Execute(HttpMethod.Put, endpoint, request, cts);
        }
    }

    public static class SharedExtensions
    {
        /// <summary>
        /// The "K" specifier writes "Z" for a UTC DateTime, an offset such as "+02:00" for a local
        /// one, and nothing for an unspecified kind. Both query parameters and JSON bodies use this
        /// format.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-ddTHH:mm:ssK";
        /// <summary>
        /// ToStringRequest removes these scheme prefixes so that the host is the text before the
        /// first slash.
        /// </summary>
        private const string HTTP = "http://";
        private const string HTTPS = "https://";

        public static async Task<RestResponse> SharedExecute(this Client client, RestRequest request, HttpMethod method, string endpoint, CancellationTokenSource cts, Func<string, string, byte[], string, Dictionary<string, string>, CancellationTokenSource, Task<RestResponse>> action)
        {
            // Validation runs before anything is built, so a non-nullable or missing required
            // property throws before any network call.
            request.CheckHeadersParametersAndProperties();
            endpoint = $"{endpoint}{request.GetParameterString()}";
            // For GET, body and content type are null whatever ContentType and Body the request
            // holds.
            var body = method == HttpMethod.Get ? null : request.GetBodyOrDefault();
            var contentType = method == HttpMethod.Get ? null : request.GetContentTypeOrDefault();
            // With no configured value there are 3 retries, so up to 4 attempts in all.
            var retries = client.NumberOfRetries ?? 3;
            // Retries on HttpRequestException or a 500 response and waits 2^attempt seconds
            // between tries. With 3 retries the waits are 2, 4 and 8 seconds, 14 in all. Any other
            // status code is returned at once, and any other exception propagates at once. When
            // retries run out, Polly returns the last 500 response or rethrows the last handled
            // exception.
            var retryPolicy = Policy.Handle<System.Net.Http.HttpRequestException>()
                                    .OrResult<RestResponse>(r => r.Code == System.Net.HttpStatusCode.InternalServerError)
                                    .WaitAndRetryAsync(retries, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));
            var headers = request.GetAttributes<RestHeaderAttribute>();
            // Every attempt reuses the same endpoint, body array and header dictionary built
            // above. The method name is upper-cased, as in "PATCH".
            return await retryPolicy.ExecuteAsync(async () => await action.Invoke(method.ToString().ToUpper(), endpoint, body, contentType, headers, cts));
        }

        /// <summary>
        /// Bools become "true"/"false" and DateTimes use DATE_FORMAT; anything else goes through
        /// Convert.ToString with the invariant culture.
        /// </summary>
        public static string ToStringParameter(this object obj)
        {
            // Example: true gives "true", 1.5m gives "1.5" under any current culture, and a UTC
            // DateTime gives a string ending in "Z".
            return obj is bool ? Convert.ToString(obj).ToLower() : obj is DateTime ? ((DateTime)obj).ToString(DATE_FORMAT, CultureInfo.InvariantCulture) : Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Values are URL-escaped. Returns "" when there are no parameters, otherwise
        /// a string starting with "?", e.g. "?a=1&amp;b=x".
        /// </summary>
        public static string GetParameterString(this RestRequest obj)
        {
            var str = string.Empty;
            // The separator starts empty so the first pair has none, and it becomes "&" after each
            // pair. Keys are written unescaped.
            var and = string.Empty;
            foreach (var par in obj.GetAttributes<RestParameterAttribute>())
            {
                str = $"{str}{and}{par.Key}={Uri.EscapeDataString(par.Value)}";
                and = "&";
            }

            return !string.IsNullOrEmpty(str) ? $"?{str}" : string.Empty;
        }

        /// <summary>
        /// Keys are the attribute Name and values come from ToStringParameter. Properties whose
        /// value is null are left out, so unset values never reach the URL or headers. A null
        /// request gives an empty dictionary. Two properties with the same attribute Name make
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> GetAttributes<T>(this RestRequest obj) where T : BaseAttribute
        {
            var attributes = new Dictionary<string, string>();
            if (obj == null)
            {
                return attributes;
            }

            foreach (var propertyInfo in obj.GetType().GetProperties())
            {
                if (propertyInfo.GetCustomAttribute<T>() is T attribute)
                {
                    var value = propertyInfo.GetValue(obj);
                    if (value != null)
                    {
                        attributes.Add(attribute.Name, value.ToStringParameter());
                    }
                }
            }

            return attributes;
        }

        public static string ToStringRequest(this string endpoint, string method, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            endpoint = endpoint.Replace(HTTP, string.Empty).Replace(HTTPS, string.Empty);
            var host = endpoint.Split('/')[0];
            var uri = endpoint.Substring(host.Length);
            var str = $"{Environment.NewLine}{method} {uri}{Environment.NewLine}Host: {host}{Environment.NewLine}"; 
            // GET gets no Content-Type line and no body section, matching SharedExecute, which
            // sends neither for GET.
            if (method != HttpMethod.Get.ToString().ToUpper())
            {
                str = $"{str}Content-Type: {contentType}{Environment.NewLine}";
            }

            foreach (var header in headers)
            {
                str = $"{str}{header.Key}: {header.Value}{Environment.NewLine}";
            }

            if (method != HttpMethod.Get.ToString().ToUpper())
            {
                // The body is decoded as UTF-8 whatever its type, so binary content appears as
                // decoded text. A non-empty JSON body is re-indented by JToken.ToString.
                var stringbody = (body == null ? string.Empty : Encoding.UTF8.GetString(body));
                // An empty JSON body, which ToJson gives when no property is set, stays as it is.
                stringbody = contentType == ContentType.Json.ToContentTypeString() && stringbody.Length > 0 ? JToken.Parse(stringbody).ToString() : stringbody;
                str = $"{str}{Environment.NewLine}{stringbody}";
            }
            // Ends the block with one more newline.
            str = $"{str}{Environment.NewLine}";
            return str;
        }

        public static string ToJson(this RestRequest obj)
        {
            // Null properties are omitted and dates use DATE_FORMAT, with output on one line.
            var jsonSettings = new JsonSerializerSettings()
            {
                ContractResolver = new ShouldSerializeContractResolver(),
                NullValueHandling = NullValueHandling.Ignore,
                DateFormatString = DATE_FORMAT
            };
            var json = JsonConvert.SerializeObject(obj, Formatting.None, jsonSettings);
            // A request with nothing to serialize gives "{}", which is turned into "" so the body
            // is empty rather than an empty object.
            return json != "{}" ? json : string.Empty;
        }

        /// <summary>
        /// Form encoding for body properties. Properties with JsonIgnore or any BaseAttribute
        /// (header or parameter) are skipped, and the key follows JsonProperty. Values are
        /// URL-escaped.
        /// </summary>
        public static string ToQueryParameterString(this RestRequest obj)
        {
            // A null request gives "". Unlike GetParameterString there is no leading "?", since
            // this text is the body itself. Keys are not escaped.
            var str = string.Empty;
            if (obj != null)
            {
                var and = string.Empty;
                foreach (var propertyInfo in obj.GetType().GetProperties())
                {
                    var value = propertyInfo.GetValue(obj);

                    if (value != null && propertyInfo.GetCustomAttribute<JsonIgnoreAttribute>() == null && propertyInfo.GetCustomAttribute<BaseAttribute>() == null)
                    {
                        var jsonPropertyAttribute = propertyInfo.GetCustomAttribute<JsonPropertyAttribute>();
                        var key = jsonPropertyAttribute == null ? propertyInfo.Name : jsonPropertyAttribute.PropertyName;
                        str = $"{str}{and}{key}={Uri.EscapeDataString(value.ToStringParameter())}";
                        and = "&";
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Precedence: Bytes, then Body, then serializing the properties as JSON or form, depending
        /// on ContentType. When both Bytes and Body are null and the type is neither JSON nor form,
        /// the body is empty.
        /// </summary>
        public static byte[] GetBodyOrDefault(this RestRequest restRequest)
        {
            // A null request gives a null body. For a JSON request with no set properties, ToJson
            // returns "", so the body is a zero-length array rather than null.
            byte[] body = null;
            if (restRequest != null)
            {
                if (restRequest.ContentType == ContentType.Json && restRequest.Body == null && restRequest.Bytes == null)
                {
                    body = Encoding.UTF8.GetBytes(restRequest.ToJson());
                }
                else if (restRequest.ContentType == ContentType.FormUrlEncoded && restRequest.Body == null && restRequest.Bytes == null)
                {
                    body = Encoding.UTF8.GetBytes(restRequest.ToQueryParameterString());
                }
                else if (restRequest.Bytes == null)
                {
                    // Reached when Bytes is null and either the type is neither JSON nor form, or
                    // Body is set. Example: ContentType Xml with Body "<a/>" sends the UTF-8 bytes
                    // of that text.
                    body = Encoding.UTF8.GetBytes(restRequest.Body ?? string.Empty);
                }
                else
                {
                    body = restRequest.Bytes;
                }
            }

            return body;
        }

        public static string GetContentTypeOrDefault(this RestRequest restRequest)
        {
            // A null request gives "" rather than null. A ContentType value outside the mapping
            // throws from ToContentTypeString.
            var contentType = string.Empty;
            if (restRequest != null)
            {
                contentType = restRequest.ContentType.ToContentTypeString();
            }

            return contentType;
        }

        /// <summary>
        /// Two checks run on each public property, and the first failure in reflection order
        /// throws. A readable property without JsonIgnore must have a nullable type, so an unset
        /// value is null and the null-skipping in GetAttributes and ToJson applies. A RestRequired
        /// property must not be null, and this check runs even on JsonIgnore properties.
        /// </summary>
        public static void CheckHeadersParametersAndProperties(this RestRequest obj)
        {
            if (obj != null)
            {
                foreach (var propertyInfo in obj.GetType().GetProperties())
                {
                    if (propertyInfo.GetGetMethod() != null && propertyInfo.GetCustomAttribute<JsonIgnoreAttribute>() == null)
                    {
                        if (!propertyInfo.IsNullable())
                        {
                            throw new ArgumentException("All Headers, Parameters and Properties should be Nullables", propertyInfo.Name);
                        }
                    }

                    if (propertyInfo.GetCustomAttribute<RestRequiredAttribute>() != null && propertyInfo.GetValue(obj) == null)
                    {
                        // The one-string constructor sets ParamName, so the text "X is required"
                        // becomes the exception's parameter name.
                        throw new ArgumentNullException($"{propertyInfo.Name} is required");
                    }
                }
            }
        }

        /// <summary>
        /// Reference types and Nullable&lt;T&gt; pass; every other value type, enums and structs
        /// included, is rejected.
        /// </summary>
        public static bool IsNullable(this System.Reflection.PropertyInfo property)
        {
            var type = property.PropertyType;

            // Example: int? and string pass, while int, decimal, DateTime and TimeSpan fail.
            return !type.IsPrimitive &&
            !new[] { typeof(decimal), typeof(DateTime) }.Contains(type) &&
            (!type.IsValueType || Nullable.GetUnderlyingType(type) != null);
        }

        /// <summary>
        /// Each enum member maps to one MIME string, and ToContentType below maps the same strings
        /// back. A value not listed throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ToContentTypeString(this ContentType contentType)
        {
            switch (contentType)
            {
                case ContentType.Json:
                    return "application/json";
                case ContentType.FormUrlEncoded:
                    return "application/x-www-form-urlencoded";
                case ContentType.JavaScript:
                    return "application/javascript";
                case ContentType.Xml:
                    return "application/xml";
                case ContentType.Zip:
                    return "application/zip";
                case ContentType.ZipCompressed:
                    return "application/x-zip-compressed";
                case ContentType.Pdf:
                    return "application/pdf";
                case ContentType.Sql:
                    return "application/sql";
                case ContentType.LdJson:
                    return "application/ld+json";
                case ContentType.Mpeg:
                    return "audio/mpeg";
                case ContentType.Vorbis:
                    return "audio/vorbis";
                case ContentType.FormData:
                    return "multipart/form-data";
                case ContentType.TxtCss:
                    return "text/css";
                case ContentType.Html:
                    return "text/html";
                case ContentType.Csv:
                    return "text/csv";
                case ContentType.PlainText:
                    return "text/plain";
                case ContentType.Png:
                    return "image/png";
                case ContentType.Jpeg:
                    return "image/jpeg";
                case ContentType.Gif:
                    return "image/gif";
                case ContentType.OctetStream:
                    return "application/octet-stream";
                case ContentType.ApplicationCsv:
                    return "application/csv";
                case ContentType.ApplicationVndMsExcel:
                    return "application/vnd.ms-excel";
                default:
                    throw new ArgumentOutOfRangeException(nameof(contentType));
            }
        }

        public static ContentType ToContentType(this string contentType)
        {
            // Drops parameters after ";", so "application/json; charset=utf-8" becomes
            // "application/json". The match is exact and case-sensitive, so "Application/JSON" or
            // a type with a space before ";" throws, and a null input throws on Split.
            contentType = contentType.Split(';')[0];
            switch (contentType)
            {
                case "application/json":
                    return ContentType.Json;
                case "application/x-www-form-urlencoded":
                    return ContentType.FormUrlEncoded;
                case "application/javascript":
                    return ContentType.JavaScript;
                case "application/xml":
                    return ContentType.Xml;
                case "application/zip":
                    return ContentType.Zip;
                case "application/x-zip-compressed":
                    return ContentType.ZipCompressed;
                case "application/pdf":
                    return ContentType.Pdf;
                case "application/sql":
                    return ContentType.Sql;
                case "application/ld+json":
                    return ContentType.LdJson;
                case "audio/mpeg":
                    return ContentType.Mpeg;
                case "audio/vorbis":
                    return ContentType.Vorbis;
                case "multipart/form-data":
                    return ContentType.FormData;
                case "text/css":
                    return ContentType.TxtCss;
                case "text/html":
                    return ContentType.Html;
                case "text/csv":
                    return ContentType.Csv;
                case "text/plain":
                    return ContentType.PlainText;
                case "image/png":
                    return ContentType.Png;
                case "image/jpeg":
                    return ContentType.Jpeg;
                case "image/gif":
                    return ContentType.Gif;
                case "application/octet-stream":
                    return ContentType.OctetStream;
                case "application/csv":
                    return ContentType.ApplicationCsv;
                case "application/vnd.ms-excel":
                    return ContentType.ApplicationVndMsExcel;
                default:
                    throw new ArgumentOutOfRangeException(nameof(contentType));
            }
        }

        /// <summary>
        /// Reads from the stream's current position to its end and leaves the stream open. Example:
        /// 40000 bytes are read as chunks of 16384, 16384 and 7232, until Read returns 0.
        /// </summary>
        public static byte[] ToByteArray(this Stream stream)
        {
            var buffer = new byte[16384]; // 16Kb

            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
