/*
 * Calls the card endpoints: card list, lock and unlock reasons, transaction list, locking or
 * unlocking a card, and assigning balance to a card. Every call takes the same route: encrypt the
 * request's JSON, quote it, post it with the shared RestClient and log the request and reply. Each
 * call also runs through ExecuteLongRunningFunction, with an optional progress indicator. Read
 * calls decrypt the reply's EncodedMessage into a typed response, while the lock and dispersion
 * calls return only the HTTP success flag. The transaction call briefly changes the shared
 * client's timeout.
 */
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Models.Response;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public class CardApiService : Services.BaseService.BaseService, ICardApiService
    {
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();
        protected Services.ICrypter CryptoService => App.Instance.ServiceLocator.Get<Services.ICrypter>();

        /// <summary>
        /// The caller builds the request. The lambda serialises the captured request and does not
        /// use its own input parameter.
        /// </summary>
        public async Task<Attempt<GetCardListResponse>> GetListAsync(GetCardListRequest request, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            // The URL is the configured base plus the card list method path, the same pattern as
            // every other call here.
            var url = ConfigurationService.TcUrl + ConfigurationService.GetCardListMethod;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                var attempt = response.Body.ToObject<GetCorporateLevelListResponse>();
                // The decrypted payload is returned whole as GetCardListResponse; the outer reply
                // is read only to reach EncodedMessage.
                return CryptoService.Decrypt(attempt.EncodedMessage).ToObject<GetCardListResponse>();
            }, showProgress);
        }

        public async Task<Attempt<IList<BlockingReasonDTO>>> GetLockOrUnlockReasonListAsync(bool isUnlock, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var url = ConfigurationService.TcUrl + ConfigurationService.GetBlockingReasonListMethod;

            // The request is built here and reaches the lambda as its parameter. isUnlock decides
            // whether lock or unlock reasons are requested.
            return await ExecuteLongRunningFunction(new GetBlockingReasonListRequest(isUnlock), async request =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                var attempt = response.Body.ToObject<GetBlockingReasonListResponse>();
                // Only the BlockingReasonList of the decrypted reply is returned to the caller.
                return CryptoService.Decrypt(attempt.EncodedMessage).ToObject<GetBlockingReasonListResponse>().BlockingReasonList;
            }, showProgress);
        }

        public async Task<Attempt<IList<Transaction>>> GetTransactionListAsync(Account account, Card card, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var request = new GetTransactionListRequest(account, card);
            // The account and card together select whose transactions are requested from the
            // filtered-list endpoint.
            var url = ConfigurationService.TcUrl + ConfigurationService.GetTransactionFilteredList;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                // This is set on the shared RestClient instance, so the earlier timeout is put back
                // once the reply is in.
                var timeout = RestClient.Instance.TimeoutConnection;
                // For this request only, the connection timeout is set to 120000.
                RestClient.Instance.TimeoutConnection = 120000;
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                RestClient.Instance.TimeoutConnection = timeout;
                Helpers.Logger.RequestResponseLog(response, true);
                // Both the outer reply and the decrypted payload are read as
                // GetTransactionListResponse.
                var attempt = response.Body.ToObject<GetTransactionListResponse>();
                var transactionListResponse = CryptoService.Decrypt(attempt.EncodedMessage).ToObject<GetTransactionListResponse>();

                IList<Transaction> result = new List<Transaction>();
                // A null TransactionList yields an empty result list rather than a failure.
                if (transactionListResponse.TransactionList != null)
                {
                    foreach (var item in transactionListResponse.TransactionList)
                    {
                        result.Add(new Transaction()
                        {
                            Identifier = item.AuthorizationRequestIdentifier,
                            Description = AppResources.TransactionListLabel,
                            DateTime = item.TransactionTime,
                            Amount = -item.TransactionAmount
                        });
                    }
                }
                return result;
            }, showProgress);
        }

        public async Task<Attempt<bool>> LockOrUnlockCardAsync(Account account, Card card, BlockingReasonDTO reason, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var url = ConfigurationService.TcUrl + ConfigurationService.LockCardMethod;
            // The account, the card and the chosen BlockingReasonDTO go into one request, which is
            // posted to LockCardMethod for both locking and unlocking.
            var request = new LockCardRequest(account, card, reason);

            return await ExecuteLongRunningFunction(request, async input =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                // The result follows response.Success; the reply body is not decrypted.
                return response.Success;
            }, showProgress);
        }

        public async Task<Attempt<bool>> CardDispersionAsync(Account account, Card card, double amount, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            // The amount travels as a double inside DispersionRequest and is posted to the
            // assign-balance endpoint.
            var request = new DispersionRequest(account, card, amount);
            var url = ConfigurationService.TcUrl + ConfigurationService.AssignBalanceMethod;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                // Like the lock call, the result follows response.Success.
                return response.Success;
            }, showProgress);
        }
    }
}
