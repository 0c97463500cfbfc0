/*
 * Lists the error dialogs, info message, refresh and keyboard-hiding actions an app view exposes.
 */
using System;
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public interface IAppView
    {
        Task<bool> ShowInternetError();
        Task<bool> ShowServerError();
        Action ShowInfo(string info);
        Task ShowRefresh();
        void HideKeyboard();
    }
}
