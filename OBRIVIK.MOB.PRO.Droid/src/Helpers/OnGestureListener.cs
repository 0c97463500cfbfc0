/*
 * Turns Android gesture callbacks into optional actions for swipes in four directions, a single
 * tap and a double tap. A fling counts as a swipe on each axis whose travel is between 100 and
 * 1000 pixels, and any action left unset is skipped.
 */
using System;
using Android.Views;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class OnGestureListener : GestureDetector.SimpleOnGestureListener
    {
        private const int MIN_SWIPE_DISTANCE_X = 100;
        private const int MIN_SWIPE_DISTANCE_Y = 100;
        private const int MAX_SWIPE_DISTANCE_X = 1000;
        private const int MAX_SWIPE_DISTANCE_Y = 1000;

        public Action OnSwipeUpAction { get; set; }
        public Action OnSwipeDownAction { get; set; }
        public Action OnSwipeLeftAction { get; set; }
        public Action OnSwipeRightAction { get; set; }
        public Action OnTapAction { get; set; }
        public Action OnDoubleTapAction { get; set; }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (e1 == null || e2 == null)
                return false;

            // Start minus end: a positive deltaX means the finger moved left and a positive deltaY
            // means it moved up; for example, x going from 500 to 300 gives 200, a left swipe.
            var deltaX = e1.GetX() - e2.GetX();
            var deltaY = e1.GetY() - e2.GetY();
            var deltaAbsX = Math.Abs(deltaX);
            var deltaAbsY = Math.Abs(deltaY);

            if (deltaAbsX >= MIN_SWIPE_DISTANCE_X && deltaAbsX <= MAX_SWIPE_DISTANCE_X)
            {
                if (deltaX > 0)
                    OnSwipeLeftAction?.Invoke();
                else
                    OnSwipeRightAction?.Invoke();
            }

            // The axes are tested separately, so a diagonal fling of 150 left and 200 up fires
            // left and then up; fling speed is not used.
            if (deltaAbsY >= MIN_SWIPE_DISTANCE_Y && deltaAbsY <= MAX_SWIPE_DISTANCE_Y)
            {
                if (deltaY > 0)
                    OnSwipeUpAction?.Invoke();
                else
                    OnSwipeDownAction?.Invoke();
            }

            // Returns true whenever both events exist, even when neither axis qualified.
            return true;
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            OnTapAction?.Invoke();
            return true;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            OnDoubleTapAction?.Invoke();
            return true;
        }
    }
}
