/*
 * Sets the home screen title from the theme and passes on whether the account list changed, when
 * the navigation parameters say so.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {
        public IHomeView View { get; set; }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            View.Title = ThemingHelper.GetText("HomeTitle");
            // The flag is set only when the parameter exists and holds a bool. Otherwise
            // AccountListHasChanged keeps its current value.
            if (parameters != null && parameters.TryGetValue(CardListViewModel.PARAM_HAS_CHANGED, out object hasChanged) && hasChanged is bool)
                View.AccountListHasChanged = (bool)hasChanged;
        }
    }
}
