/*
 * Drives the FAQ screen, which shows a web page and a menu for opening, copying or sharing its
 * address. OnViewLoaded sets the URL from the configuration service and builds the menu from
 * resource strings. The view reports a chosen menu entry back through OnMenuOptionClickedAction.
 * It reports the web view's back-navigation state through OnWebViewNavigated, which copies that
 * state into View.CanGoBack.
 */
using System;
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class FaqViewModel : BaseViewModel
    {
        public IFaqView View { get; set; }

        public System.Action<string> OnMenuOptionClickedAction { get; set; }
        public System.Action<bool> OnWebViewNavigated { get; set; }

        public FaqViewModel()
        {
            OnMenuOptionClickedAction = new System.Action<string>(OnMenuOptionClicked);
            // View must already be assigned before the web view reports navigation, because this
            // callback writes to it directly.
            OnWebViewNavigated = new System.Action<bool>(canGoBack =>
            {
                View.CanGoBack = canGoBack;
            });
        }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            View.Title = AppResources.FaqTitle;
            View.Url = App.Instance.ServiceLocator.Get<IConfigurationService>().FaqUrl;
            View.MenuOptionList = new List<string> { AppResources.FaqMenuOptionOpenWithBrowser,
                                                     AppResources.FaqMenuOptionCopy,
                                                     AppResources.FaqMenuOptionShare };
        }

        /// <summary>
        /// Matches the chosen text against the same resource strings that OnViewLoaded uses to
        /// build MenuOptionList, so the list and these branches must change together. Any other
        /// text throws NotImplementedException.
        /// </summary>
        public void OnMenuOptionClicked(string menuOption)
        {
            if (menuOption == AppResources.FaqMenuOptionOpenWithBrowser)
                View.OpenUrlWithBrowser();
            else if (menuOption == AppResources.FaqMenuOptionCopy)
                View.CopyUrl();
            else if (menuOption == AppResources.FaqMenuOptionShare)
                View.ShareUrl();
            else
                throw new NotImplementedException();
        }
    }
}
