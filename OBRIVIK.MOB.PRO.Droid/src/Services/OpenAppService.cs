/*
 * Opens the store listing for a package id, first through the market scheme and, if no installed
 * app handles that, through the store's web page.
 */
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Net;

using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class OpenAppService : IOpenAppService
    {
        public Task<bool> Launch(string stringUri)
        {
            try
            {
                Intent intent = new Intent(Intent.ActionView, Uri.Parse($"market://details?id={stringUri}"));
                // NewTask is needed because the activity is started from the application context
                // rather than from an activity.
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                Intent intent = new Intent(Intent.ActionView, Uri.Parse($"http://play.google.com/store/apps/details?id={stringUri}"));
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }

            return Task.FromResult(true);
        }
    }
}
