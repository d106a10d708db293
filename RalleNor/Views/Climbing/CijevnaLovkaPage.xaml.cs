/*
 * Shows one climbing crag's page. The constructor loads four sector route lists from
 * RoutesDatabase and fills the descriptive text. It then binds the page to itself so the XAML
 * reads these properties. Tapping the map opens MapMainPage and hands it OnClick, which sets up
 * the MapView it receives, centres it, draws the approach trail and crag outline as projected line
 * layers, and adds a parking pin and sector labels. Tapping an image button opens a popup page
 * built from that button's CommandParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq; //za ToArray
using Demo.Pages;
using Mapsui;
using Mapsui.Projections;
using Mapsui.Layers;
using Mapsui.UI.Forms;
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using System.Reflection;
using Xamarin.Forms;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.Samples.Common;
using Mapsui.Rendering.Skia;
using Xamarin.Forms.PlatformConfiguration;
using Mapsui.Styles;
using RalleNor.Data;
using RalleNor.Models;
using Rg.Plugins.Popup.Services;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaLovkaPage : ContentPage
    {
        //cijela priča
        public string About { get; set; }

        /// <summary>
        /// GetThere and About are plain auto-properties that raise no change notification, so
        /// bindings see only the values present when BindingContext is assigned.
        /// </summary>
        public string GetThere { get; set; }
        /// <summary>
        /// Each list starts empty and is replaced in the constructor by whatever GetItem returns
        /// for that sector's key.
        /// </summary>
        public List<Route> RoutesW { get; set; } = new List<Route>();
        public List<Route> RoutesL { get; set; } = new List<Route>();
        public List<Route> RoutesB { get; set; } = new List<Route>();
        public List<Route> RoutesD { get; set; } = new List<Route>();


        public CijevnaLovkaPage()
        {
            // InitializeComponent runs first so the XAML elements exist before the page becomes
            // their binding source.
            InitializeComponent();

            // Each key fills the list bound under the matching sector heading in the XAML: W "We
            // love ka" is "27", L "Les mille et une crougnes" is "26", B "Babydoll", D "Disco".
            var RoutesDB = new RoutesDatabase();
            RoutesW = RoutesDB.GetItem("27");
            RoutesL = RoutesDB.GetItem("26");
            RoutesB = RoutesDB.GetItem("28");
            RoutesD = RoutesDB.GetItem("29");

            GetThere = "The crag is located 20km from Podgorica city centre. Drive to the village of Lovka and park at the end of the asphalt road. " +
                "Follow a trail through the forest and you will reach the crag in about 10 minutes.";

            About = "The crag is located on the top of the hill above Cijevna canyon. The rock is south oriented and thus it is perfect for cold winter days. " +
                "The routes are mostly vertical or sligthly overhanging with some tufas. There are two cliffs in this crag, the western Lovka cliff and the eastern Babydoll cliff. " +
                "Lovka cliff hosts 28 routes with grades from 6b to 7b+ with potential of at least 200 routes more. Bolting on Babydoll cliff has just began in late 2022 and right now it hosts only 4 routes.";



            // This is set last because the properties raise no PropertyChanged. The bindings show
            // the route lists and texts only because they are already filled when the context is
            // assigned.
            BindingContext = this;
        }

        //mapa
        public bool OnClick(object sender, EventArgs args)
        {
            // OnClick is handed to MapMainPage as a callback, so the sender is expected to be the
            // MapView. Any other sender makes it return false without touching a map.
            var mapView = sender as MapView;
            if (mapView == null) return false;

            // IsMoving takes the location state from before this call. Location tracking and
            // double-tap handling are then switched on.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;

            //stavi centar
            mapView.Map = OsmSample.CreateMap(new Mapsui.MPoint(19.398153305053711, 42.39466094970703), 16);

            // Each WKT point is written latitude first and longitude second, so after parsing X
            // holds latitude and Y holds longitude.
            string wkt1 = "LINESTRING(42.39463424682617 19.398656845092773, 42.39461135864258 19.39871597290039, 42.394630432128906 19.398849487304688, 42.39458465576172 19.39898681640625, 42.39458465576172 19.3990478515625, 42.394569396972656 19.399185180664062, 42.394561767578125 19.39931297302246, 42.39457321166992 19.399385452270508, 42.39458084106445 19.399524688720703, 42.394588470458984 19.399587631225586, 42.394569396972656 19.399642944335938, 42.39457321166992 19.399707794189453, 42.394596099853516 19.39976692199707, 42.39468002319336 19.399822235107422, 42.39472579956055 19.399797439575195, 42.39474105834961 19.399736404418945, 42.394744873046875 19.39967155456543, 42.39478302001953 19.399625778198242, 42.39483642578125 19.399639129638672, 42.39487075805664 19.39959716796875, 42.3948860168457 19.399538040161133, 42.394866943359375 19.39948081970215, 42.394901275634766 19.39942741394043, 42.394935607910156 19.399377822875977, 42.394989013671875 19.39935874938965, 42.39506912231445 19.3992919921875, 42.395084381103516 19.39916229248047, 42.39516067504883 19.39908790588379, 42.39519500732422 19.39904022216797, 42.39527130126953 19.398963928222656, 42.39536666870117 19.39892578125, 42.39543914794922 19.398834228515625, 42.39554214477539 19.39878273010254, 42.39564514160156 19.398746490478516, 42.39574432373047 19.398744583129883, 42.39582443237305 19.398799896240234, 42.3958740234375 19.39883804321289, 42.39596939086914 19.398893356323242, 42.39605712890625 19.398962020874023, 42.396148681640625 19.39902687072754, 42.39621353149414 19.399126052856445, 42.396263122558594 19.399145126342773, 42.39634323120117 19.399253845214844, 42.396446228027344 19.399335861206055, 42.39653396606445 19.399248123168945, 42.39663314819336 19.399200439453125, 42.39669418334961 19.399084091186523, 42.39681625366211 19.399015426635742, 42.39686965942383 19.398897171020508, 42.3969612121582 19.398801803588867, 42.39705276489258 19.39876937866211, 42.39713668823242 19.39868927001953, 42.397186279296875 19.3985652923584, 42.39720916748047 19.3984432220459, 42.39725112915039 19.398313522338867, 42.397308349609375 19.398193359375, 42.39735412597656 19.398069381713867, 42.3974494934082 19.39805030822754, 42.397544860839844 19.398033142089844)";// Geometry
            LineString lineString1 = (LineString)new WKTReader().Read(wkt1);
            // The rebuild swaps the axes back, because FromLonLat(v.Y, v.X) gets longitude then
            // latitude. For example, the first point becomes FromLonLat(19.398656845092773,
            // 42.39463424682617). The resulting coordinates are in spherical Mercator map units,
            // not degrees.
            lineString1 = new LineString(lineString1.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // Add the LinesString
            var lineStringLayer1 = Utils.CreateLineStringLayer(lineString1, "name", "Blue", 4);
            mapView.Map.Layers.Add(lineStringLayer1);


            // crag
            string wkt2 = "LINESTRING(42.39461142246667 19.399697921654855, 42.39460349901953 19.399284861466562, 42.39465500140806 19.398775241753732, 42.39463915452377 19.398399732491647, 42.39467368266565 19.397704055210905, 42.394578601328234 19.397038867375212, 42.394435979052 19.39618966367977, 42.39440032343229 19.395749781401328, 42.39408734545675 19.394633982451133, 42.39383333307092 19.394110018491354, 42.39371131034908 19.39389233214588, 42.393651883618816 19.39367239100666, 42.393655845402584 19.39343635661335, 42.39371527212909 19.393323703834724, 42.3938737431247 19.393066211769295)";// Geometry
            LineString lineString = (LineString)new WKTReader().Read(wkt2);
            // This applies the same axis swap and Mercator projection as the trail line above.
            lineString = new LineString(lineString.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // Add the LinesString
            var lineStringLayer = Utils.CreateLineStringLayer(lineString, "crag", "Yellow", 10);
            // The 10-wide yellow crag line is added after the 4-wide blue trail, so in Mapsui's
            // bottom-to-top layer order it is drawn over the trail.
            mapView.Map.Layers.Add(lineStringLayer);

            //parking
            using var imageStream = typeof(AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            // The using declaration disposes the resource stream when OnClick returns. The pin
            // keeps only the copied bytes.
            byte[] parking = imageStream.ToBytes();
            // Position takes latitude then longitude. These values equal the trail's last vertex,
            // so the parking icon marks that end of the trail. Scale 0.5 draws the icon at half
            // size.
            var pin = new Pin()
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.397544860839844, 19.398033142089844),
                Icon = parking,
                Scale = 0.5f,
            };

            mapView.Pins.Add(pin);


            //settori i podsektori

            //les milles i une cougnes
            var labelLayer1 = Utils.CreateLabelLayer("layerLabelLes", "Les mille et une crougnes", 42.39460349901953, 19.399284861466562);
            // The label coordinates reuse vertices of the crag line, its second and fourth points,
            // given latitude first.
            mapView.Map.Layers.Add(labelLayer1);

            //we love ka
            var labelLayer2 = Utils.CreateLabelLayer("layerLabelWe", "We love ka", 42.39463915452377, 19.398399732491647);
            mapView.Map.Layers.Add(labelLayer2);

            // The method returns false on both paths, whether or not the map was set up.
            return false;
        }


        private async void OnTappedMap(object sender, EventArgs args)
        {
            // OnClick is passed as a method group, so the map page calls back into this page
            // instance to build its map.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

        //image cliked
        private async void OnTapped(object sender, EventArgs e)
        {
            // This is a direct cast, so a sender that is not an ImageButton throws here.
            var ib = (ImageButton)sender;

            // The CommandParameter's text goes to FirstPopupPage's constructor, and true asks for
            // the popup to open animated.
            await PopupNavigation.Instance.PushAsync(new FirstPopupPage((ib.CommandParameter).ToString()), true);
        }
    }
}
