/*
 * Checks the map tab after a login. It covers which stations are listed for the visible area and
 * in what order, filtering by name, tracing a route and handing it to navigation apps as VIEW
 * intents, and reloading stations after the map is panned.
 */
using System.Globalization;
using Android.App;
using Xunit;

namespace OBRIVIK.MOB.PRO.Tests
{
    public class MapTests : DeviceTest
    {
        [Fact]
        public void MapTabListsTheStationsInsideTheVisibleAreaNearestFirst()
        {
            LogIn();
            var screen = Do("item tabLayout 1");

            Assert.Contains("[0] Gasolinera Zócalo", screen);
            Assert.Contains("[1] Gasolinera Reforma", screen);
            // Satélite lies outside the initial visible area, so it must not be listed.
            Assert.DoesNotContain("Satélite", screen);
            // The trailing newline pins the whole line: starting centre, zoom 12 and 5 markers,
            // with nothing after.
            Assert.Contains("mapView MapView 19.4326,-99.1332 zoom 12 | 5 markers\n", screen);
        }

        [Fact]
        public void SearchByNameKeepsTheMatchingStations()
        {
            LogIn();
            Do("item tabLayout 1");

            var screen = Do("type searchStationText refo");
            Assert.Contains("[0] Gasolinera Reforma", screen);
            Assert.DoesNotContain("[1]", screen);
            // "zzz" matches no station, so the empty-state label replaces the list.
            Assert.Contains("noSearchResults TextView \"Sin resultados\"\n", Do("type searchStationText zzz"));
        }

        [Fact]
        public void RouteToAChosenStationIsTracedAndHandedToAnotherApp()
        {
            LogIn();
            Do("item tabLayout 1", "item stationList 1");

            // Item 1 is Reforma, and the route ends at its coordinates.
            Assert.Contains("| route to 19.427,-99.1677\n", Do("tap howToGetTextButton"));
            // saddr is the map's starting centre 19.4326,-99.1332 and daddr is the chosen station.
            Assert.Contains("-> android.intent.action.VIEW comgooglemaps://?saddr=19.4326,-99.1332&daddr=19.427,-99.1677", Do("tap gmapsButton"));
            Assert.Contains("-> android.intent.action.VIEW waze://?ll=19.427,-99.1677", Do("tap wazeButton"));
        }

        [Fact]
        public void RouteIsTracedWhenTheDeviceCultureWritesDecimalCommas()
        {
            LogIn();
            Do("item tabLayout 1", "item stationList 1");
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal 19.427 would format as "19,427", so matching "19.427" proves
            // invariant formatting. The culture is restored in finally so later tests keep the
            // original.
            Host.Run(() => CultureInfo.CurrentCulture = new CultureInfo("de-DE"));
            try
            {
                Assert.Contains("| route to 19.427,-99.1677\n", Do("tap howToGetTextButton"));
            }
            finally
            {
                Host.Run(() => CultureInfo.CurrentCulture = culture);
            }
        }

        [Fact]
        public void SearchInThisAreaLoadsTheStationsOfTheMovedMapAndAMarkerChoosesOne()
        {
            LogIn();
            // Panning to 19.51,-99.233 and tapping the area search replaces the list with stations
            // near Satélite.
            var screen = Do("item tabLayout 1", "pan 19.51 -99.233", "tap searchInAreaTextButton");

            Assert.Contains("[0] Gasolinera Satélite", screen);
            Assert.DoesNotContain("Zócalo", screen);
            // Tapping marker 0 selects its station, which brings up the "Cómo llegar" button.
            Assert.Contains("howToGetTextButton Button \"Cómo llegar\"\n", Do("marker 0"));
        }
    }
}
