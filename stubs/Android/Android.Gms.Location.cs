// Stand-in for the fused location provider (Android.Gms.Location) and Android.Locations.Location of the Android host: the device's position, which the host sets.
using System.Threading.Tasks;
using Android.Content;

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider)
        {
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}

namespace Android.Gms.Location
{
    public static class LocationServices
    {
        public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context) => new FusedLocationProviderClient();
    }

    public class FusedLocationProviderClient : Java.Lang.Object
    {
        /// <summary>The device's position (stand-in only): central Mexico City unless the host sets another; null is no fix.</summary>
        public static Android.Locations.Location Position { get; set; } = new Android.Locations.Location("fused") { Latitude = 19.4326, Longitude = -99.1332 };

        public Task<Android.Locations.Location> GetLastLocationAsync() => Task.FromResult(Position);
    }
}
