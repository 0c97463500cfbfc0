namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Layout choices of this build.
    /// </summary>
    public static class AppSettings
    {
        /// <summary>
        /// Root of the account-list tab: the list and the empty state in accountListViewFlipper.
        /// </summary>
        public static int AccountListLayout => Resource.Layout.fragment_account_list;
    }
}
