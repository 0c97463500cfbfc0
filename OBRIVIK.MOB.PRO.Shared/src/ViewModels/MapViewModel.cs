/*
 * Backs the map tab. It loads stations for the region the view reports, filters the cached list by
 * typed text, and draws a route decoded from an encoded polyline. The view triggers all of this
 * through the three action properties set in the constructor. Text filtering only has data after
 * LoadStationList succeeds, because allStationList is filled nowhere else. Station lists and route
 * points go back to the view through IMapView methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Models.Request;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.Services.GeolocationApi;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class MapViewModel : BaseViewModel
    {
        #region Properties

        public IMapView View { get; set; }
        protected IHudService HudService => App.Instance.ServiceLocator.Get<IHudService>();
        public Action OnReloadStationsAction { get; set; }
        public Action FilterStationsByString { get; set; }
        public Action<LocationDTO, LocationDTO> OnTraceRouteAction { get; set; }

        #endregion
        #region Attributes

        /// <summary>
        /// Last station list from a successful load. Text filtering searches this list, and it
        /// stays null until the first Ok result.
        /// </summary>
        private IList<StationDTO> allStationList;

        /// <summary>
        /// Analytics events are (number, name) pairs passed to TrackEvent. This screen logs when
        /// the map is shown and when an area search runs.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_SHOW_MAP = new Tuple<ushort, string>(1, "ShoMap");
        private readonly Tuple<ushort, string> EVENT_SEARCH = new Tuple<ushort, string>(5, "SearchInThisArea");
        #endregion

        #region Methods

        /// <summary>
        /// The async lambdas are stored as plain Action delegates, so the view's call returns
        /// without waiting for loading or routing to finish.
        /// </summary>
        public MapViewModel()
        {
            OnReloadStationsAction = async () =>
            {
                await LoadStationList();
            };

            FilterStationsByString = OnFilterStationByString;

            OnTraceRouteAction = async (LocationDTO initial, LocationDTO final) =>
            {
                await TraceRoute(initial, final);
            };
        }

        void OnFilterStationByString()
        {
            // Both sides are lowered, so the match ignores case. A station matches if the text
            // appears in its name or its address, and a null address counts as no match. Before
            // any successful load the view receives null instead of a list.
            var stringToSearch = View.SearchStationText.ToLower();
            View.ShowStationList(allStationList?.Where(x => x.Name.ToLower().Contains(stringToSearch) || (x.Address?.ToLower().Contains(stringToSearch) ?? false)).ToList());
        }

        /// <summary>
        /// Only an Ok result draws a route; any other status leaves the view untouched.
        /// </summary>
        async Task TraceRoute(LocationDTO initial, LocationDTO final)
        {
            var request = new GoogleApiRequest
            {
                InitialPosition = initial,
                FinalPosition = final,
            };

            var result = await App.Instance.ServiceLocator.Get<IGeoLocationApiService>().GetRoute(request, true);
            if (result?.Status == AttemptResult.Ok)
            {
                View.TraceRoute(DecodePoly(result.Result));
            }
        }

        /// <summary>
        /// Decodes Google's encoded polyline format. Each point stores latitude then longitude as
        /// deltas from the previous point. Each delta is split into 5-bit chunks, each chunk offset
        /// by 63 into a printable character, and bit 32 marks that another chunk follows.
        /// </summary>
        IList<LocationDTO> DecodePoly(string encoded)
        {
            var poly = new List<LocationDTO>();
            var asciiOffset = 63;
            var signBit = 1;
            var chunkSize = 5;
            var continuationFlag = 32;
            var precision = 100000.0;
            var chunkMask = 31;
            var index = 0;
            var length = encoded.Length;
            var latitude = 0;
            var longitude = 0;
            while (index < length)
            {
                int chunk;
                var shift = 0;
                var value = 0;
                do
                {
                    // Example: '`' (96) gives chunk 33, which adds 1 and continues. '@' (64) then
                    // gives chunk 1, which adds 1<<5, so value ends as 33.
                    chunk = encoded[index++] - asciiOffset;
                    value |= (chunk & chunkMask) << shift;
                    shift += chunkSize;
                }
                while (chunk >= continuationFlag);

                // The lowest bit carries the sign. Value 33 is odd, so the delta is ~(33>>1) =
                // -17; value 2 is even, giving +1.
                var deltaLatitude = (value & signBit) != 0 ? ~(value >> signBit) : value >> signBit;
                latitude += deltaLatitude;
                shift = 0;
                value = 0;
                do
                {
                    chunk = encoded[index++] - asciiOffset;
                    value |= (chunk & chunkMask) << shift;
                    shift += chunkSize;
                }
                while (chunk >= continuationFlag);

                var deltaLongitude = (value & signBit) != 0 ? ~(value >> signBit) : value >> signBit;
                longitude += deltaLongitude;
                // The running integer totals are divided by 1e5, so 3850000 becomes 38.5 degrees.
                var latLng = new LocationDTO(latitude / precision, longitude / precision);
                poly.Add(latLng);
            }
            return poly;
        }

        #endregion

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            View.Title = AppResources.MapTabTitle;
            View.SearchPlaceHolder = AppResources.MapSearchByDirection;
            View.SearchInAreaTextButton = AppResources.MapSearchInThisArea;
            View.HowToGetTextButton = AppResources.MapShowRoute;
            View.NoSearchResults = AppResources.NoSearchResults;
            View.SeeRouteIn = AppResources.MapHow;
            TrackEvent(EVENT_SHOW_MAP);
        }

        async Task LoadStationList()
        {
            TrackEvent(EVENT_SEARCH);
            var geoLocationService = App.Instance.ServiceLocator.Get<IGeoLocationApiService>();
            // A geolocation token is fetched only when the session has none. The attempt's Result
            // is stored in the session so later loads reuse it.
            if(string.IsNullOrEmpty(App.Instance.Session.EDGToken))
            {
                var tokenAttempt = await geoLocationService.GetToken(CancellationTokenSource, true);
                App.Instance.Session.EDGToken = tokenAttempt.Result;
            }

            // Only NoInternet and Ok are handled; other statuses leave both the shown list and the
            // cache unchanged.
            var attempt = await geoLocationService.GetListAsync(View.LocationRegion, CancellationTokenSource, true);
            if (attempt.Status == AttemptResult.NoInternet)
            {
                ShowNoInternetInfo();
            }
            else if (attempt.Status == AttemptResult.Ok)
            {
                // A successful station search sets the app-wide NeedShowRateModal flag.
                App.Instance.NeedShowRateModal = true;
                allStationList = attempt.Result;
                View.ShowStationList(attempt.Result);
            }
        }
    }
}
