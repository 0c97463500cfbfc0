using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Support.Design.Widget;

using OBRIVIK.MOB.PRO.Droid.Fragments;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Tabs over a pager: the accounts, the stations map and the "more" menu, one fragment per page.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HomeActivity : BaseActivity<HomeViewModel>, IHomeView
    {
        private const int PAGE_MAP = 1;
        private const int PAGE_MORE = 2;

        private AccountListFragment accountListFragment;
        private MapFragment mapFragment;
        private MoreFragment moreFragment;
        private IList<object> fragmentList;

        /// <summary>
        /// True when a card screen changed balances or states: the accounts are loaded again.
        /// </summary>
        public bool AccountListHasChanged
        {
            set
            {
                if (value)
                {
                    accountListFragment.ViewModel.OnRefreshAccountList();
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_home);
            ViewModel.View = this;

            accountListFragment = new AccountListFragment();
            mapFragment = new MapFragment();
            moreFragment = new MoreFragment();
            fragmentList = new List<object> { accountListFragment, mapFragment, moreFragment };

            var tabLayout = FindViewById<TabLayout>(Resource.Id.tabLayout);
            var viewPager = FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewPager);

            tabLayout.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.tabBackgroundColor.ToColor());
            tabLayout.SetSelectedTabIndicatorColor(ThemingHelper.CurrentTheme.Colors.tabSelectedIndicatorColor.ToColor());

            viewPager.Adapter = new PagerAdapter(SupportFragmentManager, tabLayout, ThemingHelper.CurrentTheme.Colors.tabSelectedColor.ToColor(), ThemingHelper.CurrentTheme.Colors.tabNormalColor.ToColor(), fragmentList);

            // Tabs and pages follow each other; selecting the tab already selected does nothing.
            tabLayout.AddOnTabSelectedListener(new OnTabSelectedListener
            {
                OnTabSelectedAction = tab => viewPager.CurrentItem = tab.Position
            });
            viewPager.AddOnPageChangeListener(new OnPageChangeListener
            {
                OnPageSelectedAction = position =>
                {
                    tabLayout.GetTabAt(position).Select();
                    OnPageSelected(position);
                }
            });
        }

        /// <summary>
        /// The account list asks for the rating each time home appears.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            accountListFragment.ViewModel.OnViewAppearing();
        }

        /// <summary>
        /// The "more" and map pages have no screen title of their own, so their tab title is shown.
        /// Their view models are loaded the first time the page is shown.
        /// </summary>
        private void OnPageSelected(int position)
        {
            Title = position == PAGE_MORE ? moreFragment.Title : position == PAGE_MAP ? mapFragment.Title : accountListFragment.ActivityTitle;

            if (position == PAGE_MORE && !moreFragment.IsLoaded && moreFragment.Fragment != null)
            {
                moreFragment.IsLoaded = true;
                moreFragment.ViewModel.OnViewLoaded(null);
            }

            if (position == PAGE_MAP && !mapFragment.IsLoaded && mapFragment.Fragment != null)
            {
                mapFragment.IsLoaded = true;
                mapFragment.ViewModel.OnViewLoaded(null);
                mapFragment.ShowUserPosition();
            }
        }
    }
}
