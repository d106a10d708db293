/*
 * Shows a climbing crag page. The constructor fills the About and GetThere texts, loads the route
 * list for key "17" from RoutesDatabase, and binds the page to itself so the XAML can read these
 * properties. Tapping the map pushes MapMainPage with OnClick as a callback. OnClick expects its
 * sender to be a MapView and fills it with a base map, the approach path, the crag line, a label
 * and a parking pin. Tapping an image button opens a popup built from that button's
 * CommandParameter text.
 */
using RalleNor.Data;
using RalleNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mapsui;
using Mapsui.UI.Forms;
using Mapsui.Layers;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.Extensions;
using Mapsui.Projections;
using Mapsui.Nts;
using Mapsui.Nts.Extensions;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmokovacTitogradPage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        public List<Route> Routes { get; set; } = new List<Route>();
        public SmokovacTitogradPage()
        {
            InitializeComponent();
            About = "It is located on the Morača riverside, which is realy cold even during the hottest months. The ability to refresh yourself in the cold water makes it a perfect crag when the heatwave hits Podgorica in the summer. The crag is in the shade in the afternoon and there is often a breeze in the canyon which makes climbing more comfortable in the summer's heat. It is not possible to climb here from November until June because the river is too high.";
            GetThere = "The crag is located just 10min away from city center. Drive to Titograd auto camp and walk down the road to the beach and you will arrive at the crag.";
            RoutesDatabase routesData = new RoutesDatabase();
            Routes = routesData.GetItem("17");
            // The binding context is set only after About, GetThere and Routes are filled. The
            // class raises no property-change notifications, so values assigned after this point
            // would not reach the bindings.
            BindingContext = this;
        }
        public bool OnClick(object sender, EventArgs args)
        {
            MapView map = sender as MapView;

            // A sender that is not a MapView is ignored; every path through this method returns
            // false.
            if (map == null)
            {
                return false;
            }

            // This reads the old MyLocationEnabled value before the next line turns it on. As a
            // result, IsMoving is true only when location was already enabled.
            map.MyLocationLayer.IsMoving = map.MyLocationEnabled;
            map.MyLocationEnabled = true;

            map.UseDoubleTap = true;

            // The centre point is given longitude first, the same order the conversions below
            // produce.
            map.Map = OsmSample.CreateMap(new MPoint(19.30974, 42.48756), 16);

            // These WKT points are written latitude first. The next steps swap them, taking v.Y as
            // longitude and v.X as latitude, then project them to spherical Mercator. For example,
            // the first point becomes longitude 19.30941, latitude 42.48763.
            string routes = "LINESTRING(42.48763261719644 19.30941000493704, 42.487709756146366 19.309442191445218, 42.487864033760836 19.309436827027188, 42.48803554739902 19.309458284699307, 42.488189824209975 19.309423415982113, 42.488350034341714 19.309337585293637, 42.48850628827247 19.309259801232205, 42.48871594483215 19.309179334961758, 42.488777259353604 19.309149830662594)";
            LineString routeLineString = (LineString)new WKTReader().Read(routes);
            routeLineString = new LineString(routeLineString.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            map.Map.Layers.Add(Utils.CreateLineStringLayer(routeLineString, "path", "Blue", 4));

            // The two-point crag line gets the same swap. It is drawn with width 10, against 4 for
            // the path.
            string cragsString = "LINESTRING(42.48852488656457 19.309190440081384, 42.4890312255838 19.30899732103231)";
            LineString cragLineString = (LineString)new WKTReader().Read(cragsString);
            cragLineString = new LineString(cragLineString.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            map.Map.Layers.Add(Utils.CreateLineStringLayer(cragLineString, "crag", "Yellow", 10));

            ILayer layerLabel = Utils.CreateLabelLayer("layerLabel", "Titograd", 42.48853, 19.30927);
            map.Map.Layers.Add(layerLabel);

            // The resource is read from the assembly that contains AllSamples. With using var, the
            // stream stays open until the method returns, which is after ToBytes has copied it.
            using var imageStream = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            byte[] parkingImageData = imageStream.ToBytes();
            var pinParking = new Pin()
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.48721, 19.30938),
                Icon = parkingImageData,
                Scale = 0.5f
            };

            map.Pins.Add(pinParking);
            return false;
        }
        private async void OnTappedMap(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }
        private async void OnTapped(object sender, EventArgs e)
        {
            ImageButton button = (ImageButton)sender;
            // The button's CommandParameter is turned into a string, and that string is what the
            // popup page receives.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Demo.Pages.FirstPopupPage(button.CommandParameter.ToString()));
        }
    }
}
