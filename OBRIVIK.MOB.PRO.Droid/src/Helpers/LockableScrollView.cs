/*
 * A ScrollView whose scrolling can be switched off at run time through IsScrollable, without
 * removing or replacing the view.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class LockableScrollView : ScrollView
    {
        public bool IsScrollable { get; set; } = true;

        public LockableScrollView(Context context) : base(context) { }

        public LockableScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public LockableScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public LockableScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        { }

        protected LockableScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Null and non-Down events always reach the base handler, so only the start of a
            // gesture is refused when locked.
            if (e == null || e.Action != MotionEventActions.Down)
            {
                return base.OnTouchEvent(e);
            }
            // When locked, false is returned for Down without calling base, so this view does not
            // claim the gesture.
            return IsScrollable && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Returning false while locked leaves touches with the child views instead of taking
            // them for scrolling.
            return IsScrollable && base.OnInterceptTouchEvent(ev);
        }
    }
}
