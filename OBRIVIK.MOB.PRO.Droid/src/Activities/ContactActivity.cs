/*
 * Contact screen that shows the texts its view model sets and turns taps on the mail address and
 * the phone numbers into Android intents. OnCreate gives the view model this view and starts the
 * theme's mail and phone animations. It colours the labels and values from the theme and hides the
 * second number unless the theme enables it. A mail tap opens a send-to intent for the shown
 * address. A number tap first asks the user with the Permission texts and calls only when the
 * answer is true.
 */
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Contact page: a tap on the mail writes to it, a tap on a number calls it once the user
    /// allows the call.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ContactActivity : BaseActivity<ContactViewModel>, IContactView
    {
        #region Inputs

        public string Legend
        {
            get => FindViewById<TextView>(Resource.Id.legend).Text;
            set => FindViewById<TextView>(Resource.Id.legend).Text = value;
        }

        public string SendMailTo
        {
            get => FindViewById<TextView>(Resource.Id.sendMailTo).Text;
            set => FindViewById<TextView>(Resource.Id.sendMailTo).Text = value;
        }

        public string Mail
        {
            get => FindViewById<TextView>(Resource.Id.mail).Text;
            set => FindViewById<TextView>(Resource.Id.mail).Text = value;
        }

        public string CallTo
        {
            get => FindViewById<TextView>(Resource.Id.callTo).Text;
            set => FindViewById<TextView>(Resource.Id.callTo).Text = value;
        }

        public string PhoneNumber
        {
            get => FindViewById<TextView>(Resource.Id.phoneNumber).Text;
            set => FindViewById<TextView>(Resource.Id.phoneNumber).Text = value;
        }

        public string ExtraCallTo
        {
            get => FindViewById<TextView>(Resource.Id.extraCallTo).Text;
            set => FindViewById<TextView>(Resource.Id.extraCallTo).Text = value;
        }

        public string ExtraPhoneNumber
        {
            get => FindViewById<TextView>(Resource.Id.extraPhoneNumber).Text;
            set => FindViewById<TextView>(Resource.Id.extraPhoneNumber).Text = value;
        }

        /// <summary>
        /// Texts of the question asked before a call.
        /// </summary>
        public string PermissionNeeded { get; set; }
        /// <summary>
        /// PermissionPermit and PermissionDeny label the two answers of that question. CallAsync
        /// passes them after PermissionNeeded, PermissionPermit first.
        /// </summary>
        public string PermissionDeny { get; set; }
        public string PermissionPermit { get; set; }

        #endregion

        #region Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_contact);
            SetBackButton();
            // Set before OnResume, where BaseActivity first calls OnViewLoaded, so the texts the
            // view model sets on load land in this view.
            ViewModel.View = this;

            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.mailAnimation).SetAnimation(ThemingHelper.CurrentTheme.Animations.Mail.ToAnimation());
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.mailAnimation).PlayAnimation();
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.phoneAnimation).SetAnimation(ThemingHelper.CurrentTheme.Animations.Phone.ToAnimation());
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.phoneAnimation).PlayAnimation();

            // The headings (sendMailTo, callTo, extraCallTo) share one colour and the values (the
            // mail and both numbers) share another; the legend has its own.
            FindViewById<TextView>(Resource.Id.legend).SetTextColor(ThemingHelper.CurrentTheme.Colors.contactLegendTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.sendMailTo).SetTextColor(ThemingHelper.CurrentTheme.Colors.sendMailTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.callTo).SetTextColor(ThemingHelper.CurrentTheme.Colors.sendMailTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.extraCallTo).SetTextColor(ThemingHelper.CurrentTheme.Colors.sendMailTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.mail).SetTextColor(ThemingHelper.CurrentTheme.Colors.contactFieldsTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.phoneNumber).SetTextColor(ThemingHelper.CurrentTheme.Colors.contactFieldsTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.extraPhoneNumber).SetTextColor(ThemingHelper.CurrentTheme.Colors.contactFieldsTextColor.ToColor());

            // The second number is shown only where the theme asks for it.
            var extraContact = ThemingHelper.CurrentTheme.Settings.ExtraContact ? ViewStates.Visible : ViewStates.Gone;
            // Gone rather than Invisible, so the hidden heading and number take no space in the
            // layout.
            FindViewById(Resource.Id.extraCallTo).Visibility = extraContact;
            FindViewById(Resource.Id.extraPhoneNumber).Visibility = extraContact;

            FindViewById<TextView>(Resource.Id.mail).Click += (s, e) =>
            {
                // Mail reads the TextView when the tap happens, so the address is whatever text it
                // shows then, appended to "mailto:" as it stands.
                StartActivity(new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + Mail)));
            };
            // Each handler reads its number's property when the tap happens and passes it to
            // CallAsync, so both numbers go through the same question.
            FindViewById<TextView>(Resource.Id.phoneNumber).Click += async (s, e) => await CallAsync(PhoneNumber);
            FindViewById<TextView>(Resource.Id.extraPhoneNumber).Click += async (s, e) => await CallAsync(ExtraPhoneNumber);
        }

        private async Task CallAsync(string phoneNumber)
        {
            // An empty first argument, then the question text and the two answer labels. Only a
            // true result goes on to the call; any other answer does nothing.
            if (await HudService.ShowAskAsync(string.Empty, PermissionNeeded, PermissionPermit, PermissionDeny))
            {
                // ACTION_CALL places the call directly, unlike a dial intent, which only fills in
                // the number; the number follows "tel:" as it is shown.
                StartActivity(new Intent(Intent.ActionCall, Android.Net.Uri.Parse("tel:" + phoneNumber)));
            }
        }

        #endregion
    }
}
