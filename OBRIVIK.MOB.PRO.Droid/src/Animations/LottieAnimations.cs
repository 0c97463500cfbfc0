using System;

using Com.Airbnb.Lottie;

using OBRIVIK.MOB.PRO.Droid.Helpers;

namespace OBRIVIK.MOB.PRO.Droid.Animations
{
    public static class LottieAnimations
    {
        /// <summary>
        /// Plays the theme animation (a name without ".json") once and runs onEnd when it ends.
        /// </summary>
        public static void PlayOnce(this LottieAnimationView animationView, string animationName, Action onEnd)
        {
            animationView.SetAnimation(animationName.ToAnimation());
            animationView.AddAnimatorListener(new AnimatorListener
            {
                OnAnimationEndAction = onEnd
            });
            animationView.PlayAnimation();
        }
    }
}
