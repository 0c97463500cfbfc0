using System;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    /// <summary>
    /// Usage events and errors (platform).
    /// </summary>
    public interface IAnalyticsService
    {
        void Init(string androidKey, string iosKey);
        void TrackEvent(string name, string content, float id);
        void TrackException(Exception exception);
    }
}
