// Stand-in for the App Center analytics of the store build (not served here): events and errors go to the Android log.
using System;

using Android.Util;

using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        private const string TAG = "Analytics";

        /// <summary>
        /// The keys would start App Center; here only the start is logged.
        /// </summary>
        public void Init(string androidKey, string iosKey)
        {
            Log.Info(TAG, "Init");
        }

        public void TrackEvent(string name, string content, float id)
        {
            Log.Info(TAG, $"{content}: {name} ({id})");
        }

        public void TrackException(Exception exception)
        {
            Log.Error(TAG, exception?.ToString());
        }
    }
}
