using System;
using System.Collections.Generic;
using System.Linq;

using Android.Views;
using Android.Widget;

using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public static class OptionListExtensions
    {
        /// <summary>
        /// Shows the options as rows with a check on the selected one; a tap on a row hands its
        /// index to onSelected.
        /// </summary>
        public static void ShowOptions(this ListView listView, IList<string> optionList, int selectedIndex, Action<int> onSelected)
        {
            listView.Adapter = new DynamicAdapter<string>(optionList ?? new List<string>(), Resource.Layout.cell_option_item, (index, item, view) =>
            {
                view.FindViewById<TextView>(Resource.Id.optionTextView).Text = item;
                view.FindViewById<TextView>(Resource.Id.optionTextView).SetTextColor(index == selectedIndex ? ThemingHelper.CurrentTheme.Colors.cardFilterActiveTextColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardFilterTextColor.ToColor());
                view.FindViewById<ImageView>(Resource.Id.optionCheckImageView).SetImageDrawable(Resource.Drawable.radiobutton_active.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardFilterActiveRadioColor.ToColor()));
                view.FindViewById<ImageView>(Resource.Id.optionCheckImageView).Visibility = index == selectedIndex ? ViewStates.Visible : ViewStates.Invisible;
                view.Click += (s, e) => onSelected(index);
                return view;
            });
        }

        /// <summary>
        /// Cost centres by name; the selected one is found by name, since the view model may hand
        /// back a copy.
        /// </summary>
        public static void ShowCostCenters(this ListView listView, IList<CostCenter> costCenterList, CostCenter selected, Action<CostCenter> onSelected)
        {
            var names = costCenterList.Select(x => x.Name).ToList();
            listView.ShowOptions(names, names.IndexOf(selected?.Name), index => onSelected(costCenterList[index]));
        }
    }
}
