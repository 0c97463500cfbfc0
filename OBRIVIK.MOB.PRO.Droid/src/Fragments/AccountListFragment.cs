/*
 * Shows the account list screen. The fragment builds its layout once and passes refresh, account
 * taps and balance-assignment taps to an AccountListViewModel, which sends data back through
 * IAccountListView. OnCreateView inflates and themes the list, the flipper and the footer.
 * OnResume starts the view model's load on the first resume and applies the AssignBalance and
 * NoAccounts texts. UpdateList swaps the adapter and chooses between the list page and the empty
 * page, and PrepareItemView fills each row for the adapter. UpdateList and the footer click
 * handler share the footer and firstAccount.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace OBRIVIK.MOB.PRO.Droid.Fragments
{
    public class AccountListFragment : BaseFragment<AccountListViewModel>, IAccountListView
    {
        /// <summary>
        /// Child indexes of accountListViewFlipper: 0 is the list page and 1 is the page shown when
        /// there are no accounts.
        /// </summary>
        private const int VIEW_LIST = 0;
        private const int VIEW_ERROR = 1;

        private ListView accountListView;
        private View footerView;
        /// <summary>
        /// The account handed to the balance-assignment action from the footer; UpdateList sets it
        /// only when the list holds exactly one account.
        /// </summary>
        private Account firstAccount;

        public AccountListFragment() : base(ThemingHelper.GetText("HomeTitle"), AppResources.AccountListTitle, Resource.Drawable.ic_home_outline)
        {
            // The base constructor has already created ViewModel, so the fragment can register
            // itself as its view before any lifecycle call.
            ViewModel.View = this;
        }

        /// <summary>
        /// AssignBalance and NoAccounts hold texts set from outside; OnResume copies them into the
        /// footer button and the empty-page label every time the fragment resumes.
        /// </summary>
        public string AssignBalance { get; set; }
        public string NoAccounts { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is built only once per instance and cached in Fragment; later calls skip
            // this block and return the cached view.
            if (Fragment == null && inflater != null)
            {
                // Bind controls with compiled elements for reference and edition
                Fragment = inflater.Inflate(AppSettings.AccountListLayout, container, false);
                accountListView = Fragment.FindViewById<ListView>(Resource.Id.accountListView);

                Fragment.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout).SetAction(() =>
                {
                    ViewModel.OnRefreshAccountList();
                });

                Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).InAnimation = AnimationUtils.LoadAnimation(TicketPro.CurrentActivity, Resource.Animation.in_animation);
                Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).OutAnimation = AnimationUtils.LoadAnimation(TicketPro.CurrentActivity, Resource.Animation.out_animation);

                footerView = View.Inflate(TicketPro.CurrentActivity, Resource.Layout.LayoutAccountListFooterView, null);

                footerView.FindViewById<LinearLayout>(Resource.Id.row).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
                footerView.FindViewById<LinearLayout>(Resource.Id.assignButton).Background = Resource.Drawable.rounded_corners_button.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonBackgroundColor.ToColor());
                footerView.FindViewById<ImageView>(Resource.Id.assignImageView).SetImageDrawable(Resource.Drawable.ic_transfer_findata.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonIconColor.ToColor()));
                footerView.FindViewById<TextView>(Resource.Id.assignTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonTextColor.ToColor());
                footerView.FindViewById<ImageView>(Resource.Id.arrowImageView).SetImageDrawable(Resource.Drawable.ic_chevron_right.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonImageColor.ToColor()));

                // The handler reads firstAccount at click time, so it uses the account stored by
                // the latest UpdateList call that showed the footer.
                footerView.FindViewById<LinearLayout>(Resource.Id.assignButton).Click += (s, e) =>
                {
                    ViewModel.OnGoToBalanceAssignClickedAction(firstAccount);
                };
            }

            return Fragment;
        }

        public override void OnResume()
        {
            base.OnResume();

            // If the current view wasn't loaded we inform the view to prepare for the loading process
            if (!IsLoaded)
            {
                // Setting IsLoaded before calling OnViewLoaded makes the load run only on the
                // first resume of this instance; later resumes skip it.
                IsLoaded = !IsLoaded;
                ViewModel.OnViewLoaded(null);
            }

            // These lines use footerView and Fragment, so they depend on OnCreateView having
            // inflated the layout before the first resume.
            footerView.FindViewById<TextView>(Resource.Id.assignTextView).Text = AssignBalance;
            Fragment.FindViewById<TextView>(Resource.Id.noAccounts).Text = NoAccounts;
        }

        public void UpdateList(IList<Account> accountList)
        {
            // A null list leaves the current adapter, footer and page as they are; an empty list
            // is handled below as the no-accounts case.
            if (accountList == null) return;

            accountListView.Adapter = new DynamicAdapter<Account>(accountList, Resource.Layout.LayoutAccountListItem, PrepareItemView);
            // The footer is removed first so it is never added twice and so it disappears when the
            // list no longer qualifies; for example, a refresh from one account to three drops it.
            accountListView.RemoveFooterView(footerView);

            // Example: one account plus the BalanceAssignment permission shows the footer for that
            // account; one account without the permission, or two or more accounts, shows no
            // footer.
            if (accountList.Count == 1 && App.Instance.Session.PermissionList.Contains(UserPermission.BalanceAssignment))
            {
                firstAccount = accountList.First();
                accountListView.AddFooterView(footerView);
            }

            // Any account shows page 0 and an empty list shows page 1; the comparison sets the
            // flipper only when the page actually changes.
            if (accountList.Any())
            {
                if (Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).DisplayedChild != VIEW_LIST)
                    Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).DisplayedChild = VIEW_LIST;
            }
            else
            {
                if (Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).DisplayedChild != VIEW_ERROR)
                    Fragment.FindViewById<ViewFlipper>(Resource.Id.accountListViewFlipper).DisplayedChild = VIEW_ERROR;
            }
        }

        /// <summary>
        /// Prepare the view on the adapter, using the list of objects
        /// </summary>
        /// <returns>The view</returns>
        /// <param name="index">Index</param>
        /// <param name="item">Item to set</param>
        /// <param name="view">View to modify</param>
        private View PrepareItemView(int index, Account item, View view)
        {
            // Set the fields
            view.FindViewById<TextView>(Resource.Id.acronym).Text = item.Acronym;
            view.FindViewById<TextView>(Resource.Id.name).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.amountTextView).Text = item.AmountString;
            // Unless the session holds AccountListAccountAmount, the amount is hidden with Gone,
            // so it takes no space, although its text is still filled.
            view.FindViewById<TextView>(Resource.Id.amountTextView).Visibility = App.Instance.Session.PermissionList.Contains(UserPermission.AccountListAccountAmount) ? ViewStates.Visible : ViewStates.Gone;
            view.Click += (s, e) =>
            {
                ViewModel.OnAccountClickedAction(item);
            };

            view.FindViewById<LinearLayout>(Resource.Id.itemAccount).Background = new Android.Graphics.Drawables.ColorDrawable(ThemingHelper.CurrentTheme.Colors.accountItemBackgroundColor.ToColor());
            view.FindViewById(Resource.Id.view).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardRectangleColor.ToColor());
            view.FindViewById<TextView>(Resource.Id.name).SetTextColor(ThemingHelper.CurrentTheme.Colors.accountNameTextColor.ToColor());
            view.FindViewById<TextView>(Resource.Id.amountTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.accountAmountTextColor.ToColor());
            // The avatar border card gets a 5 dp radius and 10 dp elevation, the outer card the
            // same radius with no elevation; all colors are read from the current theme on every
            // bind.
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.txtAvatarBorder).Radius = 5.DpToPx();
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.txtAvatarBorder).CardElevation = 10.DpToPx();
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.txtAvatarBorder).SetCardBackgroundColor((int)ThemingHelper.CurrentTheme.Colors.cardBorderColor.ToColor());
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardView).Radius = 5.DpToPx();
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardView).CardElevation = 0.DpToPx();
            view.FindViewById<Android.Support.V7.Widget.CardView>(Resource.Id.cardView).SetCardBackgroundColor((int)ThemingHelper.CurrentTheme.Colors.cardRectangleColor.ToColor());

            return view;
        }
    }
}
