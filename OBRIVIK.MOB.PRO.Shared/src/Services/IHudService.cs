/*
 * User prompts: alerts, yes/no questions, a rating dialog, progress and success indicators, and
 * internet and server error prompts. Every member except ShowInfo returns a Task, so callers can
 * await the prompt.
 */
using System;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface IHudService
    {
        Task ShowAlertAsync(string message);
        Task ShowAlertAsync(string title, string message);
        Task ShowAlertAsync(string title, string message, string acceptButtonText);

        Task<bool> ShowAskAsync(string ask);
        Task<bool> ShowAskAsync(string title, string ask);
        Task<bool> ShowAskAsync(string title, string ask, string acceptButtonText, string cancelButtonText);

        Task ShowRatingDialogAsync();

        /// <summary>
        /// Progress is shown and hidden by two separate calls, not by one scoped call.
        /// </summary>
        Task ShowProgressAsync();
        Task HideProgressAsync();
        Task ShowSuccessAsync(string message);

        Task<bool> ShowInternetError();
        Task<bool> ShowServerError();

        /// <summary>
        /// Unlike the other members, this returns an Action rather than a Task.
        /// </summary>
        Action ShowInfo(string info);
        Task ShowRefresh();
    }
}
