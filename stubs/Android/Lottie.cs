// Stand-in for the Lottie binding (Com.Airbnb.Lottie): only the members the app calls; animations end at once and draw nothing.
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Com.Airbnb.Lottie
{
    public class LottieAnimationView : ImageView
    {
        private readonly List<Animator.IAnimatorListener> listeners = new List<Animator.IAnimatorListener>();

        public LottieAnimationView(Context context) : base(context)
        {
        }

        public float Progress { get; set; }

        public void SetAnimation(string assetName)
        {
        }

        public void AddAnimatorListener(Animator.IAnimatorListener listener) => listeners.Add(listener);

        /// <summary>Starts, and ends on the UI thread's next turn.</summary>
        public void PlayAnimation()
        {
            var animator = new Run();
            foreach (var listener in listeners.ToArray())
            {
                listener.OnAnimationStart(animator);
            }

            new Handler().Post(() =>
            {
                Progress = 1f;
                foreach (var listener in listeners.ToArray())
                {
                    listener.OnAnimationEnd(animator);
                }
            });
        }

        private class Run : Animator
        {
        }
    }
}
