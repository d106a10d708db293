/*
 * Shows a climbing crag's details page and its map. The constructor loads two route lists from
 * RoutesDatabase by keys, fills the descriptive text and binds the page to itself, so the XAML
 * reads these properties. Tapping the map pushes MapMainPage with OnClick as a callback. OnClick
 * then draws the crag lines, a parking pin and wall labels on the MapView it receives. Tapping an
 * image button opens a popup keyed by that button's CommandParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Demo.Pages;
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using RalleNor.Data;
using RalleNor.Models;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RalleNor.Views.Climbing
{
    public partial class PirlitorPage : ContentPage
    {
        public bool Paid { get; set; }
        public bool Demo { get; set; }
        public string About { get; set; }
        public string GetThere { get; set; }
        public List<Route> RoutesW { get; set; } = new List<Route>();
        public List<Route> RoutesE { get; set; } = new List<Route>();

        public PirlitorPage()
        {
            InitializeComponent();
            Paid = true;
            // Demo is the inverse of Paid, so with Paid set to true just above, Demo is false.
            Demo = !Paid;
            RoutesDatabase routesDatabase = new RoutesDatabase();
            RoutesW = routesDatabase.GetItem("91");
            RoutesE = routesDatabase.GetItem("92");
            About = "Good quility limestone rock with lots of holds. Routes were bolted in 2016 with glue in bolts. There is a route map on a sign just in front of the crag. There are two rock faces, western wall with routes from 5b to 7b+ and eastern wall suitable for beginners, with grades from 3 to 4. \n" +
                    "Western wall is north-east facing so it is perfect for climbing in the afternoon during the summer. It is not possible to climb in this crag from late autumn to the beggining of the summer because of the snow and cold temperatures.";
            GetThere = "Take the road from Zabljlak towards Tara bridge. After 8km turn left on unpaved road and follow signs for Pirlitor climbing. The unpaved road is around 3km long and it is only suitable for SUV vehichels.";
            // These auto-properties raise no change notification, so the binding context is
            // assigned only after all of them are filled.
            this.BindingContext = this;
        }

        /// <summary>
        /// Returns false on every path. A sender that is not a MapView leaves everything unchanged.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            if (!(sender is Mapsui.UI.Forms.MapView myMap))
                return false;

            // IsMoving takes the old MyLocationEnabled value, because it is read before the next
            // line sets that flag to true.
            myMap.MyLocationLayer.IsMoving = myMap.MyLocationEnabled;
            myMap.MyLocationEnabled = true;
            myMap.UseDoubleTap = true;

            // MPoint takes longitude then latitude, which is the reverse of the WKT pairs below.
            myMap.Map = Mapsui.Samples.Common.Maps.Demo.OsmSample.CreateMap(new Mapsui.MPoint(19.23376310431012, 43.162826981441256), 16);
            var line = "LINESTRING(43.16363222103143 19.2332563707592, 43.164465646547725 19.23378744814415, 43.16489604963923 19.233846456742477, 43.16499778083595 19.234061033463668, 43.16526580260083 19.23434266541023)";
            var wktReader = new NetTopologySuite.IO.WKTReader();
            var geom = (NetTopologySuite.Geometries.LineString)wktReader.Read(line);
            // The WKT pairs list latitude first, so Y holds longitude and X holds latitude.
            // FromLonLat receives them swapped back into lon, lat order and projects them into
            // spherical mercator map units.
            geom = new NetTopologySuite.Geometries.LineString(geom.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            myMap.Map.Layers.Add(Utils.CreateLineStringLayer(geom, "crag", "Yellow", 10));
            var line2 = "LINESTRING(43.16315327592267 19.23419493996152, 43.163838021398135 19.234227126469698, 43.16436624837804 19.234339779248323)";
            var wktReader2 = new NetTopologySuite.IO.WKTReader();
            var geom2 = (NetTopologySuite.Geometries.LineString)wktReader2.Read(line2);
            // This is the same conversion as for the first line, and both layers share the name
            // "crag".
            geom2 = new NetTopologySuite.Geometries.LineString(geom2.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            myMap.Map.Layers.Add(Utils.CreateLineStringLayer(geom2, "crag", "Yellow", 10));
            var assembly = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly;
            // The resource is looked up in the assembly that holds AllSamples. `using var`
            // disposes the stream when the method ends.
            using var stream = assembly.GetManifestResourceStream("RalleNor.parking.png");
            var bytes = stream.ToBytes();
            var pin = new Mapsui.UI.Forms.Pin()
            {
                Type = Mapsui.UI.Forms.PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(43.162826981441256, 19.23376310431012),
                Icon = bytes,
                Scale = 0.5f
            };
            myMap.Pins.Add(pin);

            // Each label sits on a vertex of its wall's line: the third vertex of the first line
            // and the second vertex of the second.
            var layer = Utils.CreateLabelLayer("layerLabelW", "West Wall", 43.16489604963923, 19.233846456742477);
            myMap.Map.Layers.Add(layer);

            var layer2 = Utils.CreateLabelLayer("layerLabelE", "East Wall", 43.163838021398135, 19.234227126469698);
            myMap.Map.Layers.Add(layer2);
            return false;
        }

        private async void OnTappedMap(object sender, EventArgs args)
        {
            // OnClick is passed as a delegate, so MapMainPage decides when the map gets
            // configured.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, System.EventArgs e)
        {
            var s = (ImageButton)sender;
            // The popup is pushed with animation enabled and receives the parameter as a string.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(s.CommandParameter.ToString()), true);
        }
    }
}
