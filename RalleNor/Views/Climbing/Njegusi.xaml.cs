/*
 * Shows a climbing-area page whose text and route list are bound to the page itself, and builds
 * its map only when asked. The constructor fills the properties from fixed text and a database
 * lookup before setting BindingContext. Tapping the map opens MapMainPage and hands it OnClick as
 * a delegate. OnClick then sets up the MapView it is given, drawing two paths read from WKT, a
 * parking pin and a place label. Tapping an image button opens a popup that receives that button's
 * CommandParameter as text.
 */
using Demo.Pages;
using RalleNor.Data;
using RalleNor.Models;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mapsui.Extensions;
using Mapsui.Layers;
using Mapsui.Nts.Extensions;
using Mapsui.Providers;
using Mapsui.Projections;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using Mapsui.Widgets;
using Pin = Mapsui.UI.Forms.Pin;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NjegusiPage : ContentPage
    {
        public bool Paid { get; set; }
        public bool Demo { get; set; }
        public string About { get; set; }
        public string GetThere { get; set; }
        public List<Route> Routes { get; set; } = new List<Route>();
        public NjegusiPage()
        {
            InitializeComponent();
            Paid = true;
            // Demo is always the inverse of Paid, so with Paid set true just above, Demo ends up
            // false.
            Demo = !Paid;
            RoutesDatabase db = new RoutesDatabase();
            Routes = db.GetItem("111");
            GetThere = "The crag is located 200m to the south of Vrba village near Njeg" + '\x161' + "i. From the village, pass two meadows untill your reach a path that goes next to the pine tree forest. Follow the path until you see a big boulder where you start going uphill throught the pine tree forest for about 250m.";
            About = "A small crag with 10 routes bolted by local climbers Ivan and Luka Markovi" + '\x107' + ". The cliff is 30m high and 100m wide and it's made out of limestone. It is south-east facing and it is possible to climb there all year around except for a month or two in winter when there is snow.";
            // Set last so that the bindings read values that are already assigned.
            BindingContext = this;
        }
        public bool OnClick(object sender, EventArgs args)
        {
            // A sender that is not a MapView makes the method return false without touching any
            // map.
            var mapView = sender as MapView;

            if (mapView == null)
            {
                return false;
            }

            // IsMoving takes the location flag as it was before the next line turns it on.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;

            mapView.UseDoubleTap = true;
            // MPoint takes longitude first and latitude second, so the view centres on the first
            // point of route one at zoom 16.
            mapView.Map = OsmSample.CreateMap(new Mapsui.MPoint(18.81183657768514, 42.43590562561487), 16);
            // The WKT pairs are written latitude first, for example 42.4359 (latitude) then
            // 18.8118 (longitude) for the first vertex.
            var route1 = "LINESTRING(42.43590562561487 18.81183657768514, 42.436074531154766 18.811698712117217, 42.436197263285685 18.811564601666472, 42.436257615329644 18.811558692849637, 42.436333827829465 18.811592220462323, 42.43653163932514 18.811726904845088, 42.436596964045016 18.811738974785655, 42.43663952405315 18.811708129381984, 42.43666129892986 18.811607546543925, 42.436712766790166 18.811202532982676, 42.4367681936694 18.810982591843455, 42.4367909582663 18.81086993906483, 42.43681129793197 18.81083158346773, 42.43691423336395 18.810807443586597, 42.43724679283479 18.81076989266039, 42.43753778092402 18.810718930689106, 42.437690123530544 18.810652289292825, 42.43808998153816 18.810400161645425, 42.43823497022769 18.8102778456644, 42.438286436795515 18.81020006160297, 42.438353739166615 18.810114230914493, 42.43845073363309 18.810039129062076, 42.43855960479416 18.81003644685306, 42.43866847576608 18.81009545545139, 42.4387239009155 18.810138370795627)";
            var geometryRoute1 = new WKTReader().Read(route1) as LineString;
            // Because of that order, each coordinate's Y goes in as longitude and X as latitude,
            // giving Spherical Mercator coordinates that line up with the map.
            geometryRoute1 = new LineString(
                geometryRoute1.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray()
            );


            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geometryRoute1, "name", "Blue", 4));

            var route2 = "LINESTRING(42.438612654673584 18.809977438254734, 42.438838314104956 18.810208108230015, 42.43942819193781 18.810779418750187, 42.43961623907295 18.811020817561527)";
            var geometryRoute2 = new WKTReader().Read(route2) as LineString;
            // Same axis swap and projection as route one, so both lines share the map's coordinate
            // system.
            geometryRoute2 = new LineString(
                geometryRoute2.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray()
            );

            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geometryRoute2, "crag", "Yellow", 10));


            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            var bytes = imageStream.ToBytes();
            // The pin sits at the first vertex of route one, so the parking icon marks where that
            // path starts; Position takes latitude then longitude.
            var pin = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.43590562561487, 18.81183657768514),
                Icon = bytes,
                Scale = 0.5f
            };
            mapView.Pins.Add(pin);

            // The label is placed at the second vertex of route two, with latitude passed before
            // longitude.
            var labelLayer = Models.Utils.CreateLabelLayer("layerLabel", "Vrba", 42.438838314104956, 18.810208108230015);
            mapView.Map.Layers.Add(labelLayer);

            // Returns false on this path too, so the result never shows whether the map was set
            // up.
            return false;
        }

        private async void OnTappedMap(System.Object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            var imageButton = (ImageButton)sender;
            // The CommandParameter is converted to a string before it is passed to the popup.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(imageButton.CommandParameter.ToString()));
        }
    }
}
