/*
 * Signs a user in against the SSO and builds the session from the replies. Login posts the
 * credentials and, on a SUCCESS status, stores the token and factory identifier, then calls
 * ReadPermissions with the same token source; GetPermissions reaches that reader on its own.
 * ReadPermissions posts for the stored token's access, fills App.Instance with entities, user id
 * and e-mail, then posts the first grant's role for its options and flattens them into
 * permissions. IsFAQAvailable reports whether a request to the given URL succeeds.
 */
using OBRIVIK.MOB.COM.Rest;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Models.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// Sign-in against the SSO: log-in, the user's access and permissions, and the FAQ check. SSO
    /// requests and replies are plain JSON; only user and password travel encrypted.
    /// </summary>
    public class LoginService : Services.BaseService.BaseService, ILoginService
    {
        /// <summary>
        /// Status a log-in reply must carry before the token is stored and permissions are read;
        /// any other value returns the reply with an empty permission list.
        /// </summary>
        private const string SUCCESS = "SUCCESS";

        /// <summary>
        /// Both services are looked up again on each access rather than kept in a field.
        /// </summary>
        protected IConfigurationService ConfigurationService => App.Instance.ServiceLocator.Get<IConfigurationService>();
        protected IStorageService StorageService => App.Instance.ServiceLocator.Get<IStorageService>();

        public async Task<Attempt<bool>> IsFAQAvailable(string url)
        {
            var request = new FaqRequest
            {
                AppIdentifier = ConfigurationService.HeaderAppIdentifierValue,
                Version = App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion
            };

            return await ExecuteLongRunningFunction(request, async input =>
            {
                // A fresh token source that is kept nowhere, so this request cannot be cancelled
                // from outside.
                var response = await RestClient.Instance.Get(url, input, new CancellationTokenSource());
                Logger.RequestResponseLog(response);
                // Only the HTTP success flag counts; the body is not read, so any successful reply
                // means the FAQ is available.
                return response.Success;
            });
        }

        public async Task<Attempt<LoginResponse>> Login(LoginRequest request)
        {
            var url = ConfigurationService.SSOURL + ConfigurationService.LoginMethod;

            return await ExecuteLongRunningFunction(request, async input =>
            {
                // The same source is passed to ReadPermissions, so the log-in and both permission
                // requests share it.
                var cancellationTokenSource = new CancellationTokenSource();
                var response = await RestClient.Instance.Post(url, input, cancellationTokenSource);
                Logger.RequestResponseLog(response);
                var result = response.Body.ToObject<LoginResponse>();
                // Set before the status check so a failed log-in still returns a non-null, empty
                // list.
                result.PermissionList = new List<UserPermission>();

                if (result.Status == SUCCESS)
                {
                    // BaseRequest sends this token; the maquila selects the theme.
                    StorageService.AccessToken = result.Token;
                    // A missing factory config or factory gives 0.
                    StorageService.MaquilaIdentifier = result.FactoryConfig?.Factory?.Identifier ?? 0;
                    // ReadPermissions reads the access of the stored token, so it has to run after
                    // the assignment above.
                    result.PermissionList = (await ReadPermissions(cancellationTokenSource)).PermissionList;
                }
                return result;
            }, true);
        }

        public async Task<Attempt<PermissionsResponse>> GetPermissions(CancellationTokenSource cancellationTokenSource)
        {
            return await ExecuteLongRunningFunction(cancellationTokenSource, ReadPermissions);
        }

        /// <summary>
        /// Reads the access of the stored token, then the options of the user's role. It fills the
        /// session (user, e-mail, permissions) and the entities whose accounts the app shows.
        /// </summary>
        private async Task<PermissionsResponse> ReadPermissions(CancellationTokenSource cancellationTokenSource)
        {
            var response = await RestClient.Instance.Post(ConfigurationService.SSOURL + ConfigurationService.PermissionsMethod, new PermissionsRequest(), cancellationTokenSource);
            Logger.RequestResponseLog(response);
            var result = response.Body.ToObject<PermissionsResponse>();
            // Starts empty so an invalid reply ends with no permissions in the session below.
            result.PermissionList = new List<UserPermission>();

            if (result.IsValid)
            {
                // A null grant list counts as empty: UserEntityList becomes empty and the options
                // request gets a null role.
                var grants = result.Access.EntityGrantListSesion ?? new EntityGrantSessionDTO[0];
                // Grants without a UserEntityWem are skipped.
                App.Instance.UserEntityList = grants.Where(x => x.UserEntityWem != null).Select(x => x.UserEntityWem).ToList();
                // A text that is not an integer gives 0, for example "abc" gives 0 and "42" gives
                // 42.
                App.Instance.Session.UserIdentifier = int.TryParse(result.Access.UserIdentifier, out int userIdentifier) ? userIdentifier : 0;
                App.Instance.Session.UserEmail = result.Access.Email;

                // Only the first grant's role is asked for; options of the user's other grants are
                // not read.
                var optionsRequest = new OptionsRequest { RoleIdentifier = grants.FirstOrDefault()?.RoleIdentifier.ToString() };
                var optionsResponse = await RestClient.Instance.Post(ConfigurationService.SSOURL + ConfigurationService.OptionsMethod, optionsRequest, cancellationTokenSource);
                Logger.RequestResponseLog(optionsResponse);
                // A null options reply or option list gives an empty permission list.
                result.PermissionList = ToPermissionList(optionsResponse.Body.ToObject<OptionsResponse>()?.OptionList);
            }

            // Runs for invalid replies too, so they clear the session's permissions.
            App.Instance.Session.PermissionList = result.PermissionList;
            return result;
        }

        /// <summary>
        /// Options and their sub-options whose Description names a UserPermission.
        /// </summary>
        private static IList<UserPermission> ToPermissionList(IEnumerable<OptionDTO> optionList)
        {
            // Walks options depth first; each Description that parses as a UserPermission is added
            // once. For Login with sub-options AccountBalance, Login and Other the result is
            // Login, AccountBalance. Enum.TryParse is case-sensitive here and also accepts
            // numbers, so "3" gives BalanceAssignment.
            var permissionList = new List<UserPermission>();
            foreach (var option in optionList ?? Enumerable.Empty<OptionDTO>())
            {
                if (Enum.TryParse(option.Description, out UserPermission permission) && !permissionList.Contains(permission))
                {
                    permissionList.Add(permission);
                }
                // ToList fixes the sub-options' new permissions before AddRange changes the list
                // that Except compares against.
                permissionList.AddRange(ToPermissionList(option.OptionList).Except(permissionList).ToList());
            }
            return permissionList;
        }
    }
}
