using Android.App;
using Android.OS;

using OBRIVIK.MOB.PRO.Droid.Animations;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// First screen. Its view model applies the stored theme when created; when the animation
    /// ends it roots login, or home after a theme refresh.
    /// </summary>
    [Activity(
        Label = "@string/app_name",
        Theme = "@style/AppTheme",
        MainLauncher = true,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
    )]
    public class SplashActivity : BaseActivity<SplashViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState, Resource.Layout.activity_splash);
            SupportActionBar?.Hide();

            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.splashAnimation).PlayOnce(ThemingHelper.CurrentTheme.Animations.Splash, ViewModel.OnAnimationFinishedAction);
        }
    }
}
