/*
 * Shows transactions grouped by calendar month, with a centred header row naming each month in
 * Spanish above its group. OnCreate registers this activity as the view model's View.
 * ShowTransactionList turns the transactions into one flat list of header and transaction rows and
 * gives it to a DynamicAdapter, whose callback PrepareItemView draws each row. Typing in the
 * search box asks the view model to filter, but only once a list has been shown.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TransactionListActivity : BaseActivity<TransactionListViewModel>, ITransactionListView
    {
        /// <summary>
        /// Identifier that marks a month-header row in the adapter's list; a real transaction with
        /// this Identifier would be drawn as a header.
        /// </summary>
        private const int SEPARATOR = -1;

        /// <summary>
        /// Looks up the search EditText on every access, so it needs the layout set in OnCreate.
        /// </summary>
        public string SearchText
        {
            get => FindViewById<EditText>(Resource.Id.transactionSearchEditText).Text;
            set => FindViewById<EditText>(Resource.Id.transactionSearchEditText).Text = value;
        }

        public string SearchPlaceholder
        {
            get => FindViewById<EditText>(Resource.Id.transactionSearchEditText).Hint;
            set => FindViewById<EditText>(Resource.Id.transactionSearchEditText).Hint = value;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.TransactionList);
            SetBackButton();
            // Lets the view model call back into this activity.
            this.ViewModel.View = this;

            // Searches once the transactions are shown.
            FindViewById<EditText>(Resource.Id.transactionSearchEditText).AfterTextChanged += (s, e) =>
            {
                // The adapter stays null until ShowTransactionList has run, so text typed before
                // the list arrives triggers no filtering.
                if (FindViewById<ListView>(Resource.Id.listView).Adapter != null)
                {
                    ViewModel.FilterTransactionsByString();
                }
            };
        }

        public void ShowTransactionList(IList<Transaction> transactionList)
        {
            // GroupBy keeps months in the order they first appear and keeps input order inside
            // each month, so input sorted newest first gives headers newest first.
            var months = transactionList.Select(x => x).GroupBy(x => new { x.DateTime.Year, x.DateTime.Month }).Select(x => x.Select(v => v)).ToList();
            var items = new List<Transaction>();
            foreach (var month in months)
            {
                // A March transaction gives "marzo" followed by the year; the next two lines
                // capitalise it to "Marzo".
                var firstDate = month.First().DateTime.ToString("MMMM yyyy", new System.Globalization.CultureInfo("es-ES"));
                var firstLetter = $"{firstDate.First()}".ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                firstDate = firstLetter + firstDate.Substring(firstLetter.Length);
                // The header is a placeholder Transaction holding SEPARATOR and the month text, so
                // one adapter type carries both kinds of row.
                items.Add(new Transaction { Identifier = SEPARATOR, Description = firstDate });
                items.AddRange(month);
            }
            FindViewById<ListView>(Resource.Id.listView).Adapter = (new DynamicAdapter<Transaction>(items, Resource.Layout.TransactionCell, (index, item, view) => PrepareItemView(index, item, view)));
        }

        private View PrepareItemView(int index, Transaction item, View view)
        {
            // Header rows get a new TextView, and the passed view is not used for them.
            if (item.Identifier == SEPARATOR)
            {
                var text = new TextView(this);
                text.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                text.Text = item.Description;
                // 9 dp converted to pixels for the screen density, applied on all four sides.
                var padding = AndroidExtensions.DpToPx(9);
                text.SetPadding(padding, padding, padding, padding);
                text.Gravity = GravityFlags.Center;
                text.Theming(ThemingHelper.CurrentTheme.Colors.transactionListHeaderTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 18);
                text.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.orderByHeaderBackgroundColor.ToColor());
                return text;
            }
            view.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
            //amount
            view.FindViewById<TextView>(Resource.Id.amountLabel).Text = item.AmountString;
            view.FindViewById<TextView>(Resource.Id.amountLabel).Theming(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainBoldFont.ToFont(), 15);
            //description
            view.FindViewById<TextView>(Resource.Id.descriptionLabel).Text = item.Description;
            view.FindViewById<TextView>(Resource.Id.descriptionLabel).Theming(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainBoldFont.ToFont(), 15);
            //date
            view.FindViewById<TextView>(Resource.Id.dateLabel).Text = item.DateTime.ToString("dd/MM/yyyy");
            view.FindViewById<TextView>(Resource.Id.dateLabel).Theming(ThemingHelper.CurrentTheme.Colors.Base.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 13);

            return view;
        }
    }
}
