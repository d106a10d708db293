/*
 * Builds a climbing-area page for one crag. The constructor loads five route lists from
 * RoutesDatabase, fills two text properties and then binds the page to itself so the XAML reads
 * the filled values. Tapping the map opens MapMainPage and hands it OnClick. When OnClick runs
 * with a MapView, it centres the map and draws the approach path, the crag line, five sector
 * labels and a parking pin. Tapping an image button opens a popup, passing along the button's
 * CommandParameter text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleNor.Models;
using Mapsui.UI.Forms;
using Mapsui.Projections;
using Mapsui.Extensions;
using static Mapsui.Samples.Common.Maps.Demo.OsmSample;
using RalleNor.Data;
using static RalleNor.Models.Utils;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using Mapsui.Nts.Extensions;
using Rg.Plugins.Popup.Services;
using Demo.Pages;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmokovacSmokiPage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        public List<Models.Route> RoutesE { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesD { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesC { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesB { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesA { get; set; } = new List<Models.Route>();

        public SmokovacSmokiPage()
        {
            // Builds the XAML-defined controls before any properties are filled.
            InitializeComponent();

            var rdb = new RoutesDatabase();
            // Each sector letter has a fixed key, descending from "15" for E to "11" for A.
            RoutesE = rdb.GetItem("15");
            RoutesD = rdb.GetItem("14");
            RoutesC = rdb.GetItem("13");
            RoutesB = rdb.GetItem("12");
            RoutesA = rdb.GetItem("11");

            About = "Sector Smoki is a stunning wall of limestone that sits on the northwest side of Morača Canyon. This 400 meter long wall hosts around 80 sport routes with grades that range from 4 to 8b+. The style is generally steep and powerful tufa pulling with face moves. Routes are up to 30 meters long although many stop at the 15 meter mark and have room for an extension. The grades written on the rock are usually realy sandbagged so if you're going to have a good time it's best to check your ego at the door and simply enjoy the movement that this beautiful wall offers." +
                " The grades written in this guide differ from the ones on the rock. These grades were calculated as average from grades given by experienced climbers.";

            GetThere = "From Podgorica take Highway M2 5 km northwest to Morača Canyon. There is a limited amount of parking down a one-lane road on the south side of the river next to the railroad tracks. Park and walk back towards the road for 50m to an obvious footpath that follows switchbacks up the hillsides to the base of the cliff. Approach takes about 5 minutes.";

            // This comes last because these plain properties raise no change notification, so
            // bindings must first read them after they hold their final values.
            BindingContext = this;
        }

        /// <summary>
        /// Returns false on every path. A sender that is not a MapView leaves the map untouched.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            var mapView = sender as MapView;
            if (mapView == null)
            {
                return false;
            }
            // IsMoving gets the location setting as it was before this call, because the next line
            // then turns location on.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // MPoint takes longitude first, then latitude.
            mapView.Map = CreateMap(new Mapsui.MPoint(19.30995, 42.48417), 16);

            // The coordinates in this WKT are written latitude first.
            var lineWktSectorE = "LINESTRING(42.48328 19.30728, 42.48305 19.30692, 42.48286 19.30669, 42.48267 19.30637, 42.48261 19.30641, 42.48261 19.30646, 42.48287 19.30678, 42.48297 19.30698, 42.48280 19.30683, 42.48297 19.30713, 42.48271 19.30713, 42.48278 19.30760, 42.48294 19.30813, 42.48337 19.30867, 42.48390 19.30923, 42.48412 19.30968)";
            var lineStringEntireWordSectorE = (LineString)new WKTReader().Read(lineWktSectorE);
            // Each vertex is swapped as it is projected. For the first vertex, X=42.48328 and
            // Y=19.30728 become FromLonLat(19.30728, 42.48328), so the line lines up with the
            // map's projected coordinates.
            lineStringEntireWordSectorE = new LineString(lineStringEntireWordSectorE.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(CreateLineStringLayer(lineStringEntireWordSectorE, "path", "Blue", 4));
            // The crag line begins near the approach path's last vertex (42.48412 19.30968) and
            // runs on past the sector labels.
            var lineWktCragSectorE = "LINESTRING(42.48400 19.30942, 42.48518 19.31212, 42.48572 19.31211, 42.48628 19.31161)";
            var lineStringEntireWordCragSectorE = (LineString)new WKTReader().Read(lineWktCragSectorE);
            lineStringEntireWordCragSectorE = new LineString(lineStringEntireWordCragSectorE.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(CreateLineStringLayer(lineStringEntireWordCragSectorE, "crag", "Yellow", 10));

            // CreateLabelLayer takes latitude before longitude. Sector E sits on the path's final
            // vertex.
            var layerSectorE = CreateLabelLayer("layerLabelE", "Sector E", 42.48412, 19.30968);
            mapView.Map.Layers.Add(layerSectorE);

            var layerSectorD = CreateLabelLayer("layerLabelD", "Sector D", 42.48436, 19.31041);
            mapView.Map.Layers.Add(layerSectorD);

            var layerSectorC = CreateLabelLayer("layerLabelC", "Sector C", 42.48482, 19.31145);
            mapView.Map.Layers.Add(layerSectorC);

            var layerSectorB = CreateLabelLayer("layerLabelB", "Sector B", 42.48548, 19.31215);
            mapView.Map.Layers.Add(layerSectorB);

            var layerSectorA = CreateLabelLayer("layerLabelA", "Sector A", 42.48604, 19.31184);
            mapView.Map.Layers.Add(layerSectorA);

            // The icon is read from the assembly that holds AllSamples, so that assembly must
            // embed "RalleNor.parking.png". The stream is disposed when the method returns.
            using var imageStream = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            byte[] bytesParking = imageStream.ToBytes();
            // The pin sits on the path's first vertex, where the approach starts. Its Position is
            // given latitude first.
            var pinParking = new Pin()
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.48328, 19.30728),
                Icon = bytesParking,
                Scale = 0.5f,
            };
            mapView.Pins.Add(pinParking);
            return false;
        }

        private async void OnTappedMap(object sender, EventArgs args)
        {
            // No map is built here; drawing happens only when OnClick is invoked with a MapView.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            // This handler expects an ImageButton whose CommandParameter is set, since the
            // parameter's text picks the popup's content.
            var button = (ImageButton)sender;

            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(button.CommandParameter.ToString()), true);
        }
    }
}
