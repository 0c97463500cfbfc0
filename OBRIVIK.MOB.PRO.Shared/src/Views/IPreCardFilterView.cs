/*
 * Card pre-filter screen: a search-criteria picker, a vehicle field, a cost-center list with a
 * filtered list and a selection, a card status picker, and a results button gated by CanFilter,
 * plus a no-records text and a loading flag.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IPreCardFilterView : IBaseView
    {
        string SearchCriteria { get; set; }
        IList<string> SearchCriteriaList { get; set; }
        /// <summary>
        /// The selection is an int row index into SearchCriteriaList, so the two must stay in step.
        /// The same holds for CardStatusRowSelected and CardStatusList.
        /// </summary>
        int SearchCriteriaRowSelected { get; set; }
        
        string VehiclePlaceholder { get; set; }
        string VehicleIdentifier { get; set; }
		string CostCenterPlaceholder { get; set; }
        IList<CostCenter> CostCenterList { get; set; }
        IList<CostCenter> FilteredCostCenterList { get; set; }
        CostCenter CostCenterSelected { get; set; }

        bool ShowStatusPkr { get; set; }
        IList<string> CardStatusList { get; set; }
        int CardStatusRowSelected { get; set; }
        string CardStatusPlaceHolder { get; set; }

		string SeeResultsButtonsText { get; set; }
        bool CanFilter { get; set; }
        string NoRecordsFound { get; set; }
        bool IsLoading { get; set; }
	}
}
