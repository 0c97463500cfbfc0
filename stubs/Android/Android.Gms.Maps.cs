// Stand-in for the Google Play Services Maps binding (Android.Gms.Maps, .Model): only the members the app calls; the map keeps its camera, markers and lines, and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    /// <summary>
    /// The map's view; GetMapAsync hands its map over on the UI thread's next turn.
    /// </summary>
    public class MapView : FrameLayout
    {
        public MapView(Context context) : base(context)
        {
        }

        public MapView(Context context, IAttributeSet attrs) : base(context)
        {
        }

        /// <summary>The map shown (stand-in only).</summary>
        public GoogleMap Map { get; } = new GoogleMap();

        public void OnCreate(Bundle savedInstanceState)
        {
        }

        public void OnResume()
        {
        }

        public void OnPause()
        {
        }

        public void GetMapAsync(IOnMapReadyCallback callback) => new Handler().Post(() => callback.OnMapReady(Map));
    }

    /// <summary>
    /// A map on a phone-sized view (360 x 640 dp): the camera decides the visible region.
    /// </summary>
    public class GoogleMap : Java.Lang.Object
    {
        private const double WidthDp = 360;
        private const double HeightDp = 640;
        private readonly List<Marker> markers = new List<Marker>();
        private readonly List<Polyline> polylines = new List<Polyline>();
        private int markerCount;

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);

        /// <summary>The markers and lines on the map (stand-in only).</summary>
        public IReadOnlyList<Marker> Markers => markers.ToArray();

        public IReadOnlyList<Polyline> Polylines => polylines.ToArray();

        public Projection Projection
        {
            get
            {
                var target = CameraPosition.Target;
                // The visible region comes from a fixed 360 by 640 dp view here, not from the
                // view's real size as in the Maps SDK. At zoom 2 the span is 360 * 360 / (256 * 4)
                // = 126.5625 degrees of longitude, and the latitude span is that times 640 / 360,
                // scaled by the cosine of the target's latitude.
                var longitudeSpan = 360 * WidthDp / (256 * Math.Pow(2, CameraPosition.Zoom));
                var latitudeSpan = longitudeSpan * HeightDp / WidthDp * Math.Cos(target.Latitude * Math.PI / 180);
                return new Projection(new VisibleRegion(new LatLngBounds(
                    new LatLng(target.Latitude - latitudeSpan / 2, target.Longitude - longitudeSpan / 2),
                    new LatLng(target.Latitude + latitudeSpan / 2, target.Longitude + longitudeSpan / 2))));
            }
        }

        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        public void MoveCamera(CameraUpdate update) => CameraPosition = update.Apply(CameraPosition);

        /// <summary>
        /// The camera jumps at once here; the Maps SDK moves it over an animation, so its position
        /// changes only over time.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => MoveCamera(update);

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, "m" + markerCount++);
            markers.Add(marker);
            return marker;
        }

        public Polyline AddPolyline(PolylineOptions options)
        {
            var polyline = new Polyline(this, options);
            polylines.Add(polyline);
            return polyline;
        }

        /// <summary>A tap on the marker (stand-in only); false when nobody handled it.</summary>
        public bool PerformMarkerClick(Marker marker)
        {
            var args = new MarkerClickEventArgs(false, marker);
            MarkerClick?.Invoke(this, args);
            return args.Handled;
        }

        internal void Remove(Java.Lang.Object item)
        {
            markers.Remove(item as Marker);
            polylines.Remove(item as Polyline);
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker)
            {
                Handled = handled;
                Marker = marker;
            }

            public bool Handled { get; set; }
            public Marker Marker { get; }
        }
    }

    public class Projection : Java.Lang.Object
    {
        internal Projection(VisibleRegion visibleRegion)
        {
            VisibleRegion = visibleRegion;
        }

        public VisibleRegion VisibleRegion { get; }
    }

    public class CameraUpdate : Java.Lang.Object
    {
        internal Func<CameraPosition, CameraPosition> Apply { get; set; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate { Apply = c => new CameraPosition(latLng, c.Zoom) };

        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { Apply = c => new CameraPosition(latLng, zoom) };
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class LatLngBounds : Java.Lang.Object
    {
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
    }

    public class VisibleRegion : Java.Lang.Object
    {
        public VisibleRegion(LatLngBounds latLngBounds)
        {
            LatLngBounds = latLngBounds;
        }

        public LatLngBounds LatLngBounds { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }
        public float Zoom { get; }
    }

    /// <summary>A drawable resource as a marker's image.</summary>
    public class BitmapDescriptor : Java.Lang.Object
    {
    }

    public static class BitmapDescriptorFactory
    {
        /// <summary>
        /// The resource id is dropped here, unlike the Maps SDK, where the descriptor holds that
        /// image.
        /// </summary>
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
    }

    /// <summary>What a marker shows; the map draws nothing, so only the calls are taken.</summary>
    public class MarkerOptions : Java.Lang.Object
    {
        /// <summary>
        /// These setters ignore their arguments here, so an added marker keeps no position, title,
        /// snippet or icon, unlike the Maps SDK.
        /// </summary>
        public MarkerOptions SetPosition(LatLng position) => this;

        public MarkerOptions SetTitle(string title) => this;

        public MarkerOptions SetSnippet(string snippet) => this;

        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;
    }

    public class Marker : Java.Lang.Object
    {
        private readonly GoogleMap map;

        internal Marker(GoogleMap map, string id)
        {
            this.map = map;
            Id = id;
        }

        public string Id { get; }

        /// <summary>
        /// Does nothing in this stub; the Maps SDK changes the marker's image.
        /// </summary>
        public void SetIcon(BitmapDescriptor icon)
        {
        }

        public void Remove() => map.Remove(this);
    }

    public class PolylineOptions : Java.Lang.Object
    {
        internal List<LatLng> Points { get; } = new List<LatLng>();

        public PolylineOptions Add(params LatLng[] points)
        {
            Points.AddRange(points);
            return this;
        }

        /// <summary>
        /// Color and width are ignored here; the Maps SDK stores them on the options.
        /// </summary>
        public PolylineOptions InvokeColor(int color) => this;

        public PolylineOptions InvokeWidth(float width) => this;
    }

    public class Polyline : Java.Lang.Object
    {
        private readonly GoogleMap map;

        internal Polyline(GoogleMap map, PolylineOptions options)
        {
            this.map = map;
            Points = options.Points.ToList();
        }

        public IList<LatLng> Points { get; }

        public void Remove() => map.Remove(this);
    }
}
