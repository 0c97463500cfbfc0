using System;
using System.Diagnostics;
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.PRO.Shared.Models.Response;

namespace OBRIVIK.MOB.PRO.Shared.Helpers
{
    /// <summary>
    /// Debug log of a REST call. It never throws.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Writes the request, the status and the body; when isEncrypted is true the body's
        /// EncodedMessage is also written decrypted with the service key.
        /// </summary>
        public static void RequestResponseLog(RestResponse response, bool isEncrypted = false)
        {
            try
            {
                Debug.WriteLine($"REQUEST:{response?.StringRequest}\nRESPONSE {(int?)response?.Code}:\n{response?.Body}");
                if (isEncrypted && !string.IsNullOrEmpty(response?.Body))
                {
                    var encoded = response.Body.ToObject<BaseResponse>()?.EncodedMessage;
                    Debug.WriteLine($"DECRYPTED:\n{App.Instance.Crypter?.Decrypt(encoded)}");
                }
            }
            catch (Exception exception)
            {
                Debug.WriteLine($"LOG ERROR: {exception.Message}");
            }
        }
    }
}
