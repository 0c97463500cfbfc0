/*
 * Shows stations on a map and in a list and traces a route to one of them. OnCreateView inflates
 * the layout once and asks for the map; OnMapReady stores it and completes mapReady.
 * ShowUserPosition waits for that, centres the map on the user and asks the view model to reload.
 * The view model answers with ShowStationList, which rebuilds the rows and the markers. Tapping a
 * row or a marker selects that station. The "how to get" button then sends the user's position and
 * the station to the view model. TraceRoute draws the result and reveals buttons that open the
 * same trip in other map apps.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Fragments
{
    /// <summary>
    /// Stations tab: a map with one marker per station of the visible area, a searchable list,
    /// and the driving route from the user's position to the chosen station.
    /// </summary>
    public class MapFragment : BaseFragment<MapViewModel>, IMapView, IOnMapReadyCallback
    {
        /// <summary>
        /// City-level zoom used when the map centres on the user.
        /// </summary>
        private const float USER_ZOOM = 12;

        /// <summary>
        /// Completed once, in OnMapReady. Awaiting it lets ShowUserPosition be called before the
        /// map exists.
        /// </summary>
        private readonly TaskCompletionSource<GoogleMap> mapReady = new TaskCompletionSource<GoogleMap>();
        /// <summary>
        /// markers and markerStations are filled and cleared together; each marker's Id keys its
        /// station.
        /// </summary>
        private readonly List<Marker> markers = new List<Marker>();
        private readonly Dictionary<string, StationDTO> markerStations = new Dictionary<string, StationDTO>();
        /// <summary>
        /// Null until OnMapReady. LocationRegion, ShowStationList, TraceRoute and SelectStation all
        /// dereference it.
        /// </summary>
        private GoogleMap map;
        private MapView mapView;
        private ListView stationListView;
        /// <summary>
        /// At most one route line is on the map; it is replaced or removed, never stacked.
        /// </summary>
        private Polyline routeLine;
        /// <summary>
        /// Null until a row or a marker is tapped.
        /// </summary>
        private StationDTO selectedStation;
        /// <summary>
        /// Kept from the route request so the Google Maps link starts where the drawn route starts.
        /// </summary>
        private LocationDTO routeOrigin;

        public MapFragment() : base(null, AppResources.MapTabTitle, Resource.Drawable.ic_map_outline)
        {
            // The view model is linked at construction, before any layout exists. Members that
            // read Fragment work only after OnCreateView.
            ViewModel.View = this;
        }

        #region IMapView

        public string SearchPlaceHolder { set => Fragment.FindViewById<EditText>(Resource.Id.searchStationText).Hint = value; }
        public string SearchStationText => Fragment.FindViewById<EditText>(Resource.Id.searchStationText).Text;
        public string SearchInAreaTextButton { set => Fragment.FindViewById<Button>(Resource.Id.searchInAreaTextButton).Text = value; }
        public string HowToGetTextButton { set => Fragment.FindViewById<Button>(Resource.Id.howToGetTextButton).Text = value; }
        public string NoSearchResults { set => Fragment.FindViewById<TextView>(Resource.Id.noSearchResults).Text = value; }
        public string SeeRouteIn { set => Fragment.FindViewById<TextView>(Resource.Id.seeRouteIn).Text = value; }

        /// <summary>
        /// The visible part of the map: its centre, north-west and south-east corners.
        /// </summary>
        public LocationRegionDTO LocationRegion
        {
            get
            {
                // The bounds give the north-east and south-west corners. North-west takes the
                // north-east latitude and the south-west longitude. For example, SW (40.3, -3.8)
                // and NE (40.5, -3.6) give NW (40.5, -3.8) and SE (40.3, -3.6).
                var bounds = map.Projection.VisibleRegion.LatLngBounds;
                var center = map.CameraPosition.Target;
                return new LocationRegionDTO
                {
                    CenterLatitude = center.Latitude,
                    CenterLongitude = center.Longitude,
                    NWBoundLatitude = bounds.Northeast.Latitude,
                    NWBoundLongitude = bounds.Southwest.Longitude,
                    SEBoundLatitude = bounds.Southwest.Latitude,
                    SEBoundLongitude = bounds.Northeast.Longitude
                };
            }
        }

        /// <summary>
        /// A null list (nothing loaded yet) shows as empty. The markers follow the list shown.
        /// </summary>
        public void ShowStationList(IList<StationDTO> stationList)
        {
            stationList = stationList ?? new List<StationDTO>();
            // A new adapter is made on every call, so the rows always match the list passed in.
            stationListView.Adapter = new DynamicAdapter<StationDTO>(stationList, Resource.Layout.cell_station_item, PrepareItemView);
            Fragment.FindViewById<TextView>(Resource.Id.noSearchResults).Visibility = stationList.Any() ? ViewStates.Gone : ViewStates.Visible;

            // The old markers are removed from the map, and the dictionary is cleared, so stale
            // marker ids no longer resolve to stations.
            markers.ForEach(marker => marker.Remove());
            markers.Clear();
            markerStations.Clear();
            foreach (var station in stationList)
            {
                // The marker for selectedStation gets the selected pin, so the highlight survives
                // a reload that keeps that station object.
                var marker = map.AddMarker(new MarkerOptions()
                    .SetPosition(new LatLng(station.Latitude, station.Longitude))
                    .SetTitle(station.Name)
                    .SetSnippet(station.Address)
                    .SetIcon(PinIcon(station == selectedStation)));
                markers.Add(marker);
                // Keyed by marker Id because MarkerClick reports the marker, not the station.
                markerStations[marker.Id] = station;
            }
        }

        /// <summary>
        /// Draws the route as a line, replacing the previous one, and offers the other map apps.
        /// </summary>
        public void TraceRoute(IList<LocationDTO> route)
        {
            routeLine?.Remove();
            // Points are joined in list order into one line, 10 pixels wide, in the theme's
            // primary colour.
            routeLine = map.AddPolyline(new PolylineOptions()
                .Add(route.Select(point => new LatLng(point.Latitude, point.Longitude)).ToArray())
                .InvokeColor((int)ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor())
                .InvokeWidth(10));
            SetRouteAppsVisible(true);
        }

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated and wired once. Later calls return the same view, so the
            // listeners are not added twice.
            if (Fragment == null && inflater != null)
            {
                Fragment = inflater.Inflate(Resource.Layout.fragment_map, container, false);
                stationListView = Fragment.FindViewById<ListView>(Resource.Id.stationList);
                mapView = Fragment.FindViewById<MapView>(Resource.Id.mapView);
                // A MapView needs the host's lifecycle forwarded: OnCreate here, and OnResume and
                // OnPause below.
                mapView.OnCreate(savedInstanceState);
                mapView.GetMapAsync(this);

                var searchText = Fragment.FindViewById<EditText>(Resource.Id.searchStationText);
                searchText.SetTextColor(ThemingHelper.CurrentTheme.Colors.mapSearchTextColor.ToColor());
                searchText.SetHintTextColor(ThemingHelper.CurrentTheme.Colors.mapSearchHintColor.ToColor());
                searchText.AfterTextChanged += (s, e) => ViewModel.FilterStationsByString();

                Fragment.FindViewById<Button>(Resource.Id.searchInAreaTextButton).Click += (s, e) => ViewModel.OnReloadStationsAction();
                Fragment.FindViewById<Button>(Resource.Id.howToGetTextButton).Click += async (s, e) => await TraceRouteToSelectedStation();
                // Both ends go into the Google Maps link, for example
                // "?saddr=40.41,-3.70&daddr=40.45,-3.69&directionsmode=driving". It is given no
                // store page.
                Fragment.FindViewById<Button>(Resource.Id.gmapsButton).Click += (s, e) => OpenRouteIn(App.Instance.ServiceLocator.Get<IConfigurationService>().GMapsUrl
                    + $"?saddr={ToParameter(routeOrigin)}&daddr={ToParameter(SelectedLocation)}&directionsmode=driving", null);
                // Waze gets only the destination and starts from the device's own position; its
                // store URL is passed for when the app is missing.
                Fragment.FindViewById<Button>(Resource.Id.wazeButton).Click += (s, e) => OpenRouteIn(App.Instance.ServiceLocator.Get<IConfigurationService>().WazeUrl
                    + $"?ll={ToParameter(SelectedLocation)}&navigate=yes", App.Instance.ServiceLocator.Get<IConfigurationService>().WazeStoreUrl);

                // Nothing is chosen or traced yet.
                Fragment.FindViewById<TextView>(Resource.Id.noSearchResults).Visibility = ViewStates.Gone;
                Fragment.FindViewById<Button>(Resource.Id.howToGetTextButton).Visibility = ViewStates.Gone;
                SetRouteAppsVisible(false);
            }

            return Fragment;
        }

        public override void OnResume()
        {
            base.OnResume();
            mapView?.OnResume();
        }

        public override void OnPause()
        {
            mapView?.OnPause();
            base.OnPause();
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            map.MarkerClick += (s, e) =>
            {
                // Markers not in the dictionary, if any, are ignored.
                if (markerStations.TryGetValue(e.Marker.Id, out var station))
                {
                    SelectStation(station);
                }
            };
            mapReady.TrySetResult(googleMap);
        }

        /// <summary>
        /// Run when the tab is first shown: centres the map on the user and loads the stations
        /// around.
        /// </summary>
        public async void ShowUserPosition()
        {
            // Waits for OnMapReady, however early the tab was shown.
            await mapReady.Task;
            var position = await UserPosition();
            // Without a last known location the camera stays put, but the stations are still
            // reloaded.
            if (position != null)
            {
                map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(position.Latitude, position.Longitude), USER_ZOOM));
            }

            ViewModel.OnReloadStationsAction();
        }

        private async Task<LocationDTO> UserPosition()
        {
            // The last known location, which may be null, for example on a device that has not
            // fixed a position yet.
            var location = await LocationServices.GetFusedLocationProviderClient(Activity).GetLastLocationAsync();
            return location == null ? null : new LocationDTO(location.Latitude, location.Longitude);
        }

        /// <summary>
        /// Builds a new location from selectedStation on each read, so a station must have been
        /// chosen.
        /// </summary>
        private LocationDTO SelectedLocation => new LocationDTO(selectedStation.Latitude, selectedStation.Longitude);

        /// <summary>
        /// A tapped row or marker: the map centres on it, its pin stands out and the previous
        /// route goes.
        /// </summary>
        private void SelectStation(StationDTO station)
        {
            selectedStation = station;
            map.AnimateCamera(CameraUpdateFactory.NewLatLng(new LatLng(station.Latitude, station.Longitude)));
            foreach (var marker in markers)
            {
                // Every marker is redrawn, so only the chosen station's pin shows as selected.
                marker.SetIcon(PinIcon(markerStations[marker.Id] == station));
            }

            // The old route led to another station, so it is removed, and the app buttons stay
            // hidden until a new route is traced.
            routeLine?.Remove();
            routeLine = null;
            SetRouteAppsVisible(false);
            Fragment.FindViewById<Button>(Resource.Id.howToGetTextButton).Visibility = ViewStates.Visible;
        }

        private async Task TraceRouteToSelectedStation()
        {
            // The position is read fresh for each request and kept for the Google Maps link.
            routeOrigin = await UserPosition();
            // Without a location or a chosen station, no route is requested.
            if (routeOrigin != null && selectedStation != null)
            {
                ViewModel.OnTraceRouteAction(routeOrigin, SelectedLocation);
            }
        }

        /// <summary>
        /// Hands the route to another maps app; when that app is missing, its store page opens
        /// instead (if there is one).
        /// </summary>
        private void OpenRouteIn(string url, string storeUrl)
        {
            try
            {
                // Android picks the app that handles the URL; if none does,
                // ActivityNotFoundException is thrown.
                Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
            }
            catch (ActivityNotFoundException) when (storeUrl != null)
            {
                Activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(storeUrl)));
            }
        }

        private void SetRouteAppsVisible(bool visible)
        {
            Fragment.FindViewById<TextView>(Resource.Id.seeRouteIn).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            Fragment.FindViewById<LinearLayout>(Resource.Id.seeRouteInApps).Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        private static BitmapDescriptor PinIcon(bool selected)
        {
            // Both pin images come from the current theme.
            return BitmapDescriptorFactory.FromResource((selected ? ThemingHelper.CurrentTheme.Images.SelectedPinIcon : ThemingHelper.CurrentTheme.Images.PinIcon).ToImage());
        }

        private static string ToParameter(LocationDTO position)
        {
            // Invariant culture keeps a dot as the decimal separator, so 40.4168 and -3.7038 give
            // "40.4168,-3.7038". Culture-specific comma decimals would clash with the comma
            // between the two numbers.
            return position.Latitude.ToString(CultureInfo.InvariantCulture) + "," + position.Longitude.ToString(CultureInfo.InvariantCulture);
        }

        private View PrepareItemView(int index, StationDTO item, View view)
        {
            view.FindViewById<TextView>(Resource.Id.stationName).Text = item.Name;
            view.FindViewById<TextView>(Resource.Id.stationAddress).Text = item.Address;
            view.FindViewById<TextView>(Resource.Id.stationDistance).Text = item.DistanceString;
            // Tapping a row selects the station the same way tapping its marker does.
            view.Click += (s, e) => SelectStation(item);
            return view;
        }
    }
}
