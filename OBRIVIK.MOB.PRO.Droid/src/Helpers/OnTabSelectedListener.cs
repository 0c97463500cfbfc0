/*
 * Passes TabLayout selection events to optional actions and recolors tab icons from the current
 * theme: the newly selected tab's icon gets tabSelectedColor and the tab being left gets
 * tabNormalColor.
 */
using System;
using Android.Support.Design.Widget;
using OBRIVIK.MOB.PRO.Shared.Helpers;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class OnTabSelectedListener : Java.Lang.Object, TabLayout.IOnTabSelectedListener
    {
        public Action<TabLayout.Tab> OnTabReselectedAction { get; set; }

        public Action<TabLayout.Tab> OnTabSelectedAction { get; set; }

        public Action<TabLayout.Tab> OnTabUnselectedAction { get; set; }

        public void OnTabReselected(TabLayout.Tab tab) => OnTabReselectedAction?.Invoke(tab);

        public void OnTabSelected(TabLayout.Tab tab)
        {
            OnTabSelectedAction?.Invoke(tab);
            // The tint is applied after the callback; PagerAdapter gives the first tab's icon the
            // selected tint when it builds the tabs, before any selection event reaches this
            // listener.
            AndroidExtensions.SetTint(tab?.Icon, ThemingHelper.CurrentTheme.Colors.tabSelectedColor.ToColor());
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
            OnTabUnselectedAction?.Invoke(tab);
            AndroidExtensions.SetTint(tab?.Icon, ThemingHelper.CurrentTheme.Colors.tabNormalColor.ToColor());
        }
    }
}
