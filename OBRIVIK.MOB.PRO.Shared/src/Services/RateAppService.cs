/*
 * Sends rating requests to the configured facade URL: the request JSON is encrypted, wrapped as
 * the value property of a JSON object and posted through ExecuteLongRunningFunction. The reply's
 * UserExecuteResult field is decrypted and parsed again as the same response type. RateAppAsync
 * reports the decrypted success flag, and GetUserAppRateAsync returns the decrypted rating data.
 * Both methods build the URL and the request before the connectivity check runs.
 */
using System;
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
using Newtonsoft.Json.Linq;

namespace OBRIVIK.MOB.PRO.Shared.Services
{ 
    public class RateAppService : BaseService.BaseService, IRateAppService
    {
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();

        protected ICrypter CryptoService => App.Instance.ServiceLocator.Get<ICrypter>();

        public async Task<Attempt<bool>> RateAppAsync(int rating, string comment, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var baseUrl = $"{ConfigurationService.FacadeUrl}{ConfigurationService.FacadeUserExecuteMethod}";

            var externalRequest = new GetSetRatedAppRequest(UserOperation.AddRating, rating, comment);

            return await ExecuteLongRunningFunction(externalRequest, async input =>
            {
                // Encrypt and Decrypt both take true in these facade calls, while the station call
                // passes false.
                string internalProperties = CryptoService.Encrypt(input.ToJson(), true);

                JObject value = new JObject();

                // The posted body has the form {"value": ciphertext}, unlike the bare quoted
                // string sent to the station service.
                value.Add("value", internalProperties);

                RestResponse response = await RestClient.Instance.Post(baseUrl, new RestRequest { Body = value.ToJson() }, cancellationTokenSource);

                Logger.RequestResponseLog(response, true);

                var output = response.Body.ToObject<GetFacadeRatingExistResponse>();

                // Because output is typed as GetFacadeRatingExistResponse, EncodedMessage here is
                // the hiding property bound to UserExecuteResult.
                output = CryptoService.Decrypt(output.EncodedMessage, true).ToObject<GetFacadeRatingExistResponse>();

                // Output that parses to null counts as success; a false InternalSuccess returns
                // false inside a Success attempt.
                return output?.InternalSuccess ?? true;
            }, showProgress);
        }

        public async Task<Attempt<RatingExistsDTO>> GetUserAppRateAsync(CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var baseUrl = $"{ConfigurationService.FacadeUrl}{ConfigurationService.FacadeUserExecuteMethod}";

            // GetRatingExists is sent with rating 0 and no comment.
            var externalRequest = new GetSetRatedAppRequest(UserOperation.GetRatingExists, 0, null);

            return await ExecuteLongRunningFunction(externalRequest, async input =>
            {
                string internalProperties = CryptoService.Encrypt(input.ToJson(), true);

                JObject value = new JObject();

                value.Add("value", internalProperties);

                RestResponse response = await RestClient.Instance.Post(baseUrl, new RestRequest { Body = value.ToJson() }, cancellationTokenSource);

                Logger.RequestResponseLog(response, true);

                var output = response.Body.ToObject<GetFacadeRatingExistResponse>();

                output = CryptoService.Decrypt(output.EncodedMessage, true).ToObject<GetFacadeRatingExistResponse>();

                // A missing RatingExists gives an empty RatingExistsDTO instead of null; a null
                // output throws here, and the wrapper turns that into Error.
                return output.RatingExists ?? new RatingExistsDTO();
            }, showProgress);
        }
    }
}
