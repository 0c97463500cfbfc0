/*
 * Adapts a list for a list widget: each row inflates the given layout and passes it, with the
 * row's position and item, to a caller-supplied callback that fills it and returns the view to
 * display.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class DynamicAdapter<T> : BaseAdapter<T>
    {
        private readonly IList<T> itemList;
        private readonly LayoutInflater layoutInflater;
        private readonly int resourceLayout;
        private readonly Func<int, T, View, View> prepareView;

        public override T this[int position] => itemList[position];
        public override int Count => itemList.Count;

        public DynamicAdapter(IList<T> itemList, int resourceLayout, Func<int, T, View, View> prepareView)
        {
            this.itemList = itemList;
            this.resourceLayout = resourceLayout;
            // The inflater is bound to whichever activity is current when the adapter is built.
            layoutInflater = LayoutInflater.From(TicketPro.CurrentActivity);
            this.prepareView = prepareView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row view is inflated on every call, and convertView is not reused.
            return prepareView(position, this[position], layoutInflater.Inflate(resourceLayout, null));
        }

        public override long GetItemId(int position)
        {
            return 0;
        }
    }
}
