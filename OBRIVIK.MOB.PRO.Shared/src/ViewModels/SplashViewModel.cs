/*
 * Applies the stored theme when created. Once the splash animation ends, it sets the root screen
 * to home if the session is marked as refreshing, and to login otherwise.
 */
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using System;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class SplashViewModel : BaseViewModel
    {
        
        public SplashViewModel()
        {
            ThemingHelper.GetMaquilaTheme(App.Instance.ServiceLocator.Get<IStorageService>().MaquilaIdentifier);
        }

        /// <summary>
        /// Expression-bodied, so each read returns a new delegate.
        /// </summary>
        public Action OnAnimationFinishedAction => async () =>
        {
            await OnAnimationFinished();
        };

        public async System.Threading.Tasks.Task OnAnimationFinished()
        {
            if (App.Instance.Session.Refreshing)
            {
                // Cleared before navigating, so later splash runs go to login unless the flag is
                // set again.
                App.Instance.Session.Refreshing = false;
                await App.Instance.NavigationService.SetRootAsync<HomeViewModel>();
            }
            else
            {
                await App.Instance.NavigationService.SetRootAsync<LoginViewModel>();
            }
        }
    }
}
