/*
 * Builds the Android "More" tab: it inflates its layout once, fills labels from shared localized
 * resources, colours icons, rows, separators and the logout button from the current theme, and
 * forwards row and button taps to the view model. The view model talks back through the IMoreView
 * properties. Two of these read and write the inflated widgets directly, so they need OnCreateView
 * to have run first.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Fragments
{
    public class MoreFragment : BaseFragment<MoreViewModel>, IMoreView
    {
        /// <summary>
        /// Each access looks the button up again in the inflated view instead of holding a
        /// reference to it.
        /// </summary>
        public string LogoutButtonText
        {
            get => Fragment.FindViewById<Button>(Resource.Id.logoutButton).Text;
            set => Fragment.FindViewById<Button>(Resource.Id.logoutButton).Text = value;
        }

        public string ConfigurationText { get => Fragment.FindViewById<TextView>(Resource.Id.configurationSettingsText).Text; set => Fragment.FindViewById<TextView>(Resource.Id.configurationSettingsText).Text = value; }
        /// <summary>
        /// These two are plain stored values that no widget reads; the rate-app label is set from
        /// resources in OnCreateView instead.
        /// </summary>
        public string PersonalizationText { get; set; }
        public string RateAppText { get; set; }

        public MoreFragment() : base(null, AppResources.MoreTitle, Resource.Drawable.ic_more_outline)
        {
            // Registering here lets the view model reach this fragment before any layout exists.
            ViewModel.View = this;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The guard means inflation, handler wiring and theming happen only on the first call.
            // Later calls return the cached view, so theme changes made afterwards are not applied
            // here.
            if (Fragment == null && inflater != null)
            {
                // Passing false keeps the view detached; the container only supplies layout
                // parameters, and the framework attaches the returned view.
                Fragment = inflater.Inflate(Resource.Layout.fragment_more, container, false);

                Fragment.FindViewById<TextView>(Resource.Id.configurationSettingsText).Text = AppResources.MoreSettings;
                Fragment.FindViewById<TextView>(Resource.Id.rateAppText).Text = AppResources.MoreRating;
                
                // Handlers are added only inside the one-time block; adding them again would run
                // the view model action twice per tap.
                Fragment.FindViewById<LinearLayout>(Resource.Id.configurationLayout).Click += (s, e) => ViewModel.OnConfigurationButtonClicked();
                Fragment.FindViewById<LinearLayout>(Resource.Id.rateAppLayout).Click += (s, e) => ViewModel.OnRateAppButtonClicked();
                Fragment.FindViewById<Button>(Resource.Id.logoutButton).Click += (s, e) => ViewModel.OnLogoutButtonClicked();

                Fragment.FindViewById<ImageView>(Resource.Id.configurationIcon).SetColorFilter(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
                Fragment.FindViewById<ImageView>(Resource.Id.rateAppIcon).SetColorFilter(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());
                Fragment.FindViewById<ImageView>(Resource.Id.obrivikIcon).SetBackgroundResource(ThemingHelper.CurrentTheme.Images.SettingsLogo.ToImage());

                Fragment.FindViewById<Button>(Resource.Id.logoutButton).Theming(ThemingHelper.CurrentTheme.Colors.logoutButtonColor.ToColor(), true, 50, 16);
                Fragment.FindViewById<LinearLayout>(Resource.Id.sectionLayout).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.moreMenuBackground.ToColor());
                Fragment.FindViewById<LinearLayout>(Resource.Id.configurationLayout).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.moreMenuBackground.ToColor());
                Fragment.FindViewById<TextView>(Resource.Id.configurationSettingsText).SetTextColor(ThemingHelper.CurrentTheme.Colors.moreMenuTextColor.ToColor());
                Fragment.FindViewById<LinearLayout>(Resource.Id.rateAppLayout).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.moreMenuBackground.ToColor());
                Fragment.FindViewById<TextView>(Resource.Id.rateAppText).SetTextColor(ThemingHelper.CurrentTheme.Colors.moreMenuTextColor.ToColor());

                // All three separators share one theme colour.
                Fragment.FindViewById<View>(Resource.Id.line).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());
                Fragment.FindViewById<View>(Resource.Id.line2).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());
                Fragment.FindViewById<View>(Resource.Id.line3).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());
            }

            // This is the cached view, or null if the first call had no inflater.
            return Fragment;
        }
    }
}
