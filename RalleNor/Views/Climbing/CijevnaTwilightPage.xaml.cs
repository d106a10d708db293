/*
 * Shows one climbing crag's page. The constructor loads the crag's routes from RoutesDatabase and
 * binds the page to itself. Tapping the map pushes MapMainPage, which later calls OnClick with its
 * MapView. OnClick builds an OpenStreetMap map with a yellow line, a parking pin and a "Twilight
 * Zone" label. Tapping an image button opens a popup, passing it the button's CommandParameter.
 */
using Mapsui.Extensions;
using Mapsui.Layers;
using Mapsui.Nts;
using Mapsui.Nts.Extensions;
using Mapsui.Nts.Providers;
using Mapsui.Projections;
using Mapsui.Styles;
using Mapsui.UI.Forms;
using RalleNor.Data;
using RalleNor.Models;
using RalleNor.Views.Climbing;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.Operation.Union;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaTwilightPage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        public System.Collections.Generic.List<Route> Routes { get; set; } = new System.Collections.Generic.List<Route>();

        public CijevnaTwilightPage()
        {
            this.InitializeComponent();

            RoutesDatabase database = new RoutesDatabase();
            // Replaces the empty default list with whatever the database returns for key "30".
            Routes = database.GetItem("30");

            this.About = "";
            this.GetThere = " ";

            // The properties raise no change notifications, so they are filled before the binding
            // context is set, letting bindings read their final values.
            this.BindingContext = this;
        }

        /// <summary>
        /// Callback that MapMainPage invokes with its MapView; returns false on every path, and
        /// does nothing when the sender is not a MapView.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            var mapView = sender as MapView;
            if (mapView == null)
            {
                return false;
            }
            // Runs before MyLocationEnabled is switched on, so IsMoving takes the previous
            // setting.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // MPoint takes longitude then latitude, the reverse of the pin's Position, yet both
            // name the parking spot.
            mapView.Map = OsmSample.CreateMap(new Mapsui.MPoint(19.42372991890847, 42.40545705246407), zoom: 16);

            // Written latitude-first, so after parsing, X holds latitude and Y holds longitude
            // until the swap below.
            String wktroad = "LINESTRING(42.40345542502624 19.4282953489445, 42.40429707015877 19.429722586389843)";
            WKTReader reader = new WKTReader();
            LineString roadLineString = (LineString)reader.Read(wktroad);

            // ST_FlipCoordinates()
            roadLineString = new LineString(roadLineString.Coordinates
                .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // Added after the base map is created, so the line draws on top of the tiles.
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(roadLineString, "crag", "Yellow", 10));

            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            var parkingImageData = imageStream.ToBytes();
            // The stream is disposed when OnClick returns, after its bytes have been copied into
            // the icon.
            var pinParking = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.40545705246407, 19.42372991890847),
                Icon = parkingImageData,
                Scale = 0.5f
            };
            mapView.Pins.Add(pinParking);

            var labelLayer = new ILayer[]
            {
                Utils.CreateLabelLayer("layerLabelLes",
                "Twilight Zone",
                42.403828677739185,
                19.429078347265207
                )
            };
            mapView.Map.Layers.Add(labelLayer);

            return false;
        }

        async void OnTappedMap(object sender, EventArgs args)
        {
            // Map setup is deferred: the lambda runs only when MapMainPage supplies its MapView.
            var mapPage = new MapMainPage((mapView, evtArgs) => OnClick(mapView, evtArgs));
            await Navigation.PushAsync(mapPage);
        }

        async void OnTapped(object sender, EventArgs e)
        {
            // Retrieving the property value and use it in the desired form. 
            var imageClicked = (ImageButton)sender;
            // Expects every tapped button to have a non-null CommandParameter; the popup receives
            // its string form.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Demo.Pages.FirstPopupPage(imageClicked.CommandParameter.ToString()));
        }
    }
}
