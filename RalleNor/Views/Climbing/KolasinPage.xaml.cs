/*
 * Shows a climbing crag: the constructor loads two route lists from RoutesDatabase, fills fixed
 * description texts and binds the page to itself so the XAML can read these properties. Tapping
 * the map pushes a MapMainPage and gives it OnClick, which takes the MapView it receives as
 * sender, centers an OpenStreetMap map on the crag, draws three projected paths, drops a parking
 * pin and adds two wall labels. OnClick returns false on every path.
 */
using Mapsui;
using Mapsui.Extensions;
using Mapsui.Nts.Extensions;
using Mapsui.Projections;
using Mapsui.Providers;
using Mapsui.UI.Forms;
using RalleNor.Data;
using RalleNor.Models;
using NetTopologySuite.Geometries;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class KolasinPage : ContentPage
	{
		public bool Paid { get; set; }
		/// <summary>
		/// Demo is set once in the constructor, as the negation of Paid.
		/// </summary>
		public bool Demo { get; set; }

		/// <summary>
		/// These initial empty lists are replaced by database results in the constructor.
		/// </summary>
		public List<Route> RoutesT { get; set; } = new List<Route>();
		public List<Route> RoutesG { get; set; } = new List<Route>();

		public string About { get; set; }
		public string GetThere { get; set; }

		public KolasinPage()
		{
			InitializeComponent();

			Paid = true;//always true
			// With Paid forced to true, Demo always ends up false.
			this.Demo = !Paid;

			var dbClimbing = new RoutesDatabase();
			RoutesT = dbClimbing.GetItem("71");
			RoutesG = dbClimbing.GetItem("72");
			About = "The rock is limestone and north/north-east oriented. It is located 1000m above the sea level which makes it a perfect summer crag. The are some newer routes which are not included in the topo on the left side of the First sector. We don't recommend climbing these routes as they were not properly boltet nor cleaned.";
			GetThere = "The crag is be located a few kilometers out of town heading towards the Kolašin ski resort. The cliff will be on your left. Parking is available alongside the road in front of the Crag.";


			// This comes after all properties are assigned, because these auto-properties raise no
			// change notification for the bindings.
			BindingContext = this;
		}
		//map
		public bool OnClick(object sender, EventArgs args)
		{
			var mapView = sender as MapView;

			// A sender that is not a MapView leaves the map untouched.
			if (mapView == null) return false;

			// IsMoving takes the location setting from before it is switched on below, so it is
			// true only if location was already enabled.
			mapView.MyLocationLayer.IsMoving = mapView.MyLocationEnabled;
			mapView.MyLocationEnabled = true;
			mapView.UseDoubleTap = true;
			// MPoint takes longitude first; the center is the parking spot at zoom level 16.
			mapView.Map = Mapsui.Samples.Common.Maps.Demo.OsmSample.CreateMap(new MPoint(19.56398201639978, 42.83504246243338), 16);


			// The WKT pairs are written latitude first, so each point's X holds a latitude and Y a
			// longitude.
			string wkt = "LINESTRING(42.83504246243338 19.56398201639978, 42.83492871765968 19.563663899655594, 42.83488151190928 19.563583433385148, 42.83484217375639 19.56351906036879, 42.83482447157942 19.563478827233567, 42.83482643848822 19.563452005143418, 42.83485790902055 19.563411772008195, 42.83492675075413 19.563312530274644, 42.83501722834451 19.563215970750107, 42.83509590440235 19.563165008778824, 42.83518834864237 19.56314086889769, 42.83524153427606 19.56315776682267, 42.835290706645495 19.563203364375923, 42.83535758100512 19.563295900586937, 42.835410687062684 19.563385754588936, 42.83567406858849 19.563849050493175, 42.83581371703798 19.564085084886486, 42.83595729891756 19.56438281008714, 42.83607531117154 19.564683217496807, 42.83621889244333 19.5650093358644, 42.836299533833234 19.565132717479084)";
			var reader = new NetTopologySuite.IO.WKTReader();
			// The reader is reused for all three strings, and the cast expects each text to be a
			// LINESTRING.
			var lineString = (LineString)reader.Read(wkt);

			// Project the lat lon linestring to the spherical mercator
			lineString = new LineString(lineString.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
			// Because of that order, the projection gets v.Y then v.X: the first pair gives lon
			// 19.56398, lat 42.83504. This blue line of width 4 starts at the parking spot.
			mapView.Map.Layers.Add(Utils.CreateLineStringLayer(lineString, "name", "Blue", 4));

			string wkt2 = "LINESTRING(42.83514718729146 19.563003473036403, 42.83524356524586 19.563075892679805, 42.83533207547975 19.56316708778631, 42.8354028835756 19.563244871847743, 42.83545795648292 19.563349477999324)";
			var lineString2 = (LineString)reader.Read(wkt2);

			// Project the lat lon linestring to the spherical mercator
			lineString2 = new LineString(lineString2.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
			// The crag outlines are drawn yellow and wider (10) than the approach path.
			mapView.Map.Layers.Add(Utils.CreateLineStringLayer(lineString2, "crag", "Yellow", 10));

			string wkt3 = "LINESTRING(42.83611578401176 19.564528980620857, 42.83613348581885 19.564681866534706, 42.83619839240135 19.56483207023954, 42.83634000652659 19.565108337768073, 42.83647375290244 19.565381923087592, 42.83659766472759 19.56557772434568)";
			var lineString3 = (LineString)reader.Read(wkt3);

			// Project the lat lon linestring to the spherical mercator
			lineString3 = new LineString(lineString3.Coordinates.Select(v => SphericalMercator.FromLonLat(v.Y, v.X).ToCoordinate()).ToArray());
			// The second yellow segment ends near the Scorpio Wall label.
			mapView.Map.Layers.Add(Utils.CreateLineStringLayer(lineString3, "crag", "Yellow", 10));


			// The icon bytes come from an embedded resource of the assembly that contains
			// AllSamples. The using disposes the stream when the method ends.
			using var imageStream = typeof(Mapsui.Samples.Common.AllSamples).GetTypeInfo().Assembly.GetManifestResourceStream("RalleNor.parking.png");
			var parkingImageData = imageStream.ToBytes();
			mapView.Pins.Add(new Mapsui.UI.Forms.Pin
			{
				Type = PinType.Icon,
				Label = "parking",
				Position = new Mapsui.UI.Forms.Position(42.83504246243338, 19.56398201639978),
				Icon = parkingImageData,
				Scale = 0.5f,
			});


			// Label coordinates are given latitude first, then longitude.
			var firstWall = Utils.CreateLabelLayer("layerLabelGray", "First Wall", 42.83531586119208, 19.563124076528474);
			mapView.Map.Layers.Add(firstWall);


			var scorpionWall = Utils.CreateLabelLayer("layerLabelBoneyard", "Scorpio Wall", 42.836346320062965, 19.56508486723196);
			mapView.Map.Layers.Add(scorpionWall);

			return false;
		}

		private async void OnTappedMap(object sender, EventArgs args)
		{
			// OnClick is passed as a method reference to the pushed map page.
			await Navigation.PushAsync(new MapMainPage(OnClick));
		}
	}
}
