/*
 * Fetches corporate-level accounts and their cost centres from the remote service. Each call
 * builds a request object, turns it into JSON, encrypts it and posts the quoted ciphertext to the
 * configured base URL plus a method path. All of this runs inside ExecuteLongRunningFunction from
 * the base service. The reply's EncodedMessage is decrypted and deserialised again, then mapped
 * into app model objects. Account rows are merged with the caller's user entity list by
 * CorporateLevelIdentifier.
 */
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.COM.Rest.Abstractions;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Models.Response;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public class AccountApiService : Services.BaseService.BaseService, IAccountApiService
    {
        /// <summary>
        /// Resolved through the service locator on every read rather than cached, so each use gets
        /// whatever the locator returns at that moment.
        /// </summary>
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();
        protected Services.ICrypter CryptoService => App.Instance.ServiceLocator.Get<Services.ICrypter>();
        
        public async Task<Attempt<IList<Account>>> GetListAsync(IList<UserEntityWemDTO> userEntityList, CancellationTokenSource cancellationTokenSource)
        {
            // Security is set to an empty SecurityDTO. The caller's user entity list goes into the
            // request and later also supplies most of the Account fields.
            var request = new GetCorporateLevelListRequest(userEntityList)
            {
                Security = new SecurityDTO()
            };

            // The endpoint is the configured base URL concatenated with the method path; no
            // separator is added here.
            var url = ConfigurationService.TcUrl + ConfigurationService.GetCorporateLevelListMethod;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                // The encrypted text is wrapped in double quotes so the body is sent as a JSON
                // string literal: ciphertext abc is sent as "abc".
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                // The outer reply is read only to reach EncodedMessage, and attempt is then
                // overwritten with the decrypted, deserialised inner response.
                var attempt = response.Body.ToObject<GetCorporateLevelListResponse>();
                attempt = CryptoService.Decrypt(attempt.EncodedMessage).ToObject<GetCorporateLevelListResponse>();

                IList<Account> resultList = new List<Account>();
                for (int i = 0; i < attempt.UserEntityList.Count; i++)
                {
                    var account = attempt.UserEntityList[i];
                    // Server rows are joined to the caller's entities by CorporateLevelIdentifier.
                    // If identifiers repeat, the first match wins, and the result keeps the
                    // server's row order.
                    var userEntity = userEntityList.FirstOrDefault(x => x.CorporateLevelIdentifier == account.CorporateLevelIdentifier);
                    // Only the account identifier and available balance come from the server row;
                    // the name, contract number and remaining identifiers come from the matching
                    // local entity.
                    resultList.Add(new Account()
                    {
                        Identifier = userEntity.CorporateLevelIdentifier,
                        CustomerContractCorporateLevelAccountIdentifier = account.CustomerContractCorporateLevelAccountIdentifier,
                        CustomerManagerIdentifier = userEntity.CustomerManagerIdentifier,
                        Amount = account.CorporateLevelAvailableBalance,
                        Name = userEntity.EntityName,
                        ContractNumberWem = userEntity.ContractNumberWem,
                        ManagerIdentifier = userEntity.ManagerIdentifier,
                        CustomerIdentifier = userEntity.EntityWemIdentifier,
                        PrimeCompanyIdentifier = userEntity.PrimeCompanyIdentifier,
                        UserIdentifier = userEntity.UserManagerIdentifier
                    });
                }
                return resultList;
            }, false);
        }

        public async Task<Attempt<IList<CostCenter>>> GetCostCenterListAsync(Account account, CancellationTokenSource cancellationTokenSource, bool showProgress = true)
        {
            var request = new GetCostCenterListRequest(account);

            var url = ConfigurationService.TcUrl + ConfigurationService.GetCostCenterListMethod;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                var jsonEncrypted = "\"" + CryptoService.Encrypt(request.ToJson()) + "\"";
                var response = await RestClient.Instance.Post(url, new RestRequest { Body = jsonEncrypted }, cancellationTokenSource);
                Helpers.Logger.RequestResponseLog(response, true);
                // The outer reply is read as GetCorporateLevelListResponse only to reach
                // EncodedMessage; the decrypted payload is then read as GetCostCenterListResponse.
                var attempt = response.Body.ToObject<GetCorporateLevelListResponse>();
                var costCenterListResponse = CryptoService.Decrypt(attempt.EncodedMessage).ToObject<GetCostCenterListResponse>();
                
                IList<CostCenter> resultList = new List<CostCenter>();
                // Each server item becomes a CostCenter built from its identifier and name,
                // keeping the server order.
                foreach (var item in costCenterListResponse.CostCenterList)
                {
                    resultList.Add(new CostCenter(item.Identifier, item.Name));
                }
                return resultList;
            }, showProgress);
        }
    }
}
