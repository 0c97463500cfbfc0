/*
 * Shows the FAQ pages in a web view and reports each finished page to the view model, together
 * with whether the web view has history to go back to. The view model feeds the starting URL, the
 * back state and the menu options through the write-only setters. A chosen menu option is sent
 * back as its text. The share, copy and open-in-browser actions act on the address the web view
 * shows at that moment, so they follow any link the user has opened.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Webkit;

using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// The FAQ page in a web view; its menu offers the view model's options for the page shown.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FaqActivity : BaseActivity<FaqViewModel>, IFaqView
    {
        /// <summary>
        /// Never null: the setter turns null into an empty list, so the menu code and the index
        /// checks can rely on Count.
        /// </summary>
        private IList<string> menuOptionList = new List<string>();
        /// <summary>
        /// Set by the view model and read only by OnBackPressed; it starts false, so back leaves
        /// the screen until a page has reported history.
        /// </summary>
        private bool canGoBack;

        /// <summary>
        /// The web view is looked up again on each access rather than kept in a field.
        /// </summary>
        private WebView FaqWebView => FindViewById<WebView>(Resource.Id.webView);

        public string Url
        {
            // Setting starts a load. There is no getter: the current address is read from
            // FaqWebView.Url instead.
            set => FaqWebView.LoadUrl(value);
        }

        /// <summary>
        /// Each option becomes a menu item whose id is its index in the list.
        /// </summary>
        public IList<string> MenuOptionList
        {
            set
            {
                menuOptionList = value ?? new List<string>();
                // Makes Android call OnCreateOptionsMenu again, so the menu is rebuilt from the
                // new list.
                InvalidateOptionsMenu();
            }
        }

        public bool CanGoBack
        {
            set => canGoBack = value;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_faq);
            SetBackButton(Resource.Drawable.close);
            ViewModel.View = this;

            // After each finished page, the web view's CanGoBack is passed on to the view model;
            // the page URL itself is not used.
            FaqWebView.SetWebViewClient(new TcpWebViewClient
            {
                OnPageFinishedAction = url => ViewModel.OnWebViewNavigated(FaqWebView.CanGoBack())
            });
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            for (int i = 0; i < menuOptionList.Count; i++)
            {
                // The id and the order are both the index: options "A" and "B" become ids 0 and 1,
                // shown in that order.
                menu.Add(0, i, i, menuOptionList[i]);
            }

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Ids outside the list, such as the toolbar's back arrow, fall through to the base
            // handling.
            if (item != null && item.ItemId >= 0 && item.ItemId < menuOptionList.Count)
            {
                ViewModel.OnMenuOptionClickedAction(menuOptionList[item.ItemId]);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Back returns to the previous page while there is one, then leaves the screen.
        /// </summary>
        public override void OnBackPressed()
        {
            if (canGoBack)
            {
                FaqWebView.GoBack();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void ShareUrl()
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, FaqWebView.Url);
            // The chooser uses the activity title as its heading.
            StartActivity(Intent.CreateChooser(intent, Title));
        }

        public void CopyUrl()
        {
            var clipboardManager = (ClipboardManager)GetSystemService(ClipboardService);
            // The clip is labelled with the activity title.
            clipboardManager.PrimaryClip = ClipData.NewPlainText(Title, FaqWebView.Url);
        }

        public void OpenUrlWithBrowser()
        {
            StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(FaqWebView.Url)));
        }
    }
}
