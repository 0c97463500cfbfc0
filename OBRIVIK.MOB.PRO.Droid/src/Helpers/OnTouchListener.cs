using Android.Views;
using System;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Listener for a single action
    /// The action receives the current view and MotionEvent as parameters
    /// </summary>
    public class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        /// <summary>
        /// This action runs for every touch event and must be non-null.
        /// </summary>
        public Action<View, MotionEvent> OnTouched { get; set; }

        public OnTouchListener(Action<View, MotionEvent> onTouched)
        {
            OnTouched = onTouched;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            OnTouched(v, e);
            // Returning false leaves the event unconsumed, so the view's own click and scroll
            // handling still runs.
            return false;
        }
    }
}
