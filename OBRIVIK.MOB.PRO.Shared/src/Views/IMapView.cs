/*
 * Map screen: write-only labels, a search text and location region that can only be read, and
 * calls that show stations and trace a route through a list of locations.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IMapView : IBaseView
    {
        string SearchPlaceHolder { set; }
        string SearchStationText { get; }
        string SearchInAreaTextButton { set; }
        string HowToGetTextButton { set; }
        string NoSearchResults { set; }
        string SeeRouteIn { set; }

        LocationRegionDTO LocationRegion { get; }

		void ShowStationList(IList<StationDTO> stationList);
		void TraceRoute(IList<LocationDTO> route);
	}
}
