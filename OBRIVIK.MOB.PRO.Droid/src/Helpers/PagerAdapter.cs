/*
 * Adds one TabLayout tab per fragment and serves the same fragments to a ViewPager through
 * FragmentStatePagerAdapter, so tab i and page i stay in the same order. Each tab's title and icon
 * are read by name from the fragment's Title and IconId properties.
 */
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using OBRIVIK.MOB.PRO.Droid.Fragments;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class PagerAdapter : FragmentStatePagerAdapter
    {
        public override int Count => FragmentList.Count;

        public IList<object> FragmentList { get; set; }

        public PagerAdapter(FragmentManager fm, TabLayout tabLayout, Color selectedColor, Color normalColor, IList<object> fragmentList) : base(fm)
        {
            // If the fragment list or the tab layout is null, the constructor returns before
            // FragmentList is created, so no tabs are added.
            if (fragmentList == null || tabLayout == null) return;

            FragmentList = new List<object>();

            bool firstFragment = true;

            foreach (var fragment in fragmentList)
            {
                var title = fragment.GetPropValue<string>(BaseFragment<BaseViewModel>.TITLE_PROPERTY_NAME);
                var iconId = fragment.GetPropValue<int>(BaseFragment<BaseViewModel>.ICON_ID_PROPERTY_NAME);

                FragmentList.Add(fragment);
                tabLayout.SetTabTextColors((int)normalColor, (int)selectedColor);
                // Only the first tab's icon gets selectedColor, matching page 0, which the
                // ViewPager shows first; the other icons get normalColor until a selection retints
                // them.
                tabLayout.AddTab(tabLayout.NewTab().SetText(title).SetIcon(iconId.GetDrawableWithTint(firstFragment ? selectedColor : normalColor)));
                firstFragment = false;
            }
        }

        public override Fragment GetItem(int position)
        {
            // The as cast gives null for an entry that is not a support Fragment.
            return FragmentList[position] as Fragment;
        }
    }
}
