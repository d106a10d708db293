/*
 * Builds the app's home page and the map of climbing spots it leads to. The constructor shows a
 * welcome popup on the first launch only, then binds the page to itself. Tapping the climbing
 * entry opens a climbing page. Tapping the map entry opens MapMainPage and passes it OnClick as a
 * delegate. When OnClick gets a MapView, it turns on location, sets an OpenStreetMap base map, and
 * adds twelve icon pins whose callouts each open that spot's detail page; all callouts share the
 * subtitleFontSize field.
 */
using System;
using System.Reflection;

using Demo.Pages;

using RalleNor.Models;
using RalleNor.ViewModels;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Essentials;

using Mapsui.Samples.Common;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.UI.Forms;
using Mapsui.Extensions;

using RalleNor.Views.Climbing;

using Path = System.IO.Path;

namespace RalleNor.Views
{
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Subtitle text size for every pin callout OnClick styles; changing it resizes all twelve
        /// subtitles at once.
        /// </summary>
        public readonly int subtitleFontSize = 10;

        public HomePage()
        {
            // Settings.FirstRun is cleared right after the popup is pushed, so later page
            // constructions skip it. A constructor cannot await, so the flag is written before the
            // popup is closed.
            if (Settings.FirstRun)
            {
                PopupNavigation.Instance.PushAsync(new WelcomePopupPage());
                Settings.FirstRun = false;
            }

            InitializeComponent();

            // Points XAML bindings at this page's own members instead of a separate view model.
            BindingContext = this;
        }

        /// <summary>
        /// Event handlers are async void so the push can be awaited without blocking the UI thread.
        /// </summary>
        async void OnTappedClimbing(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new ClimbingPage());
        }

        
        /// <summary>
        /// Matches the delegate MapMainPage takes. A sender that is not a MapView is left unchanged
        /// and false is returned; the success path also returns false.
        /// </summary>
        public bool OnClick(object sender, EventArgs args)
        {
            var clickedMap = sender as MapView;
            if (clickedMap == null) return false;

            // Reads MyLocationEnabled before the next line forces it on. On a first call with
            // location off, IsMoving becomes false; on a later call on the same view it becomes
            // true.
            clickedMap.MyLocationLayer.IsMoving = clickedMap.MyLocationEnabled;
            clickedMap.MyLocationEnabled = true;
            clickedMap.UseDoubleTap = true;
            // Replaces the view's Map with a fresh OSM map at zoom level 8. The two coordinates
            // are given x first, the reverse of the latitude-first Position values used for the
            // pins below.
            clickedMap.Map = OsmSample.CreateMap(new Mapsui.MPoint(19.2, 42.5), 8);

            // Resource lookup goes through the assembly that holds AllSamples, so the RalleNor.*
            // images must be embedded in that assembly. Each stream is copied into a byte array
            // and disposed when the method ends, because of `using var`.
            var assembly = typeof(AllSamples).GetTypeInfo().Assembly;
            using var dataStream = assembly.GetManifestResourceStream("RalleNor.pin_logo.png");
            byte[] data = dataStream.ToBytes();
            using var orangeStream = assembly.GetManifestResourceStream("RalleNor.pin_logo_orange.png");
            byte[] orange = orangeStream.ToBytes();
            using var grayStream = assembly.GetManifestResourceStream("RalleNor.pin_logo_gray.png");
            byte[] gray = grayStream.ToBytes();

            // Position takes latitude then longitude. The same data byte array is shared as the
            // icon by every pin except pin11.
            var myPosition = new Position(42.483023, 19.307253);
            var pin = new Pin
            {
                Type = PinType.Icon,
                Label = "Smokovac",
                Position = myPosition,
                Icon = data,
                Scale = 0.6f,
            };
            // The callout anchor grows with the icon scale, at about 92 per unit of Scale: 0.6
            // gives 55, 0.4 gives 37 (pin5, pin6) and 0.3 gives 28 (pin7 to pin10). If a pin's
            // Scale changes, its anchor must change with it.
            pin.Callout.Anchor = new Point(0, 55);
            pin.Callout.ArrowHeight = 0;
            // Each click builds a new detail page and pushes it without awaiting, so repeated
            // clicks can stack several copies.
            pin.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new SmokovacPage());
            };
            clickedMap.Pins.Add(pin);



            // The other pins follow the same pattern: position, label, icon, scale, callout anchor
            // and a click handler bound to one detail page. A new spot needs all of these plus its
            // styling block further down.
            var myPosition1 = new Position(42.392844, 19.393375);
            var pin1 = new Pin
            {
                Type = PinType.Icon,
                Label = "Cijevna",
                Position = myPosition1,
                Icon = data,
                Scale = 0.6f,
            };
            pin1.Callout.Anchor = new Point(0, 55);
            pin1.Callout.ArrowHeight = 0;
            pin1.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new CijevnaPage());
            };
            clickedMap.Pins.Add(pin1);


            var myPosition2 = new Position(42.132891, 19.114917);
            var pin2 = new Pin
            {
                Type = PinType.Icon,
                Label = "Zupci",
                Position = myPosition2,
                Icon = data,
                Scale = 0.6f,
            };
            pin2.Callout.Anchor = new Point(0, 55);
            pin2.Callout.ArrowHeight = 0;
            pin2.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new ZupciPage());
            };
            clickedMap.Pins.Add(pin2);



            var myPosition3 = new Position(42.098757, 19.139513);
            var pin3 = new Pin
            {
                Type = PinType.Icon,
                Label = "Bar",
                Position = myPosition3,
                Icon = data,
                Scale = 0.6f,
            };
            pin3.Callout.Anchor = new Point(0, 55);
            pin3.Callout.ArrowHeight = 0;
            pin3.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new BarPage());
            };
            clickedMap.Pins.Add(pin3);


            var myPosition4 = new Position(42.420004, 18.774244);
            var pin4 = new Pin
            {
                Type = PinType.Icon,
                Label = "Skaljari",
                Position = myPosition4,
                Icon = data,
                Scale = 0.6f,
            };
            pin4.Callout.Anchor = new Point(0, 55);
            pin4.Callout.ArrowHeight = 0;
            pin4.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new SkaljariPage());
            };
            clickedMap.Pins.Add(pin4);

            // Kolašin and Pirlitor use the smaller 0.4 scale, with the matching 37 anchor.
            var myPosition5 = new Position(42.834822, 19.562846);
            var pin5 = new Pin
            {
                Type = PinType.Icon,
                Label = "Kolašin",
                Position = myPosition5,
                Icon = data,
                Scale = 0.4f,
            };
            pin5.Callout.Anchor = new Point(0, 37);
            pin5.Callout.ArrowHeight = 0;
            pin5.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new KolasinPage());
            };
            clickedMap.Pins.Add(pin5);

            var myPosition6 = new Position(43.162974, 19.23379);
            var pin6 = new Pin
            {
                Type = PinType.Icon,
                Label = "Pirlitor",
                Position = myPosition6,
                Icon = data,
                Scale = 0.4f,
            };
            pin6.Callout.Anchor = new Point(0, 37);
            pin6.Callout.ArrowHeight = 0;
            pin6.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new PirlitorPage());
            };
            clickedMap.Pins.Add(pin6);

            // From here on, the pins use 0.3 scale and anchor 28, with longer-precision
            // coordinates.
            var myPosition7 = new Position(42.43793078925244, 18.70090436296496);
            var pin7 = new Pin
            {
                Type = PinType.Icon,
                Label = "Tivat",
                Position = myPosition7,
                Icon = data,
                Scale = 0.3f,
            };
            pin7.Callout.Anchor = new Point(0, 28);
            pin7.Callout.ArrowHeight = 0;
            pin7.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new TivatPage());
            };
            clickedMap.Pins.Add(pin7);

            var myPosition8 = new Position(43.17146084963471, 18.858044513379223);
            var pin8 = new Pin
            {
                Type = PinType.Icon,
                Label = "Piva",
                Position = myPosition8,
                Icon = data,
                Scale = 0.3f,
            };
            pin8.Callout.Anchor = new Point(0, 28);
            pin8.Callout.ArrowHeight = 0;
            pin8.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new PivaPage());
            };
            clickedMap.Pins.Add(pin8);

            var myPosition9 = new Position(42.54498673225329, 19.82438793529822);
            var pin9 = new Pin
            {
                Type = PinType.Icon,
                Label = "Gusinje",
                Position = myPosition9,
                Icon = data,
                Scale = 0.3f,
            };
            pin9.Callout.Anchor = new Point(0, 28);
            pin9.Callout.ArrowHeight = 0;
            pin9.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new GusinjePage());
            };
            clickedMap.Pins.Add(pin9);

            var myPosition10 = new Position(42.4387239009155, 18.810138370795627);
            var pin10 = new Pin
            {
                Type = PinType.Icon,
                Label = "Njeguši",
                Position = myPosition10,
                Icon = data,
                Scale = 0.3f,
            };
            pin10.Callout.Anchor = new Point(0, 28);
            pin10.Callout.ArrowHeight = 0;
            pin10.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new NjegusiPage());
            };
            clickedMap.Pins.Add(pin10);

            // This is the only pin with the gray image and a "gym" subtitle, which marks it apart
            // from the climbing spots.
            var myPosition11 = new Position(42.42558, 19.2677);
            var pin11 = new Pin
            {
                Type = PinType.Icon,
                Label = "MAK",
                Position = myPosition11,
                Icon = gray,
                Scale = 0.6f,
            };
            pin11.Callout.Anchor = new Point(0, 55);
            pin11.Callout.ArrowHeight = 0;
            pin11.Callout.CalloutClicked += (s, e) =>
            {
                Navigation.PushAsync(new MakPage());
            };
            clickedMap.Pins.Add(pin11);

            // Styling is applied to Pin objects already in clickedMap.Pins, and those same
            // instances are being changed. The blocks come in a different order from creation, but
            // every pin from pin to pin11 gets one; a pin left out would keep the default callout
            // type and have no subtitle.
            pin.Callout.RectRadius = 10;
            pin.Callout.Subtitle = "climbing - tap to see more";
            pin.Callout.Type = CalloutType.Custom;
            pin.Callout.SubtitleFontSize = subtitleFontSize;

            pin3.Callout.RectRadius = 10;
            pin3.Callout.Subtitle = "climbing - tap to see more";
            pin3.Callout.Type = CalloutType.Custom;
            pin3.Callout.SubtitleFontSize = subtitleFontSize;

            pin1.Callout.RectRadius = 10;
            pin1.Callout.Subtitle = "climbing - tap to see more";
            pin1.Callout.Type = CalloutType.Custom;
            pin1.Callout.SubtitleFontSize = subtitleFontSize;

            pin5.Callout.RectRadius = 10;
            pin5.Callout.Subtitle = "climbing - tap to see more";
            pin5.Callout.Type = CalloutType.Custom;
            pin5.Callout.SubtitleFontSize = subtitleFontSize;

            pin11.Callout.RectRadius = 10;
            pin11.Callout.Subtitle = "gym - tap to see more";
            pin11.Callout.Type = CalloutType.Custom;
            pin11.Callout.SubtitleFontSize = subtitleFontSize;

            pin6.Callout.RectRadius = 10;
            pin6.Callout.Subtitle = "climbing - tap to see more";
            pin6.Callout.Type = CalloutType.Custom;
            pin6.Callout.SubtitleFontSize = subtitleFontSize;

            pin4.Callout.RectRadius = 10;
            pin4.Callout.Subtitle = "climbing - tap to see more";
            pin4.Callout.Type = CalloutType.Custom;
            pin4.Callout.SubtitleFontSize = subtitleFontSize;

            pin2.Callout.RectRadius = 10;
            pin2.Callout.Subtitle = "climbing - tap to see more";
            pin2.Callout.Type = CalloutType.Custom;
            pin2.Callout.SubtitleFontSize = subtitleFontSize;

            pin7.Callout.RectRadius = 10;
            pin7.Callout.Subtitle = "climbing - tap to see more";
            pin7.Callout.Type = CalloutType.Custom;
            pin7.Callout.SubtitleFontSize = subtitleFontSize;

            pin9.Callout.RectRadius = 10;
            pin9.Callout.Subtitle = "climbing - tap to see more";
            pin9.Callout.Type = CalloutType.Custom;
            pin9.Callout.SubtitleFontSize = subtitleFontSize;

            pin8.Callout.RectRadius = 10;
            pin8.Callout.Subtitle = "climbing - tap to see more";
            pin8.Callout.Type = CalloutType.Custom;
            pin8.Callout.SubtitleFontSize = subtitleFontSize;

            pin10.Callout.RectRadius = 10;
            pin10.Callout.Subtitle = "climbing - tap to see more";
            pin10.Callout.Type = CalloutType.Custom;
            pin10.Callout.SubtitleFontSize = subtitleFontSize;

            // Both exit paths return false, so the caller gets no signal that the map was filled.
            return false;

        }
        async void OnTappedMap(object sender, EventArgs args)
        {
            // Passes OnClick as a method group, bound to this page. Pins added through it navigate
            // with this page's Navigation.
            await Navigation.PushAsync(new MapMainPage(OnClick));
        }

       
    }
}
