/*
 * Fills a list view with one row per card: the list asks Count, then GetView per position, which
 * inflates a row, writes the card's name, balance, number and plate, and picks colors and icons
 * through the static helpers below. Colors and the default card icon come from
 * ThemingHelper.CurrentTheme when each row is built, so a theme change shows only in rows built
 * afterwards. A tap on a row passes the card at that position to the constructor's callback.
 */
using System;
using System.Collections.Generic;

using Android.Graphics;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    /// <summary>
    /// Card list adapter; GetItem and GetItemId return null and 0, so the list relies only on
    /// positions.
    /// </summary>
    public class CardListAdapter : BaseAdapter
    {
        /// <summary>
        /// The caller's list is kept as given and indexed again on every GetView call and every
        /// tap.
        /// </summary>
        private readonly IList<Card> cardList;
        private readonly LayoutInflater layoutInflater;
        /// <summary>
        /// Invoked with the tapped card without a null check, so rows can only be tapped safely
        /// when a callback was given.
        /// </summary>
        private readonly Action<Card> onCardSelected;

        public override int Count => cardList.Count;

        public CardListAdapter(IList<Card> cardList, Action<Card> onCardSelected)
        {
            this.cardList = cardList;
            // Taken from the activity current when the adapter is built; later rows still inflate
            // with that activity even if CurrentActivity changes.
            layoutInflater = LayoutInflater.From(TicketPro.CurrentActivity);
            this.onCardSelected = onCardSelected;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call and convertView is ignored, so one click handler
            // is bound per new view.
            View result = layoutInflater.Inflate(Droid.Resource.Layout.CardListItem, null);
            // The lambda captures position and reads cardList only when tapped, so it passes
            // whatever card sits at that index at tap time.
            result.Click += (s, e) =>
            {
                onCardSelected.Invoke(cardList[position]);
            };
            result.FindViewById<TextView>(Droid.Resource.Id.CardName).Text = GetNameByCardStatus(cardList[position]);
            result.FindViewById<TextView>(Droid.Resource.Id.CardBalance).Text = GetBalanceByCardStatus(cardList[position]);
            // The card number fills the format's first argument and the plate its second;
            // invariant culture keeps the text the same on every device locale.
            result.FindViewById<TextView>(Droid.Resource.Id.CardNumberAndPlate).Text =
                string.Format(System.Globalization.CultureInfo.InvariantCulture, AppResources.CardListNumberAndPlateFormat, cardList[position].Number, cardList[position].Plate);
            result.FindViewById<ImageView>(Droid.Resource.Id.CancelIcon).Visibility = cardList[position].Status == CardStatus.Cancelled ? ViewStates.Visible : ViewStates.Gone;

            // Row background follows status through GetBackgroundByCardStatus; the separator uses
            // the theme's separator color.
            result.SetBackgroundColor(GetBackgroundByCardStatus(cardList[position]));
            result.FindViewById(Droid.Resource.Id.LineSeparator).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.separatorColor.ToColor());

            result.FindViewById<ImageView>(Droid.Resource.Id.BalanceIcon).Background = Resource.Drawable.balance_icon.GetDrawableWithTint(ThemingHelper.CurrentTheme.Colors.cardListItemIconColor.ToColor());

            // Color is a struct, so changing A below alters only this local copy, not the theme's
            // value.
            var cancelledImageColor = ThemingHelper.CurrentTheme.Colors.cardListItemCancelledImageColor.ToColor();
            // Alpha 205 of 255, about 80 percent opacity, for the cancelled mark.
            cancelledImageColor.A = 205;
            result.FindViewById<ImageView>(Droid.Resource.Id.CancelIcon).Background = Droid.Resource.Drawable.cardCancelIndicatorImage.GetDrawableWithTint(cancelledImageColor);

            result.FindViewById<ImageView>(Droid.Resource.Id.CardType).Background = ContextCompat.GetDrawable(TicketPro.CurrentActivity, GetResourceIdByCardType(cardList[position]));

            // The status bullet: for example an Active card gets the theme's OkColor and an
            // Inactive one the inactive bullet color.
            result.FindViewById<ImageView>(Droid.Resource.Id.Circle).Background = Droid.Resource.Drawable.circle.GetDrawableWithTint(GetColorByCardStatus(cardList[position]));
            // Name and balance texts switch to their cancelled colors together with the cancelled
            // background and icon.
            result.FindViewById<TextView>(Droid.Resource.Id.CardName).SetTextColor(cardList[position].Status == CardStatus.Cancelled ? ThemingHelper.CurrentTheme.Colors.cardListItemNameCancelledTextColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardListItemNameTextColor.ToColor());
            result.FindViewById<TextView>(Droid.Resource.Id.CardBalance).SetTextColor(cardList[position].Status == CardStatus.Cancelled ? ThemingHelper.CurrentTheme.Colors.cardListItemBalanceCancelledTextColor.ToColor() : ThemingHelper.CurrentTheme.Colors.cardListItemBalanceNormalTextColor.ToColor());

            return result;
        }

        /// <summary>
        /// Student and senior cards have fixed icons; every other type uses the theme's card icon.
        /// </summary>
        private static int GetResourceIdByCardType(Card card)
        {
            switch (card.Type)
            {
                case CardType.Student:
                    return Droid.Resource.Drawable.student_card_icon;
                case CardType.Senior:
                    return Droid.Resource.Drawable.senior_card_icon;
                default:
                    // ToImage yields a drawable resource id here, which GetView hands to
                    // ContextCompat.GetDrawable.
                    return ThemingHelper.CurrentTheme.Images.CardIcon.ToImage();
            }
        }

        /// <summary>
        /// Bullet color: Active and Inactive have their own colors; every other status shares one.
        /// </summary>
        private static Color GetColorByCardStatus(Card card)
        {
            switch (card.Status)
            {
                case CardStatus.Active:
                    return ThemingHelper.CurrentTheme.Colors.OkColor.ToColor();
                case CardStatus.Inactive:
                    return ThemingHelper.CurrentTheme.Colors.cardListBulletInactiveColor.ToColor();
                default:
                    return ThemingHelper.CurrentTheme.Colors.cardListBulletOtherColor.ToColor();
            }
        }

        /// <summary>
        /// Row background: Inactive and Cancelled cards get their own colors; every other status
        /// uses the normal background.
        /// </summary>
        private static Color GetBackgroundByCardStatus(Card card)
        {
            switch (card.Status)
            {
                case CardStatus.Inactive:
                    return ThemingHelper.CurrentTheme.Colors.cardListItemInactiveBackgroundColor.ToColor();
                case CardStatus.Cancelled:
                    return ThemingHelper.CurrentTheme.Colors.cardListItemCancelledBackgroundColor.ToColor();
                default:
                    return ThemingHelper.CurrentTheme.Colors.cardListItemNormalBackgroundColor.ToColor();
            }
        }

        /// <summary>
        /// Inactive cards show the inactive label in place of the balance.
        /// </summary>
        private static string GetBalanceByCardStatus(Card card)
        {
            // For example an Inactive card with a stored balance still shows the inactive label,
            // while a Cancelled card shows its balance string.
            return card.Status == CardStatus.Inactive ? AppResources.CardStatusInactive : card?.BalanceString;
        }

        /// <summary>
        /// Cancelled cards show the cancelled label in place of the name; a null name becomes
        /// empty.
        /// </summary>
        private static string GetNameByCardStatus(Card card)
        {
            // The status check comes first, so a Cancelled card shows the label even when it has a
            // name.
            return card.Status == CardStatus.Cancelled ? AppResources.CardStatusCancelled : card?.Name ?? string.Empty;
        }
    }
}
