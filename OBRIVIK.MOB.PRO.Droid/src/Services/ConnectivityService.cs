/*
 * Checks network connectivity and reports the device's local IP address on Android. IsConnected
 * first asks the ConnectivityManager whether there is an active network that is available and
 * connected. Only if there is does it start an InternetCheck task, which makes a real HTTP request
 * in the background. The task's bool comes back on the UI thread through its Result callback into
 * a TaskCompletionSource, which the caller awaits. GetIpAddress does not use any of this; it scans
 * the network interfaces on its own.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;

using Android.Content;
using Android.Net;
using Android.OS;

using OBRIVIK.MOB.PRO.Shared.Services;

using Org.Apache.Http.Client.Methods;
using Org.Apache.Http.Impl.Client;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class ConnectivityService : IConnectivityService
    {
        /// <summary>
        /// DoInBackground runs off the UI thread and returns a boxed bool; the AsyncTask then hands
        /// that value to OnPostExecute on the UI thread.
        /// </summary>
        class InternetCheck : AsyncTask
        {
            public System.Action<bool> Result { get; set; }

            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
            {
                var connected = false;

                try
                {
                    // Any response counts as online, whatever its status code; only an exception
                    // leaves connected false. The client's connections are closed once answered.
                    var client = new DefaultHttpClient();
                    client.Execute(new HttpGet(URL_TO_CHECK));
                    client.ConnectionManager.Shutdown();
                    connected = true;
                }
                catch
                {
                }

                return connected;
            }

            protected override void OnPostExecute(Java.Lang.Object result)
            {
                // If Result was never set, the outcome is dropped and nobody is told.
                Result?.Invoke((bool)result);
            }
        }

        /// <summary>
        /// This is read from the shared app config each time a check runs, so a changed URL applies
        /// to the next check.
        /// </summary>
        private static string URL_TO_CHECK => Shared.App.Instance.Config.VerifyConnectionUrl;

        public string GetIpAddress(bool v4 = true)
        {
            string myIP = string.Empty;
            try
            {
                var myList = new List<NetworkInterface>(NetworkInterface.GetAllNetworkInterfaces());

                foreach (var networkInterface in myList)
                {
                    foreach (var unicastAddress in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (v4 && unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            myIP = string.Format("{0}", unicastAddress.Address);
                        }
                        else if (!v4 && unicastAddress.Address.AddressFamily == AddressFamily.InterNetworkV6)
                        {
                            myIP = string.Format("{0}", unicastAddress.Address);
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }

            return myIP;
        }

        public async Task<bool> IsConnected()
        {
            // TicketPro.CurrentActivity must be set here, because it is dereferenced without a
            // null check.
            var connectivityManager= (ConnectivityManager)TicketPro.CurrentActivity.GetSystemService(Context.ConnectivityService);

            if (connectivityManager.ActiveNetworkInfo != null && connectivityManager.ActiveNetworkInfo.IsAvailable && connectivityManager.ActiveNetworkInfo.IsConnected)
            {
                var tcs = new TaskCompletionSource<bool>();

                var internetChecker = new InternetCheck
                {
                    Result = (internet) =>
                    {
                        tcs.SetResult(internet);
                    },
                };

                internetChecker.Execute();

                return await tcs.Task.ConfigureAwait(true);
            }

            // With no usable active network, this returns false without making any HTTP request.
            return false;
        }
    }
}
