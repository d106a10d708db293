/*
 * Builds the detail page for the Zupci crag. The constructor loads three route lists and two text
 * blurbs and makes the page its own binding context. OnClick is handed to MapMainPage as a
 * callback. It sets up a map with the approach path, the crag walls, two wall labels and a parking
 * pin. The tap handlers open the map page or a popup for the tapped image.
 */
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using Mapsui.Projections;
using Mapsui.UI.Forms;
using RalleNor.Data;
using Demo.Pages;
using RalleNor.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZupciPage : ContentPage
    {
        public bool Paid { get; set; }
        public bool Demo { get; set; }
        public List<Route> RoutesT { get; set; } = new List<Route>();
        public List<Route> RoutesG { get; set; } = new List<Route>();
        public List<Route> RoutesS { get; set; } = new List<Route>();
        public string About { get; set; }
        public string GetThere { get; set; }

        public ZupciPage()
        {
            InitializeComponent();
            // Paid is forced to true, so Demo always ends up false here.
            Paid = true;
            Demo = !Paid;

            // Each database key fills one list: "41" into RoutesT, "42" into RoutesG, "43" into
            // RoutesS.
            RoutesDatabase DB = new RoutesDatabase();
            RoutesT = DB.GetItem("41");
            RoutesG = DB.GetItem("42");
            RoutesS = DB.GetItem("43");
            About = "Awesome tufa climbing on the left wall and technical face climbing on the right wall. It is in the shade in the afternoon. The wall is just a couple of minutes from a creek. There is a lot of potential for new routes.";
            GetThere = "Drive 4km on the road from Šušanj to Zupci. Park on the side of the road and walk on the trail for 5 minutes.";
            // With the page as its own binding context, the XAML can bind directly to the route
            // lists, About and GetThere.
            this.BindingContext = this;
        }
        /// <summary>
        /// Called with the MapView as sender. Every path returns false, including when sender is
        /// not a MapView.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            var mapView = sender as MapView;
            if (mapView == null)
                return false;


            // IsMoving takes the old MyLocationEnabled value before that flag is set to true.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;

            mapView.UseDoubleTap = true;
            // The centre point is given as longitude then latitude, with zoom level 15.
            mapView.Map = Mapsui.Samples.Common.Maps.Demo.OsmSample.CreateMap(new Mapsui.MPoint(19.115240, 42.132), 15);

            // The WKT pairs are written latitude first, so after parsing X holds latitude and Y
            // holds longitude.
            var pathWkt = "LINESTRING(42.13068 19.11380, 42.13083 19.11427, 42.13105 19.11458, 42.13119 19.11496, 42.13129 19.11513, 42.13164 19.11519, 42.13200 19.11524, 42.13254 19.11556, 42.13297 19.11586, 42.13336 19.11616, 42.13337 19.11606, 42.13337 19.11597, 42.13332 19.11585, 42.13321 19.11568, 42.13314 19.11545, 42.13285 19.11421)";
            
            var pathLineString = (NetTopologySuite.Geometries.LineString)new NetTopologySuite.IO.WKTReader().Read(pathWkt);
            
            // FromLonLat(v.Y, v.X) swaps the pair back to lon/lat and projects it to spherical
            // Mercator. For example, 42.13068 19.11380 becomes FromLonLat(19.11380, 42.13068).
            pathLineString = new NetTopologySuite.Geometries.LineString(pathLineString.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(pathLineString, "path", "Blue", 4));

            var wallsWkt = "LINESTRING(42.1321 19.11221, 42.13228 19.11297, 42.13266 19.11380, 42.13296 19.11453, 42.13334 19.11518, 42.13352 19.11563, 42.13348 19.11591, 42.13357 19.11619, 42.13370 19.11631, 42.13386 19.11631)";


            var wallsLineString = (NetTopologySuite.Geometries.LineString)new NetTopologySuite.IO.WKTReader().Read(wallsWkt);

            wallsLineString = new NetTopologySuite.Geometries.LineString(wallsLineString.Coordinates.Select(v => Mapsui.Projections.SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            
            // The walls are drawn in yellow at width 10, thicker than the blue width-4 path.
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(wallsLineString, "crag", "Yellow", 10));

            // The Tufa Wall label sits on the path's last vertex, 42.13285 19.11421.
            var label = Utils.CreateLabelLayer("layerLabelD", "Tufa Wall", 42.13285, 19.11421);
            mapView.Map.Layers.Add(label);
            

            var label2 = Utils.CreateLabelLayer("layerLabelC", "Gray Wall", 42.13365, 19.11626);
            mapView.Map.Layers.Add(label2);

            Assembly geoAssembly = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly;
            using Stream streamImg = geoAssembly.GetManifestResourceStream("RalleNor.parking.png");
            byte[] imageData = streamImg.ToBytes();
            var pin = new Pin()
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Position(42.13068, 19.11380),
                Icon = imageData,
                Scale = 0.5f,
            };

            mapView.Pins.Add(pin);

            return false;
        }

        private async void OnTappedMap(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            // The button's CommandParameter is turned into a string and passed to the popup page.
            ImageButton clickedImage = (ImageButton)sender;
            await
           PopupNavigation.Instance.PushAsync(new FirstPopupPage(clickedImage.CommandParameter.ToString()));
        }
    }
}
