/*
 * Supplies app and device details to shared code and opens the app's store listing. Every member
 * except DevicePlatform and the Build-based values reads from TicketPro.CurrentActivity, which
 * must be non-null. Package information is looked up again on every property read rather than
 * cached.
 */
using Android.Content;
using Android.Net;
using Android.OS;

using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class GeneralService : IGeneralService
    {
        public string PackageName
        {
            get { return TicketPro.CurrentActivity.PackageName; }
        }

        public string AppVersion
        {
            get
            {
                return TicketPro.CurrentActivity.PackageManager.GetPackageInfo(TicketPro.CurrentActivity.PackageName, 0).VersionName;
            }
        }

        public string DevicePlatform
        {
            get { return "Android"; }
        }

        public string DeviceBrandOrModel
        {
            get { return $"{Build.Manufacturer} {Build.Model}"; }
        }

        public string AppBundle
        {
            get
            {
                // VersionCode is the integer build number, returned as text, for example "42".
                return $"{TicketPro.CurrentActivity.PackageManager.GetPackageInfo(TicketPro.CurrentActivity.PackageName, 0).VersionCode}";
            }
        }

        public string DeviceSystemVersion
        {
            get
            {
                // Sdk is the numeric API level as a string, such as "28", not the marketing
                // release name.
                return Build.VERSION.Sdk;
            }
        }

        public void ShowAppInStore()
        {
            string appPackageName = TicketPro.CurrentActivity.PackageName;
            try
            {
                // The market: scheme is handled by an installed store app. If starting it throws,
                // the web listing URL is opened instead, and that second StartActivity has no
                // guard of its own.
                TicketPro.CurrentActivity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + appPackageName)));
            }
            catch
            {
                TicketPro.CurrentActivity.StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + appPackageName)));
            }
        }
    }
}
