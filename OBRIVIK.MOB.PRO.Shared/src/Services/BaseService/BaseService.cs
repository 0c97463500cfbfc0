/*
 * Runs an async operation behind an optional progress indicator and a connectivity check, and
 * returns its result or failure in an Attempt instead of throwing.
 */
using System;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;

namespace OBRIVIK.MOB.PRO.Shared.Services.BaseService
{
	public class BaseService
	{
		protected IHudService HudService => App.Instance.ServiceLocator.Get<IHudService>();

		public async Task<Attempt<Output>> ExecuteLongRunningFunction<Input, Output>(Input input, Func<Input, Task<Output>> func, bool showProgress = false)
		{
			if (showProgress) {
				await HudService.ShowProgressAsync();
			}

			Attempt<Output> response = new Attempt<Output>(AttemptResult.Success, default(Output));

			// When offline, the indicator is hidden so the internet error can show; if the user
			// was not informed, the attempt becomes NoInternet, otherwise connectivity is checked
			// again below.
			if (! await App.Instance.ServiceLocator.Get<IConnectivityService>().IsConnected()) 
			{
				await HudService.HideProgressAsync();

				bool isUserInformed = await HudService.ShowInternetError();

				if(!isUserInformed) 
				{
					response = new Attempt<Output>(AttemptResult.NoInternet);
				}

				if (showProgress) {
					await HudService.ShowProgressAsync();
				}
			}

			if (response.Status == AttemptResult.Success) {
				// This second check catches a connection that is still missing after the dialog or
				// was lost since the first check.
				if (! await App.Instance.ServiceLocator.Get<IConnectivityService>().IsConnected()) {
					response.Status = AttemptResult.NoInternet;
				} else {
					try {
						response.Result = await func(input);
					} catch {
						response.Status = AttemptResult.Error;
						response.Error = AppResources.ErrorMessageDefault;
					}
				}
			}

			if (showProgress) {
				await HudService.HideProgressAsync();
			}

			return response;
		}
	}
}
