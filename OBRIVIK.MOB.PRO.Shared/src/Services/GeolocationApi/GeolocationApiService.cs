/*
 * Fetches stations, a token and driving routes. GetListAsync and GetToken run inside
 * ExecuteLongRunningFunction: the station request is encrypted and posted, and the reply's
 * EncodedMessage is decrypted and parsed again to get the real result, while GetToken posts
 * form-encoded credentials and returns the access token. GetRoute calls the Google Directions
 * endpoint, at the configured maps base URL, directly with HttpClient, shows and hides its own
 * progress indicator and turns failures into an Error attempt.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Models.Response;
using OBRIVIK.MOB.PRO.Shared.Services.BaseService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OBRIVIK.MOB.PRO.Shared.Services.GeolocationApi
{
    public class GeoLocationApiService : BaseService.BaseService, IGeoLocationApiService
    {
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();
        protected ICrypter CryptoService => App.Instance.ServiceLocator.Get<ICrypter>();

        public async Task<Attempt<System.Collections.Generic.IList<StationDTO>>> GetListAsync(LocationRegionDTO location, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            GetStationFilteredListRequest request = new GetStationFilteredListRequest(location);

            var baseUrl = $"{ConfigurationService.TcUrl}{ConfigurationService.GetStationListMethod}";

            return await ExecuteLongRunningFunction(request, async input =>
            {
                // The ciphertext is wrapped in double quotes so the body is a JSON string literal;
                // request and input are the same object.
                var body = "\"" + CryptoService.Encrypt(request.ToJson(), false) + "\"";

                RestResponse response = await RestClient.Instance.Post(baseUrl, new RestRequest { Body = body }, cancellationTokenSource);

                Logger.RequestResponseLog(response, true);

                // The outer reply only carries the encrypted payload; the decrypted JSON, parsed
                // again into the same type, holds InternalSuccess and StationList.
                GetStationFilteredListResponse output = response.Body.ToObject<GetStationFilteredListResponse>();

                output = CryptoService.Decrypt(output.EncodedMessage, false).ToObject<GetStationFilteredListResponse>();

                // A false InternalSuccess gives null inside a Success attempt, so callers must
                // check Result for null as well as Status.
                if (output.InternalSuccess)
                {
                    return output.StationList;
                }
                else
                {
                    return null;
                }
            }, showProgress);
        }

        public async Task<Attempt<string>> GetToken(CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            EDGBaseRequest request = new EDGBaseRequest();

            return await ExecuteLongRunningFunction(request, async input =>
            {
                // Posts the EDGBaseRequest itself, so its credential fields go form-encoded to the
                // token URL.
                RestResponse response = await RestClient.Instance.Post(ConfigurationService.TokenMapUrl, request, cancellationTokenSource);

                Logger.RequestResponseLog(response);

                var output = response.Body.ToObject<GetTokenResponse>();

                return output.Token;
            }, showProgress);
        }

        const string ROUTE_TYPE = "driving";
        /// <summary>
        /// Only the query part after the question mark is used, with origin, destination, mode and
        /// key as its placeholders.
        /// </summary>
        const string URL_DIRECTIONS = "https://maps.googleapis.com/maps/api/directions/json?origin={0}&destination={1}&mode={2}&key={3}";
        /// <summary>
        /// SelectToken paths: the encoded overview polyline of the first route, and the distance
        /// value of that route's first leg.
        /// </summary>
        const string JSON_PATH_ROUTE = "routes[0].overview_polyline.points";
        const string JSON_PATH_DISTANCE = "routes[0].legs[0].distance.value";

        public async Task<Attempt<string>> GetRoute(GoogleApiRequest routeRequest, bool showProgress = true)
        {
            if (showProgress)
                await HudService.ShowProgressAsync();

            // Starts as Success with an empty string, so an empty response body returns Success
            // with an empty Result.
            Attempt<string> result = new Attempt<string>(AttemptResult.Success, string.Empty);

            try
            {
                using (HttpClient client = new HttpClient(new HttpClientHandler()))
                {
                    // The status code is not inspected; any body is parsed, and if it lacks
                    // routes[0], SelectToken returns null, so ToString throws and the catch turns
                    // the result into Error.
                    HttpResponseMessage response = await client.GetAsync(CreateUri(routeRequest));
                    string json = await response.Content.ReadAsStringAsync();

                    if (!string.IsNullOrEmpty(json))
                    {
                        var responseObject = JsonConvert.DeserializeObject<JObject>(json);
                        result.Result = responseObject.SelectToken(JSON_PATH_ROUTE).ToString();
                    }
                }
            }
            catch
            {
                result.Status = AttemptResult.Error;
                result.Error = AppResources.ErrorMessageDefault;
            }
            
            if (showProgress)
                await HudService.HideProgressAsync();

            return result;
        }

        Uri CreateUri(GoogleApiRequest request)
        {
            string url = string.Empty;
            string[] parameters = new string[0];

            // Appends the template's query string to MapsUrl, so the host comes from configuration
            // rather than from the template.
            url = ConfigurationService.MapsUrl + URL_DIRECTIONS.Substring(URL_DIRECTIONS.IndexOf('?'));
            parameters = new string[]
            {
                ToParameter(request.InitialPosition),
                ToParameter(request.FinalPosition),
                ROUTE_TYPE,
                ConfigurationService.GoogleAPIKey
            };

            // string.Format fills origin, destination, mode and key in that order, for example
            // origin 19.43,-99.13.
            return new Uri(string.Format(url, parameters));
        }

        static string ToParameter(LocationDTO position)
        {
            // Formats with the invariant culture. For example, 19.43 and -99.13 become
            // "19.43,-99.13".
            return position.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + position.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
