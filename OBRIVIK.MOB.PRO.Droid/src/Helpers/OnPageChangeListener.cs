/*
 * Passes only ViewPager page selection, with the new page index, to OnPageSelectedAction; the
 * scroll progress and scroll state callbacks do nothing.
 */
using System;
using Android.Support.V4.View;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class OnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
    {
        public Action<Int32> OnPageSelectedAction { get; set; }

        public void OnPageScrolled(Int32 position, Single positionOffset, Int32 positionOffsetPixels)
        {
        }

        public void OnPageScrollStateChanged(Int32 state)
        {
        }

        public void OnPageSelected(Int32 position) => OnPageSelectedAction?.Invoke(position);
    }
}
