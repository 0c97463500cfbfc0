/*
 * Lets code react to an Animator's start, end, cancel and repeat through plain C# delegates;
 * deriving from Java.Lang.Object lets Android hold it as a listener, and each callback ignores its
 * Animator argument.
 */
using System;

using Android.Animation;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Bridges Android animator callbacks to optional actions; an unset action is skipped.
    /// </summary>
    public class AnimatorListener : Java.Lang.Object, Animator.IAnimatorListener
    {
        /// <summary>
        /// Each action is read when its event fires, so it can be set or replaced after the
        /// listener is attached.
        /// </summary>
        public Action OnAnimationCancelAction { get; set; }
        public Action OnAnimationEndAction { get; set; }
        public Action OnAnimationRepeatAction { get; set; }
        public Action OnAnimationStartAction { get; set; }

        public void OnAnimationCancel(Animator animation)
        {
            OnAnimationCancelAction?.Invoke();
        }

        public void OnAnimationEnd(Animator animation)
        {
            OnAnimationEndAction?.Invoke();
        }

        public void OnAnimationRepeat(Animator animation)
        {
            OnAnimationRepeatAction?.Invoke();
        }

        public void OnAnimationStart(Animator animation)
        {
            OnAnimationStartAction?.Invoke();
        }
    }
}
