/*
 * Shows a climbing area page: the constructor marks the content as paid, loads two route lists
 * from the routes database, sets the description text and binds the page to itself. Tapping the
 * map pushes a map page and hands it OnClick, which sets up the MapView with a centered map, two
 * projected line layers, a parking pin and two sector labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using Mapsui.UI.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PivaPage : ContentPage
    {
        public bool Paid { get; set; }
        public bool Demo { get; set; }

        public List<Models.Route> RoutesT { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesB { get; set; } = new List<Models.Route>();
        public string About { get; set; }
        public string GetThere { get; set; }

        public PivaPage()
        {
            InitializeComponent();
            Paid = true;
            // Demo is always the inverse of Paid, so with Paid fixed to true Demo ends up false.
            Demo = !Paid;
            var database = new Data.RoutesDatabase();
            RoutesT = database.GetItem("81");
            RoutesB = database.GetItem("82");
            About = "Climbing area “Piva” is located in an attractive location 2km from Plužine. It includes two zones, with a total of 61 climbing routes. The routes are of different lengths, suitable for all climbers, from beginners to more experienced ones, for whom special routes up to 80 meters long have been arranged. The names and the grades of the route can be found on the sign infront of the wall. The difficulty of the routes was assessed by the UIAA scale.\nThe Tunnel sector is south oriented, while Bridge sector is south-east oriented. Best season for climbing is spring and autumn. It is too hot for climbing in the summer and there is usually snow in winter.\nHelmets are recommended. The rock quality is not as good as in other crags in Montenegro. Most of the routes require more cleaning.";
            // These are plain auto-properties with no change notification, so they are all filled
            // before the binding context is set; later assignments would not reach the view.
            BindingContext = this;
        }

        public bool OnClick(object sender, EventArgs args)
        {
            var mapView = sender as Mapsui.UI.Forms.MapView;
            // Any sender other than a MapView leaves the view untouched.
            if (mapView == null)
                return false;

            // IsMoving takes the old MyLocationEnabled value, so this must run before location is
            // switched on.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            mapView.Map = Mapsui.Samples.Common.Maps.Demo.OsmSample.CreateMap(new Mapsui.MPoint(18.858566604330814, 43.16996289721864), 16);

            string wkt1 = "LINESTRING(43.17172436622531 18.857282729178543, 43.171540487650546 18.857926384790193, 43.17158156695464 18.858076588495027, 43.1714798467226 18.858323351724398, 43.17151310143248 18.85847355542923)";
            var lineString1 = (NetTopologySuite.Geometries.LineString)new NetTopologySuite.IO.WKTReader().Read(wkt1);
            // The WKT lists each point as latitude then longitude, so X holds latitude;
            // FromLonLat(v.Y, v.X) swaps them and projects to spherical Mercator, e.g. the first
            // point becomes lon 18.8573, lat 43.1717.
            lineString1 = new NetTopologySuite.Geometries.LineString(lineString1.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new[] { Models.Utils.CreateLineStringLayer(lineString1, "crag", "Yellow", 10) });
            string wkt2 = "LINESTRING(43.16844650206274 18.858008275904083, 43.16803568669239 18.85809947101059)";
            var lineString2 = (NetTopologySuite.Geometries.LineString)new NetTopologySuite.IO.WKTReader().Read(wkt2);
            lineString2 = new NetTopologySuite.Geometries.LineString(lineString2.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new[] { Models.Utils.CreateLineStringLayer(lineString2, "crag", "Yellow", 10) });

            // The using declaration disposes the stream when the method returns, after ToBytes has
            // copied its contents.
            using var imageStream = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            var parkingImageData = imageStream.ToBytes();
            var pin = new Mapsui.UI.Forms.Pin
            {
                Type = Mapsui.UI.Forms.PinType.Icon,
                Label = "parking",
                Position = new Position(43.16996289721864, 18.858566604330814),
                Icon = parkingImageData,
                Scale = 0.5f

            };
            mapView.Pins.Add(pin);
            // Each label sits on a vertex of a line: the second point of the first line and the
            // first point of the second.
            var labelLayerW = Models.Utils.CreateLabelLayer("layerLabelW", "Tunnel Sector", 43.171540487650546, 18.857926384790193);
            mapView.Map.Layers.Add(new[] { labelLayerW });
            var labelLayerE = Models.Utils.CreateLabelLayer("layerLabelE", "Bridge Sector", 43.16844650206274, 18.858008275904083);
            mapView.Map.Layers.Add(new[] { labelLayerE });
            return false;
        }

        async void OnTappedMap(object sender, EventArgs args)
        {
            // OnClick is passed as a delegate; the new page decides when to call it with its
            // MapView.
            await Navigation.PushAsync(new Climbing.MapMainPage(OnClick));
        }

    }

}
