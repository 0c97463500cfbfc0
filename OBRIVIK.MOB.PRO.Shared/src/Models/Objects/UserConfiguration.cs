/*
 * Per-user settings: time of the last login attempt, attempt count, inactivity timeout in minutes
 * and session lock time.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System;


    public class UserConfiguration
    {
        public DateTime LastLoginAttempt { get; set; }
        public ushort AttemptNumber { get; set; }
        public int InactivityTimeInMinutes { get; set; }
        public int SessionLockTime { get; set; }
    }
}
