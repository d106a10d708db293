/*
 * Builds a climbing-area page. The constructor loads four route lists from `RoutesDatabase`, fills
 * the About and GetThere texts and the Paid/Demo flags, then makes the page its own binding
 * context so the XAML can read these properties. Tapping the map opens `MapMainPage` and hands it
 * `OnClick` as a callback. `OnClick` sets up the `MapView` it receives: an OSM base map, approach
 * paths, crag lines, sector labels and a parking pin. The other tap handlers open `FirstPopupPage`
 * popups, each with an image file name.
 */
using Demo.Pages;
using RalleNor.Data;
using Mapsui.UI.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Mapsui.Samples.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Reflection;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.Samples.Common.Maps;
using Mapsui;
using NetTopologySuite.IO;
using NetTopologySuite.Geometries;
using System.Linq;
using Mapsui.Nts.Extensions;
using Mapsui.Projections;
using Mapsui.Widgets;
using Mapsui.Layers;
using Mapsui.Extensions;
using Mapsui.Utilities;
using RalleNor.Models;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarPage : ContentPage
    {
        /// <summary>
        /// Each list is filled in the constructor from a different `RoutesDatabase` key, then read
        /// through the binding context.
        /// </summary>
        public List<Route> RoutesC { get; set; } = new List<Route>();
        public List<Route> RoutesH { get; set; } = new List<Route>();
        public List<Route> RoutesG { get; set; } = new List<Route>();
        public List<Route> RoutesM { get; set; } = new List<Route>();

        public string About { get; set; }
        public string GetThere { get; set; }

        public bool Paid { get; set; }
        public bool Demo { get; set; }

        

        public BarPage()
        {

            InitializeComponent();
            var rdbC = new RoutesDatabase();
            // `GetItem` is called with the string keys "51" to "54", one per list, on the same
            // database instance.
            RoutesC = rdbC.GetItem("51");
            RoutesH = rdbC.GetItem("52");
            RoutesG = rdbC.GetItem("53");
            RoutesM = rdbC.GetItem("54");

            About = "There are 4 sectors in this crag. Highway Sector is an incredible 200m long overhanging tufa wall located in a spectacular setting above the ruins of Stari Bar. The routes here are up to 30m long and usually really athletic and pumpy. Gray sector continues onto Highways sector. It is a small slabby wall with 5 routes graded from 5 to 6b. Conrete Sector in a small 45 degree overhanging tufa wall with 4 bouldery routes. Menke wall is located on the other hill 10 mins away from the other sectors. It features techical face climbing on high quality limestone. \nThe sun exposure makes it a wonderful winter crag on sunny days. There are also 17 established boulder problems which you can find in Montenegro bouldering app. There is drinkable water just 50m ahead of the parking space. The place is also great for campers with a flat ground parking.";
            GetThere = "Drive through the the old town of Stari Bar and park next to the road just under the Concrete sector. To climb to Highway sector you have to climb a 3m high wall which might be difficult for non climbers and children. To go to Menke sector continue driving up the right hill and park near the Menke Cemetery. Follow the dirt road located 40m left of the private driveway up one switch-back. Pass through a gate and walk south across a field where the wall will become clearly visible. Continue on a faint footpath to the base of the cliff where you will encouter the first routes.";

            Paid = true;
            // `Demo` is always the inverse of `Paid`. Because `Paid` is set to true just above,
            // `Demo` is always false here.
            Demo = !Paid;

            

            // This runs after every property is assigned. The properties are plain auto-properties
            // with no change notification, so bindings see only the values already set when the
            // context is attached.
            BindingContext = this;
        }

        //map
        public bool OnClick(object sender, EventArgs args)
        {
                // `OnClick` is passed to `MapMainPage` as a callback, so the sender is expected to
                // be that page's `MapView`. Any other sender makes the cast give null.
                var mapView = sender as MapView;
            if (mapView == null)
            {
                // Without a `MapView` there is nothing to set up, so the method returns false and
                // adds no layers.
                return false;
            }

            // `IsMoving` takes the old `MyLocationEnabled` value before the next line turns
            // location on. Swapping the two lines would always set `IsMoving` to true.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;
            // `MPoint` takes x first, so this is longitude 19.14088, latitude 42.0998, at zoom 16.
            // It is the same spot as the parking pin and the first vertex of the first path.
            mapView.Map = OsmSample.CreateMap(new MPoint(19.14088, 42.0998), 16);

            // Create some LineString from NetTopologySuite and use Mapsui SphericalMercator.FromLonLat
            string wktPag = "LINESTRING(42.0998 19.14088, 42.0996 19.14072, 42.09951 19.14062, 42.09948 19.14053, 42.09947 19.14043, 42.09947 19.14033, 42.09946 19.14023, 42.09941 19.14013, 42.09935 19.14006, 42.09924 19.13998, 42.09914 19.13989, 42.09902 19.1398, 42.09889 19.13963, 42.09885 19.13953, 42.09877 19.13933, 42.09868 19.13912, 42.09864 19.13892, 42.09862 19.13876)";

            var tourLineString =
                (LineString)new WKTReader().Read(wktPag);
            // The WKT text lists latitude first, so the reader stores latitude in X and longitude
            // in Y. Passing `v.Y`, `v.X` to `FromLonLat` swaps them back. For example, "42.0998
            // 19.14088" is projected as lon 19.14088, lat 42.0998 into spherical Mercator metres.
            // The result is then turned back into NTS coordinates for a new `LineString`.
            tourLineString = new LineString(tourLineString.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            // The path lines are drawn blue with width 4. Both path layers get the same name,
            // "path".
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString, "path", "Blue", 4));

            // This second path is projected the same lat-first way. It runs from around latitude
            // 42.0976 down to the Menke crag line further east.
            string wktPap = "LINESTRING(42.09761015982638 19.144130916453275, 42.0975524437306 19.14412823424426, 42.09749472758234 19.144104094363126, 42.09742507009202 19.144066543436917, 42.09735143209053 19.144020945883664, 42.09728376466239 19.144010217047605, 42.097206146052976 19.14400753483859, 42.0971504198133 19.14401289925662, 42.09707877171885 19.144037039137753, 42.09697071945313 19.144050450182828, 42.09687120790703 19.14409068331805, 42.096771696204776 19.144141645289334, 42.09669805744458 19.144208700514707, 42.09660053571166 19.144297213412198, 42.096503013828766 19.14447423920718, 42.09646320893548 19.14453861222354, 42.0964154430306 19.144613714075955, 42.096409472289956 19.144670040465268, 42.096409472289956 19.144750506735715, 42.09643995743761 19.145000673928354, 42.096453889158205 19.145094551243876, 42.09643995743761 19.145225979485605, 42.09643796719158 19.145311810174082, 42.096449908666926 19.1453869120265, 42.09646384038533 19.145440556206797, 42.096449908666926 19.14548078934202, 42.09643199645306 19.145534433522318, 42.09643796719158 19.14563367525587, 42.09646981112084 19.14572585487241, 42.096527528201925 19.14585191869611, 42.09654942087412 19.145924338339512, 42.09656534281277 19.14598871135587, 42.09658325498899 19.146034308909123)";

            var tourLineString1 =
                (LineString)new WKTReader().Read(wktPap);
            tourLineString1 = new LineString(tourLineString1.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString1, "path", "Blue", 4));


            //PAD - path to climvbing area from the desired part of road
            string wktPad = "LINESTRING(42.09942 19.14007, 42.0991 19.13976, 42.09889 19.13944, 42.09874 19.13915, 42.0987 19.13892, 42.09874 19.13857, 42.09881 19.1382)";

            var tourLineString2 =
                (LineString)new WKTReader().Read(wktPad);
            tourLineString2 = new LineString(tourLineString2.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            // The crag lines use yellow with width 10, wider than the blue paths, and all share
            // the layer name "crag".
            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString2, "crag", "Yellow", 10));


            //Concrete area
            string wktC = "LINESTRING(42.09954 19.14045, 42.09996 19.14087)";

            var tourLineString3 =
                (LineString)new WKTReader().Read(wktC);
            tourLineString3 = new LineString(tourLineString3.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString3, "crag", "Yellow", 10));

            //Highway area
            string wktH = "LINESTRING(42.0991 19.13976, 42.09889 19.13944)";

            var tourLineString4 =
                (LineString)new WKTReader().Read(wktH);
            tourLineString4 = new LineString(tourLineString4.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString4, "crag", "Yellow", 10));

            //Menke area
            string wktM = "LINESTRING(42.09661697910211 19.145860212361345, 42.09664484246246 19.146096246754656, 42.09664484246246 19.146289365803728, 42.09661697910211 19.146479802643785, 42.09657717428038 19.146774845635424, 42.09653139870449 19.146994786774645)";

            var tourLineString5 =
                (LineString)new WKTReader().Read(wktM);
            tourLineString5 = new LineString(tourLineString5.Coordinates
    .Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate())
    .ToArray());

            mapView.Map.Layers.Add(Utils.CreateLineStringLayer(tourLineString5, "crag", "Yellow", 10));

            // Unlike the lines, label positions are passed as separate numbers, latitude value
            // first, with no projection step in this method.
            ILayer layerLabelE = Utils.CreateLabelLayer("layerLabelE", "Concrete", 42.09969, 19.14064);
            mapView.Map.Layers.Add(layerLabelE);

            ILayer layerLabelD = Utils.CreateLabelLayer("layerLabelD", "Highway", 42.09902, 19.13968);
            mapView.Map.Layers.Add(layerLabelD);

            ILayer layerLabelC = Utils.CreateLabelLayer("layerLabelC", "Gray Wall", 42.09877, 19.13870);
            mapView.Map.Layers.Add(layerLabelC);

            ILayer layerLabelB = Utils.CreateLabelLayer("layerLabelB", "Menke", 42.09664484246246, 19.146289365803728);
            mapView.Map.Layers.Add(layerLabelB);

            //PARKING
            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            var bytes = imageStream.ToBytes();

            // The pin position is latitude 42.0998, longitude 19.14088, the same spot as the map
            // centre. The icon is drawn at half size.
            mapView.Pins.Add(new Pin()
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.0998, 19.14088),
                Icon = bytes,
                Scale = 0.5f
            });

            return false;
        }

        private async void OnTappedMap(object sender, EventArgs args)
        {
            // Only a reference to `OnClick` is passed here. The map is built when `MapMainPage`
            // invokes it with its map view.
            await Navigation.PushAsync(new MapMainPage(OnClick));

        }

        //GRAY/CONCRETE

        private async void OnTappedGray(object sender, EventArgs e)
        {
            // Each popup handler passes a fixed image file name to `FirstPopupPage`.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("bar_gray.png"), true);

        }

        private async void OnTappedConcrete(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("bar_concrete.png"), true);

        }

        //MENKE

        private async void OnTappedMenke(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage("menke.jpg"), true);

        }

        private async void OnTappedHighway(object sender, EventArgs e)
        {
            // The sender is cast directly to `ImageButton`, so this handler expects to be wired
            // only to image buttons.
            ImageButton img = (ImageButton)sender;

            // Unlike the fixed-name handlers, this one takes the image name from the tapped
            // button's `CommandParameter`. The XAML chooses which image each button opens.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage(img.CommandParameter.ToString()), true);

        }
    }
}
