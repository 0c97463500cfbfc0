/*
 * Card filter screen: readable and writable card/tag and plate fields, write-only placeholders, a
 * cost-center list with a filtered list, a selected cost center and a button label.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface ICardFilterView : IBaseView
    {
        string CardOrTagNumber { get; set; }
        string CardOrTagNumberPlaceholder { set; }
		string PlateNumber { get; set; }
		string PlateNumberPlaceholder { set; }
        IList<CostCenter> CostCenterList { set; }
        IList<CostCenter> FilteredCostCenterList { set; }
	    string CostCenterPlaceholder { set; }
        CostCenter CostCenterSelected { get; set; }
        string FilterButtonText { set; }
    }
}
