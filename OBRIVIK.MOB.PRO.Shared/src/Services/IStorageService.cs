/*
 * Per-user configuration, login-attempt tracking, session and token values, timing and rating
 * settings, and date-time values stored under a name.
 */
using System;
using System.Runtime.CompilerServices;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IStorageService
    {
        UserConfiguration GetUserConfiguration(string user = null);
        void SetUserConfiguration(UserConfiguration config);

        /// <summary>
        /// The tuple pairs a DateTime with an attempt count held as ushort, so the count ranges
        /// from 0 to 65535.
        /// </summary>
        Tuple<DateTime, ushort> GetLastLoginAttemptInfo(string user);
        void SetNumberLoginAttempt(string user, ushort attempt);

        string LastUser { get; set; }
        string AccessToken { get; set; }
        int MaquilaIdentifier { get; set; }
        int InactivityTime { get; set; }
        int SessionLockTime { get; set; }
        int AppRating { get; set; }
        string AppRatingComment { get; set; }

        /// <summary>
        /// Because of CallerMemberName, a call made from inside a property without passing
        /// propertyName uses that property's name, so each such property keys its own date-time
        /// value.
        /// </summary>
        void SetDateTime(DateTime? dateTime, [CallerMemberName] string propertyName = null);
		DateTime? GetDateTime([CallerMemberName] string propertyName = null);

        int ActionNumberToRateApp { get; set; }

        bool NeedUpdateApp { get; set; }
    }
}
