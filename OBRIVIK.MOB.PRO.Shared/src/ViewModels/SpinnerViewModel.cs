/*
 * Shows a single-choice option list. The caller supplies its contents, selected index, title,
 * description and button text through the PARAM_ keys. Picking the index the screen opened with
 * simply goes back. Picking any other index pops to the card list and passes the new index under
 * PARAM_INDEX.
 */
using System;
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class SpinnerViewModel : BaseViewModel
    {
        #region Attributes, Properties and Constructors

        /// <summary>
        /// Index the screen opened with. It stays 0 when no PARAM_INDEX is passed, so choosing row
        /// 0 then counts as no change.
        /// </summary>
        int initialIndex;

        public ISpinnerView View { get; set; }
        /// <summary>
        /// Keys that callers use in the parameter dictionary. PARAM_INDEX is also the key of the
        /// result sent back to the card list.
        /// </summary>
        public static string PARAM_TITLE = "title";
        public static string PARAM_DESCRIPTION = "desc";
        public static string PARAM_BUTTON_TEXT = "button";
        public static string PARAM_LIST = "list";
        public static string PARAM_INDEX = "index";

        public Action<int> OnOptionChangedAction { get; set; }

        public SpinnerViewModel()
        {
            OnOptionChangedAction = async (int newIndex) =>
            {
                await OnOptionChanged(newIndex);
            };
        }
        #endregion

        #region Methods

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            if (parameters != null)
            {
                if (parameters.TryGetValue(PARAM_LIST, out object list))
                {
                    // Each value is converted through ToJson and ToObject to the type the view
                    // expects.
                    View.OptionList = list.ToJson().ToObject<IList<string>>();
                }

                if (parameters.TryGetValue(PARAM_INDEX, out object index))
                {
                    View.SelectedIndex = initialIndex = index.ToJson().ToObject<int>();
                }

                if (parameters.TryGetValue(PARAM_TITLE, out object title))
                {
                    View.Title = title.ToJson().ToObject<string>();
                }

                if (parameters.TryGetValue(PARAM_DESCRIPTION, out object description))
                {
                    View.Description = description.ToJson().ToObject<string>();
                }

                if (parameters.TryGetValue(PARAM_BUTTON_TEXT, out object buttonText))
                {
                    View.ButtonText = buttonText.ToJson().ToObject<string>();
                }
            }
        }

        public async System.Threading.Tasks.Task OnOptionChanged(int index)
        {
            // Example: opened at index 2, picking 2 just goes back, while picking 0 pops to the
            // card list with index 0.
            if (index == initialIndex)
            {
                await OnBackAsync();
            }
            else
            {
                await App.Instance.ServiceLocator.Get<INavigationService>().PopAsync<CardListViewModel>(new Dictionary<string, object> { {PARAM_INDEX,index } });
            }
        }

        #endregion
    }
}
