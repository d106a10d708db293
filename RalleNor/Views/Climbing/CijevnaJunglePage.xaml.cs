/*
 * Shows one climbing crag's description, access directions and route list, and builds a map of it
 * on demand. The constructor loads the routes, fills the two text properties and only then binds
 * the page to itself, so the XAML bindings read values that are already set. Tapping the map opens
 * a map page that is handed OnClick as a callback. OnClick expects the MapView as its sender and
 * draws a parking path, a crag segment, a parking pin and a crag label on a new map. Tapping an
 * image button opens a popup built from that button's command parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RalleNor.Data;
using RalleNor.Models;
using NetTopologySuite.IO;
using NetTopologySuite.Geometries;
using Demo.Pages;
using Mapsui;
using Mapsui.Extensions;
using Mapsui.Layers;
using Mapsui.Nts.Extensions;
using Mapsui.Projections;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.Providers;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaJunglePage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        /// <summary>
        /// Starts as an empty list so bindings never see null; the constructor replaces it with the
        /// database result.
        /// </summary>
        public List<Route> Routes { get; set; } = new List<Route>();
        public CijevnaJunglePage()
        {
            InitializeComponent();

            RoutesDatabase database = new RoutesDatabase();

            // Loads the routes stored under the key "25" and replaces the empty default list.
            Routes = database.GetItem("25");

            About = "The wall is more or less south facing. It can get pretty hot in the burning sun. In autumn the first shade arrives at around 3pm on the very left hand side and extends further right over time. In spring the shade arrives around 1 hour earlier. After extended periods of rain the tufa lines can stay wet for a while. Some of the central lines might stay dry while it’s raining but the belayer will get wet most probably. The base of the wall is spacious and comfortable and also suitable for children. Most of the routes are still very new and there might be some loose and crumbing rock. Therefore it is advisable to wear a helmet.";
            GetThere = "From Podgorica drive southeast to the village of Dinoša. Stay on the left side of the river, pass the restaurant “Tvrdjava” and shortly after take the small left road winding up the hill to the plateau. First you reach the little village of Pikalj: Keep on driving passing by another 2 small village towards the village of Selište. A few hundred meters before you reach Selište you park in the last hairpin bend on the right side. There is only space for 2 cars. Further up the road there are more small parking lots although not too many. In Selište you find space for some more cars though.From the parking a small path leads straight down and left to the base of the wall (approximately 15min).";

            // Set last on purpose: these auto-properties raise no change notifications, so
            // bindings only pick up values that were assigned before this line.
            BindingContext = this;
        }

        public bool OnClick(object sender, EventArgs args)
        {
            var mapView = sender as MapView;
            // Anything other than a MapView leaves the map alone and returns the same false as the
            // success path.
            if (mapView == null) return false;
            // Reads MyLocationEnabled before the next line sets it, so IsMoving gets the previous
            // state.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // Replaces any existing map, so every layer below goes onto a fresh map. MPoint takes
            // longitude first, then latitude, and this centre is also a vertex of both lines and
            // the label position.
            mapView.Map = OsmSample.CreateMap(new MPoint(19.41571044921875, 42.402618408203125), 16);

            // Each WKT pair here is written latitude first and longitude second, the reverse of
            // the usual x/y order.
            string parking = "LINESTRING(42.40361807988998 19.415104478171727, 42.40353775024414 19.414981842041016, 42.4035758972168 19.415021896362305, 42.40353775024414 19.41498374938965, 42.40352249145508 19.4149227142334, 42.40345001220703 19.414833068847656, 42.403404235839844 19.414730072021484, 42.403358459472656 19.414691925048828, 42.4033203125 19.414648056030273, 42.40327453613281 19.414634704589844, 42.40321350097656 19.41460418701172, 42.403175354003906 19.414573669433594, 42.403133392333984 19.41448211669922, 42.40312576293945 19.4144287109375, 42.40303421020508 19.414501190185547, 42.402950286865234 19.414464950561523, 42.40288162231445 19.414356231689453, 42.40290069580078 19.414264678955078, 42.402801513671875 19.41413688659668, 42.40279006958008 19.4140682220459, 42.402748107910156 19.413957595825195, 42.4027099609375 19.41382598876953, 42.40260696411133 19.41374969482422, 42.402523040771484 19.413665771484375, 42.4024772644043 19.413663864135742, 42.40243911743164 19.413631439208984, 42.40237045288086 19.413585662841797, 42.40232849121094 19.413558959960938, 42.40229034423828 19.413593292236328, 42.40224838256836 19.413633346557617, 42.4022102355957 19.41371726989746, 42.40222930908203 19.413782119750977, 42.402217864990234 19.413841247558594, 42.40224838256836 19.413890838623047, 42.4022331237793 19.414018630981445, 42.4022102355957 19.414142608642578, 42.40217971801758 19.414260864257812, 42.40217208862305 19.41432762145996, 42.40214920043945 19.414390563964844, 42.402095794677734 19.414525985717773, 42.40210723876953 19.414587020874023, 42.40211486816406 19.414657592773438, 42.40216827392578 19.414770126342773, 42.40218734741211 19.41482925415039, 42.4022331237793 19.414854049682617, 42.402259826660156 19.414913177490234, 42.40232467651367 19.41501808166504, 42.402347564697266 19.415075302124023, 42.40239334106445 19.41510009765625, 42.40244674682617 19.415220260620117, 42.40250015258789 19.415321350097656, 42.40254592895508 19.41544532775879, 42.40258026123047 19.415586471557617, 42.402618408203125 19.41571044921875, 42.40264892578125 19.415842056274414)";
            LineString parkingLocation = (LineString)new WKTReader().Read(parking);
            // Swaps the pair back: a vertex read as X=42.4036, Y=19.4151 becomes
            // FromLonLat(19.4151, 42.4036), giving the Spherical Mercator metres the map uses.
            parkingLocation = new LineString(parkingLocation.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new ILayer[] { Utils.CreateLineStringLayer(parkingLocation, "name", "Blue", 4) });

            // The crag segment's first four vertices are the parking path's last four, so the
            // wider yellow line overlaps the end of the blue path and extends one vertex further.
            string lesEssarts = "LINESTRING(42.40254592895508 19.41544532775879, 42.40258026123047 19.415586471557617, 42.402618408203125 19.41571044921875, 42.40264892578125 19.415842056274414, 42.40265892578125 19.415910720825195)";
            LineString routeLocation = (LineString)new WKTReader().Read(lesEssarts);
            routeLocation = new LineString(routeLocation.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
            mapView.Map.Layers.Add(new ILayer[] { Utils.CreateLineStringLayer(routeLocation, "crag", "Yellow", 10) });

            // Pin
            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            // The using declaration above keeps the embedded image stream open until OnClick
            // returns; it is read fully into bytes here.
            var bytesParking = imageStream.ToBytes();
            // Position takes latitude then longitude, and this is the parking path's first vertex,
            // so the pin marks where the path starts. A scale of 0.5 halves the icon.
            Pin pinParking = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.40361807988998, 19.415104478171727),
                Icon = bytesParking,
                Scale = 0.5f
            };
            mapView.Pins.Add(pinParking);

            //crag names layer
            ILayer jungleLabelLayer = Utils.CreateLabelLayer("layerLabelLes", "Jungle", 42.402618408203125, 19.41571044921875);

            // Added after both line layers, so the label comes last in the layer list.
            mapView.Map.Layers.Add(new ILayer[] { jungleLabelLayer });

            return false;
        }

        private async void OnTappedMap(Object sender, EventArgs args)
        {
            // Passes OnClick as a delegate; when it runs, and with which sender, is decided by
            // MapMainPage.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        private async void OnTapped(object sender, EventArgs e)
        {
            // The cast requires the sender to be an ImageButton, and its CommandParameter must be
            // non-null because its string form is what the popup receives.
            var button = (ImageButton) sender;
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(button.CommandParameter.ToString()), true);
        }

    }
}
