/*
 * Shows one climbing crag: a description, three route lists from the routes database and a map
 * with the crag and parking marked. The constructor fills the properties and then makes the page
 * its own binding context. Tapping the map opens MapMainPage and passes OnClick as a callback,
 * which sets up whatever MapView it receives. Tapping an image button opens a popup built from
 * that button's CommandParameter text.
 */
using Demo.Pages;
using Mapsui.Layers;
using Mapsui.Projections;
using Mapsui.UI.Forms;
using RalleNor.Data;
using RalleNor.Models;
using NetTopologySuite.IO;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mapsui.Samples.Common;
using Mapsui.Nts.Extensions;
using NetTopologySuite.Geometries;
using Mapsui.Extensions;
using Mapsui;
using Mapsui.UI;
using Map = Mapsui.Map;
using MapsuiSample = Mapsui.Samples.Common.Maps.Demo;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TivatPage : ContentPage
    {
        public bool Paid { get; set; }
        public bool Demo { get; set; }
        public string About { get; set; }
        public List<Route> Routes1 { get; set; } = new List<Route>();
        public List<Route> Routes2 { get; set; } = new List<Route>();
        public List<Route> Routes3 { get; set; } = new List<Route>();
        public string GetThere { get; set; }

        public TivatPage()
        {
            InitializeComponent();
            Paid = true;
            // Demo is the inverse of Paid, so with Paid set to true just above, Demo is false.
            Demo = !Paid;
            var _routesDb = new RoutesDatabase();
            // The keys "61", "62" and "63" each load the route list for one of the page's three
            // sections.
            Routes1 = _routesDb.GetItem("61");
            Routes2 = _routesDb.GetItem("62");
            Routes3 = _routesDb.GetItem("63");

            About = "Shaded early morning and late afternoon. 10 meter approach, literally. Don't park too close to cliff because of falling rocks. It was bolted in May 2013, still a bit dirty and loose in places. The rock is limestone, albeit somewhat chossy in places, presumably due to quarrying, but some decent rock to be found. Most of the routes are very short just under 10m.\n\nDrive or walk above the Eko station, toward the hostel Anton, then continue uphill and straight until a left after a long blue guardrail. Continue directly to base of cliff.";

            // The properties raise no change events, so the binding context is set last so that
            // the XAML bindings read values that are already filled in.
            BindingContext = this;
        }

        public bool OnClick(object sender, EventArgs args)
        {
            // Any sender that is not a MapView leaves the map untouched and returns false.
            var mapView = sender as MapView;

            if (mapView is null)
            {
                return false;
            }

            // IsMoving takes MyLocationEnabled before the next line sets it to true, so on a first
            // call it gets the old value.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // MPoint takes longitude then latitude; it is the same point that the parking pin
            // below uses.
            mapView.Map = MapsuiSample.OsmSample.CreateMap(new MPoint(18.70090436296496, 42.43793078925244), 16);

            // coordinates ! first lat than lon, WTF
            string wktLineString = "LINESTRING(42.43804619400634 18.700704624664223, 42.438143188948885 18.700740834485924, 42.43815011715331 18.700828006278908, 42.438092712007716 18.70095809341613)";
            // In this WKT each Coordinate's X holds the latitude and Y the longitude, which is why
            // the projection passes (v.Y, v.X): the first point projects from lon 18.7007, lat
            // 42.4380.
            var lineString = (LineString)new WKTReader().Read(wktLineString);

            // but these transformations should be '(lon, lat)'
            var projectedLineString = new LineString(lineString.Coordinates.Select(v =>
                SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // The layer goes onto the Map assigned above, so the line is drawn over the new OSM
            // map.
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(projectedLineString, "crag", "Yellow", 10));

            // parking marker
            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            // The resource is read from the assembly that holds AllSamples, and the using
            // declaration disposes the stream when the method returns.
            byte[] parking = imageStream.ToBytes();

            // Position takes latitude first, the reverse of the MPoint order used above.
            var parkingMarker = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.43793078925244, 18.70090436296496),
                Icon = parking,
                Scale = .5f
            };

            mapView.Pins.Add(parkingMarker);

            return false;
        }

        private async void OnTappedMap(object sender, EventArgs args)
        {
            // The map page calls OnClick with its own MapView as the sender, which triggers the
            // setup above.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            var btn = (ImageButton)sender;
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(btn.CommandParameter.ToString()));
        }
    }
}
