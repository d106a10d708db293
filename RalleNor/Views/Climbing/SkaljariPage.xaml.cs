/*
 * Shows one climbing crag: the constructor loads three sector route lists from RoutesDatabase
 * under keys "31", "32" and "33", fills the About and GetThere texts, and then makes the page its
 * own BindingContext so the XAML can bind to them. Tapping the map opens a MapMainPage that is
 * given OnClick, which draws this crag onto a MapView: an OpenStreetMap base, two WKT polylines, a
 * parking pin and three sector labels. The other tap handlers open a popup showing one sector's
 * image file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mapsui.UI.Forms;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using System.Reflection;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mapsui.Layers;
using Mapsui.Projections;
using Mapsui.Nts.Extensions;
using RalleNor.Data;
using RalleNor.Models;
using Mapsui.Extensions;
using Demo.Pages;
using Rg.Plugins.Popup.Services;

namespace RalleNor.Views.Climbing
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SkaljariPage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }

        /// <summary>
        /// One list per sector, each replaced in the constructor by the database result for its
        /// key.
        /// </summary>
        public List<Route> RoutesB { get; set; } = new List<Route>();
        public List<Route> RoutesG { get; set; } = new List<Route>();
        public List<Route> RoutesL { get; set; } = new List<Route>();
        public SkaljariPage()
        {
            InitializeComponent();
            RoutesDatabase database = new RoutesDatabase();
            RoutesB = database.GetItem("31");
            RoutesG = database.GetItem("32");
            RoutesL = database.GetItem("33");

            About = "There are 3 sector in this crag. Boneyard sector is the biggest with 22 routes on slightly overhanging or vertical wall. Height of the routes goes from 15m up to 45m. The routes are mostly excellently equipped with glue-in bolts and horn anchors. The orientation of the rock is south-west and the sun rises around 10-11am depending on the season. The routes from Sheep are People Too to Luda Špilja, all stay dry, even after weeks of rain.\n\nThe gray wall is a small sector with 5 beginner routes with height up to 30m. The sun rises one hour later than in the Boneyard sector. \n\nBe wary of goats above, especially while belaying on the gray sector. Helmets are recommended because the goats can knock off rocks when they are up there. The steeper faces of the Boneyard Wall and The Amphitheater are sheltered from rockfall and the risk is low.\n\nLabud's cave features the hardest routes in this crag. The routes are very steep and often quite pumpy. The orientation of the rock is south and the sun rises around 1-2pm depending on the season.\nWe especially recommend trying the following routes: \nLuda Špilja 6b\nAll Tinder no Sparks 6c\nAwesome 8 7a+/b\nMidnight Macabre 7c+\nDirtbag Bourgoeoise 8a \n";
            GetThere = "At the end of the paved road, you will see a trail on the right side. Folowing the trail you will get to the Boneyard sector. Make sure not to go through the ravine, but to stay on the left side of the hill. It takes around 10 minutes to get the crag from the parking place. Be aware that the trail is quite demanding for non climbers, dogs and children.\n";
            // Set last because these auto-properties raise no change notification, so bindings
            // only see values assigned before the context is attached.
            BindingContext = this;
        }
        /// <summary>
        /// Does nothing unless the sender is a MapView, and returns false on every path.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            if (!(sender is MapView mapView))
                return false;

            //color and size of the function lines
            var blue_pen = "Blue";
            var blue_width = 4;
            var yellow_pen = "Yellow";
            var yellow_width = 10;
            // Reads MyLocationEnabled into IsMoving before the next line forces it to true, so
            // this keeps the earlier setting.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // The centre point is given longitude first, then latitude, the reverse of the WKT
            // strings below.
            mapView.Map = OsmSample.CreateMap(new Mapsui.MPoint(18.772, 42.42), 16);
            //ovdje je početni focus mape

            const string crag_wkt = "LINESTRING(42.42016 18.77007, 42.42017 18.77022, 42.42026 18.77030, 42.42027 18.77043, 42.42027 18.77061,"
                + "42.42022 18.77086, 42.42016 18.77107, 42.42008 18.77131, 42.41998 18.77144, 42.41993 18.77166,"
                + "42.41989 18.77165, 42.41986 18.77167, 42.41983 18.77175, 42.41985 18.77192, 42.41988 18.77208,"
                + "42.41991 18.77224, 42.41997 18.77234, 42.42000 18.77250, 42.42001 18.77261, 42.42005 18.77265,"
                + "42.42010 18.77270, 42.42011 18.77284, 42.42013 18.77310, 42.42013 18.77333, 42.42009 18.77358,"
                + "42.42004 18.77381, 42.42005 18.77410)";
            // The WKT here is written latitude first, so X holds latitude (42.42…) and Y holds
            // longitude (18.77…).
            var lineString_1_4326 = (LineString)new WKTReader().Read(crag_wkt);
            // Swaps the axes while projecting to spherical mercator metres: the first vertex
            // (42.42016 18.77007) becomes FromLonLat(18.77007, 42.42016). Passing X and Y in their
            // stored order would misplace the line.
            var lineString_1_3857 = new LineString(lineString_1_4326.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new[] {
                Utils.CreateLineStringLayer(lineString_1_3857, "name", blue_pen, blue_width) });

            // Its third vertex (42.42005 18.77410) is the last vertex of the first line, so the
            // yellow line meets the blue one there.
            var wkt_2 = "LINESTRING(42.41867 18.77422, 42.41985 18.77471, 42.42005 18.77410, 42.42020 18.77391, 42.42023 18.77368)";
            var lineString_2_4326 = (LineString)new WKTReader().Read(wkt_2);
            var lineString_2_3857 = new LineString(lineString_2_4326.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new[] {
                Utils.CreateLineStringLayer(lineString_2_3857, "crag", yellow_pen, yellow_width) });

            // The PNG must be embedded under exactly this name in the assembly that holds
            // AllSamples, and `using var` disposes the stream when the method ends.
            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.
                GetManifestResourceStream("RalleNor.parking.png");
            var image_data = imageStream.ToBytes();
            // Position takes latitude then longitude, which puts the pin on the first vertex of
            // the blue line. A scale of 0.5 draws the icon at half size.
            var pin = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.42016, 18.77007),
                Icon = image_data,
                Scale = 0.5f
            };
            mapView.Pins.Add(pin);

            var gray_label = Utils.CreateLabelLayer("layerLabelGray", "Gray wall", 42.41994, 18.77444);
            mapView.Map.Layers.Add(new[] { gray_label });

            // The Boneyard label sits on the junction point shared by the two lines.
            var boneyard_label = Utils.CreateLabelLayer("layerLabelBoneyard", "Boneyard", 42.42005, 18.77410);
            mapView.Map.Layers.Add(new[] { boneyard_label });

            var labud_label = Utils.CreateLabelLayer("layerLabelLabud", "Labud's cave", 42.41923, 18.77457);
            mapView.Map.Layers.Add(new[] { labud_label });

           return false;
        }
        async void OnTappedMap(object sender,EventArgs args)
        {
            // OnClick is passed as a delegate, so the map is built by this page's code whenever
            // MapMainPage calls it with a MapView as sender.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }
        async void OnTappedGray(object sender, EventArgs e)
        {
            // The second argument asks Rg.Plugins.Popup to animate the popup. The image name is
            // passed to FirstPopupPage as a plain file name.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("skaljari_gray.png"), true);
        }
        async void OnTappedBoneyard(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("skaljari_boneyard.png"), true);
        }
        async void OnTappedLabud(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("skaljari_labud.png"), true);
        }
    }
}
