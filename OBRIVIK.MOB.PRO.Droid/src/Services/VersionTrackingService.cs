/*
 * Looks up the app version shown on its store page by downloading the page and pulling out the
 * text next to the Current Version label, with a progress indicator shown during the request. The
 * result reports success with the version, success with an empty string when the label is not
 * found, or an internal error with the default message on any exception.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class VersionTrackingService : IVersionTrackingService
    {
        public string MarketURL => TicketPro.CurrentActivity?.PackageName;
        protected IHudService HudService => App.Instance.ServiceLocator.Get<IHudService>();

        public async Task<Attempt<string>> GetCurrentStoreVersion()
        {
            // The current activity's package name is appended to the configured base URL, and
            // English is requested, matching the English label in the pattern below.
            string VersionURL = App.Instance.Config.UrlMarketAndroidValue + TicketPro.CurrentActivity?.PackageName + "&hl=en";
            Attempt<string> result = new Attempt<string>(AttemptResult.Success, string.Empty);

            await HudService.ShowProgressAsync();
            try
            {
                // The handler is passed as owned, so disposing the client disposes it too.
                using (HttpClient client = new HttpClient(new HttpClientHandler(), true))
                {
                    HttpResponseMessage response = null;
                    response = await client.GetAsync(new Uri(VersionURL));
                    string source = await response.Content.ReadAsStringAsync();
                    var match = Regex.Match(source, @"<div[^>]*>Current Version</div><span[^>]*><div[^>]*><span[^>]*>(.*?)<");
                    var group = match.Groups[1];
                    if (group.Success)
                    {
                        result.Result = group.Value.Trim();
                    }
                }
            }
            catch
            {
                result.Status = AttemptResult.InternalError;
                result.Error = AppResources.ErrorMessageDefault;
            }
            finally
            {
                // Hidden in finally so the indicator goes away whether the request succeeds or
                // fails.
                await HudService.HideProgressAsync();
            }

            return result;
        }
    }
}
