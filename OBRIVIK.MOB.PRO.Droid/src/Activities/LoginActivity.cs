/*
 * Runs the Android login screen and implements the shared login view contract by mapping each
 * property straight onto a widget, found by id on every get or set, so the activity keeps no view
 * state of its own. OnCreate loads the login layout through the base activity and registers the
 * activity as the view model's view. It then forwards clicks, text edits and the keyboard action
 * to view model handlers and applies theme colors and images. The view model drives the screen by
 * setting these properties, so they only work once OnCreate has set the layout.
 */
using Android.App;
using Android.OS;
using Android.Text;
using Android.Widget;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;
using Android.Graphics.Drawables;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// The soft keyboard starts hidden and the window resizes when it opens, so the fields stay in
    /// view above it; orientation is locked to portrait.
    /// </summary>
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        WindowSoftInputMode = Android.Views.SoftInput.StateHidden
              | Android.Views.SoftInput.AdjustResize,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
    )]
    public class LoginActivity : BaseActivity<LoginViewModel>, ILoginView
    {
        /// <summary>
        /// Each read returns whatever is currently typed in the field, with no copy cached in the
        /// activity.
        /// </summary>
        public string User
        {
            get { return FindViewById<EditText>(Resource.Id.txt_user).Text; }
            set { FindViewById<EditText>(Resource.Id.txt_user).Text = value; }
        }
        public string Password
        {
            get { return FindViewById<EditText>(Resource.Id.txt_password).Text; }
            set { FindViewById<EditText>(Resource.Id.txt_password).Text = value; }
        }
        /// <summary>
        /// Uses the same txt_user widget as User but through its TextView hint, which works because
        /// EditText derives from TextView.
        /// </summary>
        public string UserPlaceholder
        {
            get { return FindViewById<TextView>(Resource.Id.txt_user).Hint; }
            set { FindViewById<TextView>(Resource.Id.txt_user).Hint = value; }
        }
        public string PasswordPlaceholder
        {
            get { return FindViewById<TextView>(Resource.Id.txt_password).Hint; }
            set { FindViewById<TextView>(Resource.Id.txt_password).Hint = value; }
        }
        public string Warning
        {
            get { return FindViewById<TextView>(Resource.Id.lbl_warning).Text; }
            set { FindViewById<TextView>(Resource.Id.lbl_warning).Text = value; }
        }
        public string Instructions
        {
            get { return FindViewById<TextView>(Resource.Id.lbl_loginsubtitle).Text; }
            set { FindViewById<TextView>(Resource.Id.lbl_loginsubtitle).Text = value; }
        }
        public string ContactButtonText
        {
            get { return FindViewById<TextView>(Resource.Id.cmd_contact).Text; }
            set { FindViewById<TextView>(Resource.Id.cmd_contact).Text = value; }
        }
        public string FaqButtonText
        {
            get { return FindViewById<TextView>(Resource.Id.cmd_faqButton).Text; }
            set { FindViewById<TextView>(Resource.Id.cmd_faqButton).Text = value; }
        }
        public string LoginButtonText
        {
            get { return FindViewById<Button>(Resource.Id.cmd_login).Text; }
            set { FindViewById<Button>(Resource.Id.cmd_login).Text = value; }
        }
        /// <summary>
        /// Enabling or disabling the login button is the single gate for both the button tap and
        /// the keyboard submit in OnCreate.
        /// </summary>
        public bool CanLogin
        {
            get { return FindViewById<Button>(Resource.Id.cmd_login).Enabled; }
            set { FindViewById<Button>(Resource.Id.cmd_login).Enabled = value; }
        }
        public string AttemptsLeft
        {
            get { return FindViewById<TextView>(Resource.Id.lbl_attemptsLeft).Text; }
            set { FindViewById<TextView>(Resource.Id.lbl_attemptsLeft).Text = value; }
        }
        /// <summary>
        /// Hiding uses Invisible rather than Gone, so the button keeps its layout space; the getter
        /// reports false for either hidden state.
        /// </summary>
        public bool FAQIsAvailable
        {
            get { return FindViewById<TextView>(Resource.Id.cmd_faqButton).Visibility == Android.Views.ViewStates.Visible; }
            set { FindViewById<TextView>(Resource.Id.cmd_faqButton).Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible; }
        }
        public bool ContactIsAvailable
        {
            get { return FindViewById<TextView>(Resource.Id.cmd_contact).Visibility == Android.Views.ViewStates.Visible; }
            set { FindViewById<TextView>(Resource.Id.cmd_contact).Visibility = value ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible; }
        }
        /// <summary>
        /// Setting the flag passes it to SetEntryErrorTheme on the password field; the getter
        /// returns false whatever was last set.
        /// </summary>
        public bool PasswordError
        {
            get { return false; }
            set { FindViewById<EditText>(Resource.Id.txt_password).SetEntryErrorTheme(value); }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.frag_login);

            // Must run before the handlers below fire, since every handler and property change
            // goes through this view model link.
            ViewModel.View = this;

            FindViewById<TextView>(Resource.Id.cmd_contact).Click += delegate
            {
                ViewModel.OnContactButtonClicked();
            };

            FindViewById<TextView>(Resource.Id.cmd_faqButton).Click += delegate
            {
                ViewModel.OnFaqButtonClicked();
            };

            FindViewById<Button>(Resource.Id.cmd_login).Click += delegate
            {
                ViewModel.OnLoginButtonClicked();
            };

            // The user and password fields both call the same handler, so the view model can react
            // to an edit in either one.
            FindViewById<TextView>(Resource.Id.txt_user).AfterTextChanged += delegate
            {
                ViewModel.OnUserOrEmailChanged();
            };

            FindViewById<EditText>(Resource.Id.txt_password).AfterTextChanged += delegate
            {
                ViewModel.OnUserOrEmailChanged();
            };

            // Handles the keyboard action key on the password field: it hides the keyboard,
            // submits only when the login button is enabled, and then clears the password error
            // styling.
            FindViewById<EditText>(Resource.Id.txt_password).EditorAction += (s, e) =>
            {
                HideKeyboard();
                var btnLogin = FindViewById<Button>(Resource.Id.cmd_login);
                // Checking Enabled here makes a keyboard submit behave exactly like tapping the
                // button, so a disabled login cannot be started from the keyboard.
                if (btnLogin.Enabled) ViewModel.OnLoginButtonClicked();
                PasswordError = false;
            };

            FindViewById<LinearLayout>(Resource.Id.mainLayout).Background = new ColorDrawable(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
            FindViewById<ImageView>(Resource.Id.img_logo).SetBackgroundResource(ThemingHelper.CurrentTheme.Images.Logo.ToImage());
            FindViewById<TextView>(Resource.Id.lbl_attemptsLeft).SetTextColor(ThemingHelper.CurrentTheme.Colors.entryErrorTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.lbl_warning).SetTextColor(ThemingHelper.CurrentTheme.Colors.loginWarningTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.lbl_loginsubtitle).SetTextColor(ThemingHelper.CurrentTheme.Colors.loginInstructionTextColor.ToColor());
            // Each entry is themed together with its paired display TextView; the password field
            // passes extra arguments that the user field leaves at their defaults.
            FindViewById<EditText>(Resource.Id.txt_user).Theming(FindViewById<TextView>(Resource.Id.txt_user_display));
            FindViewById<EditText>(Resource.Id.txt_user).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<EditText>(Resource.Id.txt_password).Theming(FindViewById<TextView>(Resource.Id.txt_password_display), 50, 16, true);
            FindViewById<EditText>(Resource.Id.txt_password).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
            FindViewById<TextView>(Resource.Id.cmd_contact).SetTextColor(ThemingHelper.CurrentTheme.Colors.contactLinkTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cmd_faqButton).SetTextColor(ThemingHelper.CurrentTheme.Colors.faqLinkTextColor.ToColor());
            FindViewById<Button>(Resource.Id.cmd_login).Theming();

            // The FAQ link starts hidden whatever the theme sets, and only the view model setting
            // FAQIsAvailable to true shows it again.
            FindViewById<TextView>(Resource.Id.cmd_faqButton).Visibility = Android.Views.ViewStates.Invisible;
        }
    }
}
