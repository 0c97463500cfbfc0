/*
 * Settings screen for inactivity shutdown and session lock. Each has title and description texts,
 * its options as a list of strings, and the selected row index.
 */
using System.Collections.Generic;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IConfigurationView : IBaseView
    {
        string AutomaticShutdownInactivityTitleText { get; set; }
        string AutomaticShutdownDescriptionText { get; set; }
        string SessionLockTitleText { get; set; }
        string SessionLockDescriptionText { get; set; }
        IList<string> InactivityTimeList { get; set; }
        int InactivityRowSelected { get; set; }
        IList<string> SessionTimeLockList { get; set; }
        int SessionLockRowSelected { get; set; }
	}
}
