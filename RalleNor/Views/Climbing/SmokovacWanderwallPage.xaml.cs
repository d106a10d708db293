/*
 * Shows one climbing area. The constructor loads two route lists from RoutesDatabase, fills the
 * About and GetThere texts, and then binds the page to itself. OnTappedMap pushes a MapMainPage
 * that is given OnClick as its argument. OnClick sets up the MapView passed as sender with an
 * approach path, two wall lines, two labels and a parking pin. OnTapped opens a popup keyed by the
 * tapped ImageButton's CommandParameter.
 */
using RalleNor.Data;
using RalleNor.Models;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mapsui;
using Mapsui.Nts;
using System.Linq;
using Mapsui.Nts.Extensions;
using Mapsui.UI.Forms;
using Xamarin.Essentials;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using System.Reflection;
using Mapsui.Projections;
using AllSamples = Mapsui.Samples.Common.AllSamples;
using Mapsui.Extensions;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SmokovacWanderwallPage : ContentPage
{
        /// <summary>
        /// Filled from RoutesDatabase key "16". RoutesD below comes from key "18".
        /// </summary>
        public List<Route> Routes { get; set; } = new List<Route>();
        public List<Route> RoutesD { get; set; } = new List<Route>();
        public String About { get; set; }
        public String GetThere { get; set; }
    public SmokovacWanderwallPage()
    {
        InitializeComponent();

            RoutesDatabase routesDatabase = new RoutesDatabase();

            Routes = routesDatabase.GetItem("16");

            RoutesD = routesDatabase.GetItem("18");

            About = "Wonderwall is a 30 meter tall × 150 meter long cliff band of spectacular overhanging streaked limestone. As of 2020 " +
                "there are 10 routes with another 8 extensions or variations and much " +
                "room for new lines. Grades here range from 6c to 8b with numerous open projects. This wall enjoys morning " +
                "sunshine with afternoon shade and often has a cool breeze blowing through the canyon that will bring down the " +
                "temperatures. The view is spectacular although the approach is a bit of adventure. Get ready for some of the best tufas in the Balkans. \n " +
                "Dementia wall is a small sector with only 4 routes located on the way to Wondwerall. It is east oriented and offers " +
                "overhanging tufa climbing with lots of potential for new routes.";
            GetThere = "Park in the gravel pull out a few metres north of the entrance to a woodworking yard and 1.5 kilometers past the gas station. Walk 200 meters " +
                "north along the road until you find a couple of ropes to assist in ascending a 10 meter tall steep grassy slope. Turn right at the cliff face and follow " +
                "a trail along the base of the rock shelf. Look for cairns and cut marks on the shrubbery as you work your way up towards the crag, that will be fairly obvious " +
                "from the road and from the approach. Keep an eye out for a couple switchbacks and sections of scree that will keep you on your tracking toes. " +
                "Fixed ropes are in place to assist through the steeper or exposed sections. It takes 5-10min to get to Dementia crag. To go to Wonderwall continue to " +
                "follow the path for another 15min.";
            // Set last, after every property is filled. These auto-properties raise no change
            // notification, so bindings resolved earlier would not see the loaded routes or texts.
            BindingContext = this;
        }

    public bool OnClick(object sender, EventArgs args)
    {
        // Returns false without touching anything when sender is not a MapView. Both paths of this
        // method return false.
        MapView mapView = sender as MapView;

        if (mapView == null)
            return false;

        // Reads the previous MyLocationEnabled value before the next line forces it to true, so
        // IsMoving reflects the state from before this call.
        mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
        mapView.MyLocationEnabled = true;

        mapView.UseDoubleTap = true;

        // for routes and tours
        mapView.Map = OsmSample.CreateMap(new MPoint(19.31086789, 42.499223),16);

        // for routes and tours
        var linestring = "LINESTRING(42.4952443 19.3102757, 42.4952347 19.31039893, 42.49633472 19.310368856, " +
            "42.49725729 19.31030268,42.4982120 19.31062152, 42.49824658 19.31054736, 42.498897 19.310789375, " +
            "42.4992884 19.31103138, 42.49967692 19.31102748, 42.500155 19.31133493, 42.5005944 19.3113859, " +
            "42.503065 19.312720337, 42.50350382 19.31344633)";
        var reader = new WKTReader();
        var pathLineString = (LineString)reader.Read(linestring);

        // read only points and transform lat lon to SphericalMercator
        pathLineString = new LineString(pathLineString.Coordinates.Select(v =>
            SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
        mapView.Map.Layers.Add(Utils.CreateLineStringLayer(pathLineString, "path", "Blue", 4));

        var linestring2 = "LINESTRING(42.5038198 19.31388771, 42.5030267 19.3124674)";
        var reader2 = new WKTReader();
        var wonderwallLineString = (LineString)reader2.Read(linestring2);

        // read only points and transform lat lon to SphericalMercator
        wonderwallLineString = new LineString(wonderwallLineString.Coordinates.Select(v =>
            SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
        // Yellow at width 10, the same style as the Dementia line, against the width-4 blue path.
        mapView.Map.Layers.Add(Utils.CreateLineStringLayer(wonderwallLineString, "wonderwall", "Yellow", 10));

        // Its first vertex is the same point as the map centre passed to CreateMap, with the axes
        // swapped as in the path above.
        var linestring3 = "LINESTRING(42.499223 19.31086789, 42.5002446 19.3113241)";
        var reader3 = new WKTReader();
        var dementiaLineString = (LineString)reader3.Read(linestring3);

        // read only points and transform lat lon to SphericalMercator
        dementiaLineString = new LineString(dementiaLineString.Coordinates.Select(v =>
            SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
        mapView.Map.Layers.Add(Utils.CreateLineStringLayer(dementiaLineString, "dementia", "Yellow", 10));

        // Label coordinates are given latitude first, unlike the longitude-first MPoint centre.
        var layerLabel1 = Utils.CreateLabelLayer("layerLabel", "Wonderwall", 42.5034088, 19.313088668);
        mapView.Map.Layers.Add(layerLabel1);

        var layerLabel2 = Utils.CreateLabelLayer("layerLabel", "Dementia Wall", 42.4999528, 19.31114189);
        mapView.Map.Layers.Add(layerLabel2);

        // The parking icon is read as an embedded resource from the assembly that defines
        // AllSamples. The using declaration disposes the stream when OnClick returns, after
        // ToBytes has read it.
        var assembly = typeof(AllSamples).GetTypeInfo().Assembly;
        using var imageStream = assembly.GetManifestResourceStream("RalleNor.parking.png");
        var bytes = imageStream.ToBytes();

        var pin = new Pin();
        pin.Type = PinType.Icon;
        pin.Label = "parking";       
        // Uses the same coordinates as the first vertex of the path line, so the pin sits at the
        // path's start.
        pin.Position = new Mapsui.UI.Forms.Position(42.4952443, 19.3102757);
        pin.Icon = bytes;
        pin.Scale = 0.5f;

        mapView.Pins.Add(pin);

        return false;
    }

    private async void OnTappedMap(object sender, EventArgs args)

        {
            // OnClick is handed over as a method group; this page never calls it itself.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

    private async void OnTapped(object sender, EventArgs e)
    {
        ImageButton button = (ImageButton)sender;
        // The explicit cast throws if the sender is not an ImageButton. Its CommandParameter is
        // passed to the popup as a string, and true animates the push.
        await PopupNavigation.Instance.PushAsync(new Demo.Pages.FirstPopupPage(button.CommandParameter.ToString()), true);
    }
}
}
