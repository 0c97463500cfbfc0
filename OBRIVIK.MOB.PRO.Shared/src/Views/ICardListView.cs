/*
 * Card list screen: search text and placeholder, order and counter texts, empty-state messages,
 * filter tags and a loading flag.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface ICardListView : IBaseView
    {
        //Buscador
        string SearchText { get; set; }
        string SearchPlaceholder { get; set; }
        string ResultOrderText { get; set; }
        string NoCardsInAccount { get; set; }
        string NoResultsLegend { get; set; }
        string RequestCardsInPlatform { get; set; }
        bool ResultsAreDescendants { get; set; }
        string ResultsCounterText { get; set; }

		void ShowFilters(IList<TagFilter> filterList);
		/// <summary>
		/// accountHasCards is passed apart from the list, so an empty list can be marked as coming
		/// from an account that has cards or one that has none.
		/// </summary>
		void ShowCardList(IList<Card> cardList, bool accountHasCards);
        bool IsLoading { get; set; }
    }
}
