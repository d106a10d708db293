/*
 * Shows one climbing area in a Xamarin.Forms page. The constructor fills three route lists from
 * RoutesDatabase and sets two text properties, then binds the page to itself so the XAML can read
 * them. Tapping the map pushes MapMainPage and hands it OnClick as a delegate. OnClick sets up the
 * MapView it receives with an OpenStreetMap base map, a blue approach path, four yellow crag
 * segments, text labels and a parking pin. Tapping an image button opens a popup keyed by that
 * button's CommandParameter.
 */
using Demo.Pages;
using RalleNor.Data;
using RalleNor.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Mapsui.Projections;
using Mapsui.UI.Forms;
using Mapsui;
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaMainPage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        /// <summary>
        /// The three route lists start empty and are replaced in the constructor. The XAML sees
        /// only the lists that exist when BindingContext is set.
        /// </summary>
        public List<Models.Route> RoutesL { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesG { get; set; } = new List<Models.Route>();
        public List<Models.Route> RoutesR { get; set; } = new List<Models.Route>();
        public CijevnaMainPage()
        {
            InitializeComponent();

            RoutesDatabase database = new RoutesDatabase();

            // Each list is fetched by a string id. The id order does not follow the property
            // order: RoutesG gets "23" and RoutesR gets "22".
            RoutesL = database.GetItem("21");
            RoutesG = database.GetItem("23");
            RoutesR = database.GetItem("22");
            About = "Cijevna Canyon is a deep gorge carved into the limestone by the Cemi River. When entering from the east you will enjoy approximately 15 km of mind-blowing scenery and endless faces before arriving at the Albanian border. There are 4 sectors here. All of them are south facing and in the sun for the most of the day. Climbing here is not possible for the warmer half of the year as the rock gets too slipery in the heat. Most of the routes are vertical and 20-25m high. Currenty, there are no sport routes in the Far Left sector, but it is possible to climb trad there.\n\nLeft Wall is a 30 m tall by 60 m long south facing cliff of beautiful gray and orange limestone. There are 15 routes with grades that range from 4b to 8c. The style is generally technical vertical face climbing with the occasional tufa and always a spectacular view.\n\nRight Wall is a south facing 130 meters long × 40 meters tall band of limestone. The face is generally vertical to slightly overhanging and made up of technical face climbing with crimps,cracks,pockets and tufas. This sector contains 17 routes with grades that range from 6a to 8a+. The approach is short and the rock quality is some of the best in the canyon making this a great destination.\n\nGrey Left is, as the name implies the left wall of gray limestone. This 40 meter long × 30 meter tall cliff of south facing rock consists of excellent rock quality. This face hosts 7 routes with grades that range from 5 to 6b. The rock is generally high friction with well protected sport routes. The scenery is spectacular and the crystal clear stream beneath the crag makes for a gorgeous setting.\n\nFar Left Wall is a 25 metere tall × 60 meter long cliff. The rock is south facing gray limestone that maintains a slightly less than vertical angle. The routes are generally moderate, consisting of pockets, ledges, crimps and cracks. If maintained the belay area is wonderfully flat due to the terrace and the field that has been created by farmers at the base.\n\nWe especialy recommend trying the following routes:\nIn Spain it also rains sometimes 6c/+ \nXuhuitl 7a\nPuro Cubano 7b+\nParallel Universe 8a";
            GetThere = "The wall is located 6 kilometers upstream of the bridge over the Cijevna river. This collection of cliffs is clearly visible on south facing side of the canyon. Park next to the highway and walk across an one lane bridge before turning left and walking up to the base of the hill. There is a fairly well defined footpath that continues up and left staying slightly uphill of a power line pole and continuing to a point at the left edge of the middle sector where the trail intersects the cliff face.";
            // This is set last, after every property is filled. The auto-properties raise no
            // change notification, so values assigned after this line would not reach the
            // bindings.
            BindingContext = this;
        }
        /// <summary>
        /// Matches the delegate MapMainPage takes, so the page can configure its own MapView. It
        /// returns false both when the sender is not a MapView and after a full setup.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {

            if (!(sender is MapView mapView)) return false;

            // IsMoving copies the old MyLocationEnabled value, so it must be read before location
            // is switched on below.
            mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;

            mapView.MyLocationEnabled = true;
            mapView.UseDoubleTap = true;

            // MPoint takes longitude then latitude (x = 19.393, y = 42.392). This centres the map
            // on the parking spot at zoom level 15 and replaces any Map already on the view.
            mapView.Map = Mapsui.Samples.Common.Maps.Demo.OsmSample.CreateMap(new MPoint(19.39304923, 42.39190592), 15);

            //parking strelica
            string sacLinija = "LINESTRING(42.39196320244298 19.39300999340569, 42.392022630772196 19.393012675614706, 42.39210285892737 19.39299926456963, 42.392138515852324 19.39302072224175, 42.39218704885648 19.393032792182318, 42.39222963901289 19.392993900151602, 42.392239366054774 19.392927635742723, 42.39225125167282 19.392863262726365, 42.3922611563528 19.392804254128038, 42.392278984772844 19.39275597436577, 42.39229978458983 19.39266612036377, 42.392325536734624 19.392604429556428, 42.39236515539829 19.392537374331056, 42.392414678692724 19.39246227247864, 42.392468163806804 19.39241399271637, 42.39255928648879 19.392395217253267, 42.392626637951324 19.392349619700013, 42.39267418011664 19.392242331339418, 42.39271181763867 19.39218868715912, 42.39278709261497 19.392164547277986, 42.392840577411704 19.392202098204194, 42.392840577411704 19.392236966921388, 42.39284255832922 19.392279882265626, 42.39283463465876 19.392381806208192, 42.39282274915118 19.392481047941743, 42.39283661557647 19.39254005654007)";

            // The WKT text stores each point as latitude then longitude, so after parsing, X holds
            // latitude and Y holds longitude.
            var sacWktReader = new WKTReader();
            LineString geoLineS = (LineString)sacWktReader.Read(sacLinija);

            // FromLonLat(v.Y, v.X) swaps the values back into longitude, latitude order and
            // projects them to spherical Mercator metres to match the base map. For example, X
            // 42.39196, Y 19.39301 becomes lon 19.39301, lat 42.39196. Without the swap the path
            // would be drawn far from the canyon.
            geoLineS = new LineString(geoLineS.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // The approach path from the parking spot is added before the crag segments and
            // labels. Later layers are added after it in the Layers collection.
            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geoLineS, "path", "Blue", 4));

            //Strelica 1
            string povrsina1 = "LINESTRING(42.39293436 19.39334310, 42.39346235 19.39528492)";

            var wktReader1 = new WKTReader();
            // Each crag outline is a two-point segment in the same latitude-first text. It goes
            // through the same parse, swap and project steps as the path.
            LineString geo = (LineString)wktReader1.Read(povrsina1);

            geo = new LineString(geo.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // All four segments use the layer name "crag", so that name alone cannot tell them
            // apart.
            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geo, "crag", "Yellow", 10));

            //Strelica 2
            string povrsina2 = "LINESTRING(42.39291392 19.392000905, 42.3928355 19.39284497)";

            var wktReader2 = new WKTReader();
            LineString geo2 = (LineString)wktReader2.Read(povrsina2);

            geo2 = new LineString(geo2.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // The second segment sits between the first and third, west of the Right Wall segment.
            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geo2, "crag", "Yellow", 10));

            //Strelica 3
            string povrsina3 = "LINESTRING(42.39313534 19.391055367, 42.3929071 19.39164575)";

            var wktReader3 = new WKTReader();
            LineString geo3 = (LineString)wktReader3.Read(povrsina3);

            geo3 = new LineString(geo3.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // The third segment lies further west, near the Gray Wall label below.
            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geo3, "crag", "Yellow", 10));

            //Strelica 4
            string povrsina4 = "LINESTRING(42.3937621167 19.389334948, 42.39332609 19.390709438)";

            var wktReader4 = new WKTReader();
            LineString geo4 = (LineString)wktReader4.Read(povrsina4);

            geo4 = new LineString(geo4.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());

            // The fourth and westernmost segment matches the Left Gray Wall label.
            mapView.Map.Layers.Add(Models.Utils.CreateLineStringLayer(geo4, "crag", "Yellow", 10));


            // Label coordinates are passed latitude first, the same order as the raw WKT text,
            // with no projection at this point.
            var layerLabelE = Models.Utils.CreateLabelLayer("layerLabelE", "Right Wall", 42.393043366, 19.393785898);
            mapView.Map.Layers.Add(layerLabelE);
            var layerLabelD = Models.Utils.CreateLabelLayer("layerLabelD", "Left Wall", 42.39289348, 19.3923745);
            mapView.Map.Layers.Add(layerLabelD);
            var layerLabelC = Models.Utils.CreateLabelLayer("layerLabelC", "Gray Wall", 42.39301612, 19.39134133);
            mapView.Map.Layers.Add(layerLabelC);
            var layerLabelB = Models.Utils.CreateLabelLayer("layerLabelB", "Left Gray Wall", 42.39352707, 19.390049868);
            mapView.Map.Layers.Add(layerLabelB);

            //Markers
            using var imageStream = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
            // The parking icon is read from an embedded resource found through the assembly that
            // holds AllSamples. The bytes are copied out, and the using declaration disposes the
            // stream when OnClick returns.
            byte[] parkingImageData = imageStream.ToBytes();

            // Position takes latitude then longitude. This is the same point as the map centre,
            // which MPoint received the other way round.
            var pin = new Pin
            {
                Type = PinType.Icon,
                Label = "parking",
                Position = new Mapsui.UI.Forms.Position(42.39190592, 19.39304923),
                Icon = parkingImageData,
                Scale = 0.5f
            };
            // The pin goes into the view's Pins collection rather than Map.Layers, so it is
            // handled apart from the line and label layers.
            mapView.Pins.Add(pin);

            return false;
        }

        async void OnTappedMap(object sender, EventArgs args)
        {
            // The OnClick method group is passed, not called. MapMainPage decides when the map is
            // set up.
            await Navigation.PushAsync(new MapMainPage(OnClick));

        }

        async void OnTapped(object sender, EventArgs e)
        {
            // The cast expects an ImageButton sender. Its CommandParameter, turned into a string,
            // picks what FirstPopupPage shows, and the popup is pushed with animation on.
            var ib = (ImageButton)sender;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new FirstPopupPage(ib.CommandParameter.ToString()), true);
        }

    }
}
