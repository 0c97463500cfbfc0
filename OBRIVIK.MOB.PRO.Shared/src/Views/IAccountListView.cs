/*
 * Account list screen with two write-only texts, filled through UpdateList with the accounts.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IAccountListView : IBaseView
	{
        string AssignBalance { set; }
        string NoAccounts { set; }
        void UpdateList(IList<Account> accountList);
	}
}
