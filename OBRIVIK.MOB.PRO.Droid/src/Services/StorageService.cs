/*
 * Persists app and per-user settings in a private SharedPreferences file named StorageService,
 * which Init opens lazily before each access. Plain properties use their own member name as the
 * key through CallerMemberName, while login attempts, user configuration and rating are stored as
 * JSON under a prefix plus the current user. The user field is set only by GetUserConfiguration
 * when it is given a name, so that call must come before SetUserConfiguration or the rating
 * properties for them to key to the right user. Every write puts the value and then calls Apply
 * and Commit.
 */
using System;
using System.Runtime.CompilerServices;

using Android.App;
using Android.Content;

using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Services;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class StorageService : IStorageService
    {
        private const string LOGIN_ATTEMPT_INFO = "LOGIN:";
        private ISharedPreferences sharedPreferences;
        private ISharedPreferencesEditor editor;
        private const string USER_CONFIG_INFO = "CONFIG:";
        private const string USER_RATING = "RATING:";
        private const string USER_PERMISSION_LIST = "PERMISSION:";
        private const string USER_ENTITY_LIST = "ENTITY:";
        /// <summary>
        /// Defaults used when no configuration is stored or a stored value is zero.
        /// </summary>
        private const ushort DEFAULT_INACTIVITY_TIME = 3;
        private const ushort DEFAULT_SESSION_LOCK_TIME = 15;
        private string user;
        /// <summary>
        /// Keys follow the property name, so LastUser is stored under "LastUser"; renaming a
        /// property orphans its stored value.
        /// </summary>
        public string LastUser
        {
            get => ReadString();
            set => WriteString(value);
        }
        public string AccessToken
        {
            get => ReadString();
            set => WriteString(value);
        }
        /// <summary>
        /// Unset int properties read as -1, the ReadInt default, not 0.
        /// </summary>
        public int MaquilaIdentifier
        {
            get => ReadInt();
            set => WriteInt(value);
        }
        public int InactivityTime
        {
            get => ReadInt();
            set => WriteInt(value);
        }
        public int SessionLockTime
        {
            get => ReadInt();
            set => WriteInt(value);
        }
        public int AppRating
        {
            get => GetRating();
            set => SetRating(value);
        }
        public string AppRatingComment
        {
            get => ReadString();
            set => WriteString(value);
        }
        /// <summary>
        /// These three live only in memory and are not written to preferences.
        /// </summary>
        public int ActionNumberToRateApp { get; set; }
        public int NativeRateAppShowed { get; set; }
        public bool NeedUpdateApp { get; set; }

        public Tuple<DateTime, ushort> GetLastLoginAttemptInfo(string user)
        {
            Init();
            string json = sharedPreferences.GetString(LOGIN_ATTEMPT_INFO + user, string.Empty);
            if (json != null && json != string.Empty)
            {
                // Stored as a JSON tuple of the time of the last write and the attempt count.
                return json.ToObject<Tuple<DateTime, ushort>>();
            }

            // With nothing stored, the current time and zero attempts are returned.
            return new Tuple<DateTime, ushort>(DateTime.Now, 0);
        }

        public void SetNumberLoginAttempt(string user, ushort attempt)
        {
            Init();
            Tuple<DateTime, ushort> result = new Tuple<DateTime, ushort>(DateTime.Now, attempt);
            editor.PutString(LOGIN_ATTEMPT_INFO + user, result.ToJson());
            editor.Apply();
            editor.Commit();
        }

        private void Init()
        {
            if (sharedPreferences == null)
            {
                sharedPreferences = Application.Context.GetSharedPreferences("StorageService", FileCreationMode.Private);
                editor = sharedPreferences.Edit();
            }
        }

        private void WriteDateTime(DateTime? dateTime, [CallerMemberName] string propertyName = null)
        {
            Init();
            // Stored as UTC ticks, with 0 meaning null; reading turns 0 back into null and treats
            // other ticks as UTC before converting to local time.
            long value = dateTime != null ? dateTime.Value.ToUniversalTime().Ticks : 0;
            editor.PutLong(propertyName, value);
            editor.Apply();
            editor.Commit();
        }

        private DateTime? ReadDateTime([CallerMemberName] string propertyName = null)
        {
            Init();
            DateTime? dateTime = null;
            var val = sharedPreferences.GetLong(propertyName, 0);
            if (val != 0)
            {
                // new DateTime(ticks) has Unspecified kind, which ToLocalTime treats as UTC, so
                // the value round-trips; for example 12:00 UTC reads back as 14:00 at UTC+2.
                dateTime = new DateTime(val).ToLocalTime();
            }

            return dateTime;
        }

        private void WriteString(string str, [CallerMemberName] string propertyName = null)
        {
            Init();
            editor.PutString(propertyName, str);
            editor.Apply();
            editor.Commit();
        }

        private string ReadString([CallerMemberName] string propertyName = null)
        {
            Init();
            return sharedPreferences.GetString(propertyName, null);
        }
        private void WriteInt(int value, [CallerMemberName] string propertyName = null)
        {
            Init();
            editor.PutInt(propertyName, value);
            editor.Apply();
            editor.Commit();
        }

        private int ReadInt([CallerMemberName] string propertyName = null)
        {
            Init();
            return sharedPreferences.GetInt(propertyName, -1);
        }

        public UserConfiguration GetUserConfiguration(string user = null)
        {
            Init();

            if (user != null)
            {
                this.user = user;
            }

            UserConfiguration result = new UserConfiguration { InactivityTimeInMinutes = DEFAULT_INACTIVITY_TIME, SessionLockTime = DEFAULT_SESSION_LOCK_TIME };

            // While this.user is still null the key is just the prefix.
            string json = sharedPreferences.GetString(USER_CONFIG_INFO + this.user, string.Empty);
            if (json != null && json != string.Empty)
            {
                result = json.ToObject<UserConfiguration>();
                // Zero fields fall back to the defaults: a stored config of 0 and 20 comes back as
                // 3 and 20.
                result.InactivityTimeInMinutes = result.InactivityTimeInMinutes != 0 ? result.InactivityTimeInMinutes : DEFAULT_INACTIVITY_TIME;
                result.SessionLockTime = result.SessionLockTime != 0 ? result.SessionLockTime : DEFAULT_SESSION_LOCK_TIME;
            }

            return result;
        }

        public void SetUserConfiguration(UserConfiguration config)
        {
            Init();
            // Reading the stored config first keeps any other fields it holds; only the two time
            // settings are overwritten.
            UserConfiguration payload = GetUserConfiguration(user);
            payload.InactivityTimeInMinutes = config.InactivityTimeInMinutes;
            payload.SessionLockTime = config.SessionLockTime;
            editor.PutString(USER_CONFIG_INFO + user, payload.ToJson());
            editor.Apply();
            editor.Commit();
            // The same values are also written to the InactivityTime and SessionLockTime keys.
            InactivityTime = config.InactivityTimeInMinutes;
            SessionLockTime = config.SessionLockTime;
        }

        private int GetRating()
        {
            Init();

            var result = 0;
            string json = sharedPreferences.GetString(USER_RATING + user, string.Empty);
            if (json != null && json != string.Empty)
            {
                var payload = json.ToObject<Tuple<int, string>>();
                // A rating counts only for the app version it was saved with; after an update it
                // reads as 0 until it is set again.
                if (payload.Item2 == App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion)
                {
                    result = payload.Item1;
                }
            }

            return result;
        }

        private void SetRating(int rating)
        {
            Init();
            // Stores the rating paired with the current AppVersion, which GetRating compares on
            // read.
            Tuple<int, string> result = new Tuple<int, string>(rating, App.Instance.ServiceLocator.Get<IGeneralService>().AppVersion);
            editor.PutString(USER_RATING + user, result.ToJson());
            editor.Apply();
            editor.Commit();
        }

        /// <summary>
        /// Same encoding as WriteDateTime, but the caller supplies the key.
        /// </summary>
        void IStorageService.SetDateTime(DateTime? dateTime, string propertyName)
        {
            Init();
            long value = dateTime != null ? dateTime.Value.ToUniversalTime().Ticks : 0;
            editor.PutLong(propertyName, value);
            editor.Apply();
            editor.Commit();
        }

        DateTime? IStorageService.GetDateTime(string propertyName)
        {
            Init();
            DateTime? dateTime = null;
            var val = sharedPreferences.GetLong(propertyName, 0);
            if (val != 0)
            {
                dateTime = new DateTime(val).ToLocalTime();
            }

            return dateTime;
        }
    }
}
