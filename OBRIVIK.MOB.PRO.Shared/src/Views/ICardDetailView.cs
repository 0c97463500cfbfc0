/*
 * Card detail screen: card status and a switch, balance assignment with amount limits and a
 * success state, blocking with a reason, and transaction display. Most members are text labels the
 * caller fills in. The bool flags toggle sections and actions such as assigning balance, showing
 * transactions and the blocking reason view.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface ICardDetailView : IBaseView
    {
        bool SwitchStatus { get; set; }
        string CardStatus { get; set; }
		string SwitchText { get; set; }
		string TransactionsText { get; set; }
		string AssignBalanceText { get; set; }
        string NameText { get; set; }
		string CardTagText { get; set; }
		string BalanceText { get; set; }
		string AvailableText { get; set; }
		string CostCenterText { get; set; }
        string CardGroupText { get; set; }
		string AmountToAllocateText { get; set; }
		string MinMaxAmountText { get; set; }
        double Amount { get; set; }
		string AssignBalanceTextButton { get; set; }
		string SuccessfulAssignmentText { get; set; }
		string SuccessfulAssignmentTextButton { get; set; }
        bool CanAssignBalance { get; set; }
        bool CanShowTransactions { get; set; }
        bool ShowAssignBalance { get; set; }
        bool ShowSuccessAssignBalance { get; set; }
        string AssignedBalanceString { get; set; }
        bool ShowBlockingReasonView { get; set; }
		string AllTransactionsTextButton { get; set; }
        double MaxAmount { get; set; }

		/// <summary>
		/// Get-only, so the caller can read the current reason but cannot set it through this
		/// contract.
		/// </summary>
		BlockingReasonDTO ReasonSelected { get; }
		string BlockingReasonPlaceHolder { get; set; }
		string BlockingReasonDescription { get; set; }
		string BlockingCardTextButton { get; set; }

		/// <summary>
		/// The isMoreTransactions flag travels with each list that is passed in.
		/// </summary>
		void ShowTransactionList(IList<Transaction> transactionList, bool isMoreTransactions);
		void ShowBlockingReasonList(IList<BlockingReasonDTO> blockingReasonList);
		void SuccessLockCard(bool success);
        void ShowWarningMessage(string message, string firstAmount, string secondAmount);
	}
}
