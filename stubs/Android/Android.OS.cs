// Stand-in for Android.OS of the Android host (Mono.Android): only the members the app calls.
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        P = 28,
        Q = 29
    }

    public static class Build
    {
        public static string Manufacturer => "Stand-in";
        public static string Model => "Device";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
            public static string Sdk => ((int)SdkInt).ToString();
        }
    }

    /// <summary>
    /// Runs DoInBackground on a worker thread, then OnPostExecute on the thread that called Execute
    /// (the UI thread's SynchronizationContext when there is one).
    /// </summary>
    public abstract class AsyncTask : Java.Lang.Object
    {
        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms);

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        public AsyncTask Execute(params Java.Lang.Object[] parms)
        {
            var context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                var result = DoInBackground(parms);
                if (context != null)
                {
                    context.Post(_ => OnPostExecute(result), null);
                }
                else
                {
                    OnPostExecute(result);
                }
            });
            return this;
        }
    }
}
