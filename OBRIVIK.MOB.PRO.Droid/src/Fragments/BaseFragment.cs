/*
 * Base for fragments that each own one view model of type VM. The constructor creates it through
 * the new() constraint, so subclasses can use it at once. The class also carries the title,
 * activity title and icon resource that the tab host reads, plus IsLoaded, which subclasses use to
 * track their first load.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Fragments
{
    public class BaseFragment<VM> : Fragment where VM : BaseViewModel, new()
    {
        /// <summary>
        /// These strings equal the names of the ActivityTitle, Title and IconId properties below;
        /// PagerAdapter passes them to GetPropValue to read each tab's title and icon, so a
        /// property and its constant must be renamed together.
        /// </summary>
        public static readonly string TITLE_ACTIVITY_PROPERTY_NAME = "ActivityTitle";
        public static readonly string TITLE_PROPERTY_NAME = "Title";
        public static readonly string ICON_ID_PROPERTY_NAME = "IconId";

        public Boolean IsLoaded { get; set; }

        public Action<VM> OnResumeAction { get; set; }

        public View Fragment { get; set; }

        public VM ViewModel { get; set; }

        #region Theming

        public string ActivityTitle { get; set; }

        public string Title { get; set; }

        public string HexadecimalPrimaryLighten40Color { get; set; }

        public string HexadecimalPrimaryLighten20Color { get; set; }

        public string HexadecimalPrimaryColor { get; set; }

        public string HexadecimalPrimaryDarken20Color { get; set; }

        public string HexadecimalPrimaryDarken40Color { get; set; }

        public string HexadecimalSecondaryLighten40Color { get; set; }

        public string HexadecimalSecondaryLighten20Color { get; set; }

        public string HexadecimalSecondaryColor { get; set; }

        public string HexadecimalSecondaryDarken20Color { get; set; }

        public string HexadecimalSecondaryDarken40Color { get; set; }

        public Int32 IconId { get; set; }

        #endregion

        public BaseFragment(String activityTitle, String title, Int32 iconResId)
        {
            ViewModel = new VM();

            #region Theming
            ActivityTitle = activityTitle;
            Title = title;
            IconId = iconResId;
            #endregion
        }


        /// <summary>
        /// Completes at once with true without showing anything.
        /// </summary>
        public Task<bool> ShowErrorAsync(string error)
        {
            return Task.FromResult(true);
        }
    }
}
