namespace OBRIVIK.MOB.PRO.Shared.Helpers
{
    /// <summary>
    /// Values shared with the server and keys for navigation and storage.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// AES (CBC, PKCS7) code sent as encryptionType with the login.
        /// </summary>
        public const ushort ENCRYPTION_TYPE = 1;

        /// <summary>
        /// Navigation parameter of an explicit logout.
        /// </summary>
        public const string KEY_OUT_SESSION = "KeyOutSession";

        /// <summary>
        /// Storage key of the date the update prompt was first skipped.
        /// </summary>
        public const string KEY_DATETIME_SKIP_UPDATE = "KeyDateTimeSkipUpdate";

        /// <summary>
        /// Status-reason id of a lock placed by the master user; it cannot be undone in the app.
        /// </summary>
        public const int MASTER_LOCK = 99;
    }
}
