using System.Linq;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using OBRIVIK.MOB.PRO.Droid;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class MapTests : DeviceTest
    {
        private GoogleMap Map => Host.CurrentActivity.FindViewById<MapView>(Resource.Id.mapView).Map;

        [Fact]
        public void MapTabListsTheStationsInsideTheVisibleAreaNearestFirst()
        {
            LogIn();
            var screen = Do("item tabLayout 1");

            Assert.Contains("[0] Gasolinera Zócalo", screen);
            Assert.Contains("[1] Gasolinera Reforma", screen);
            Assert.DoesNotContain("Satélite", screen);
            Assert.Equal(5, Map.Markers.Count);
        }

        [Fact]
        public void SearchByNameKeepsTheMatchingStations()
        {
            LogIn();
            Do("item tabLayout 1");

            var screen = Do("type searchStationText refo");
            Assert.Contains("[0] Gasolinera Reforma", screen);
            Assert.DoesNotContain("[1]", screen);
            Assert.Contains("noSearchResults TextView \"Sin resultados\"\n", Do("type searchStationText zzz"));
        }

        [Fact]
        public void RouteToAChosenStationIsTracedAndHandedToAnotherApp()
        {
            LogIn();
            Do("item tabLayout 1", "item stationList 1");

            var screen = Do("tap howToGetTextButton");
            var line = Assert.Single(Map.Polylines);
            Assert.Equal(19.427, line.Points.Last().Latitude, 3);
            Assert.Contains("wazeButton", screen);
            Do("tap gmapsButton", "tap wazeButton");
            var intents = string.Join(" ", Host.StartedIntents.Select(i => i.Data));
            Assert.Contains("comgooglemaps://?saddr=19.4326,-99.1332&daddr=19.427,-99.1677", intents);
            Assert.Contains("waze://?ll=19.427,-99.1677", intents);
        }

        [Fact]
        public void SearchInThisAreaLoadsTheStationsOfTheMovedMap()
        {
            LogIn();
            Do("item tabLayout 1");

            Host.Act(() => Map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(19.51, -99.233), 14)));
            var screen = Do("tap searchInAreaTextButton");

            Assert.Contains("[0] Gasolinera Satélite", screen);
            Assert.DoesNotContain("Zócalo", screen);
        }
    }
}
