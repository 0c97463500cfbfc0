/*
 * Passes a SwipeRefreshLayout pull-to-refresh to OnRefreshAction and does nothing when that action
 * is unset.
 */
using System;
using Android.Support.V4.Widget;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class OnRefreshListener : Java.Lang.Object, SwipeRefreshLayout.IOnRefreshListener
    {
        public Action OnRefreshAction { get; set; }

        public void OnRefresh() => OnRefreshAction?.Invoke();
    }
}
