/*
 * Drives the app end to end through a Phone host: each test calls PhoneFixture.Start, which closes
 * popups before and after creating the Phone, then taps controls by name and checks the type of
 * the top page or the text lines that the screen renders. Tap checks each tap in turn. Many checks
 * find a heading's line and read the line two below it, so they depend on the screen's text
 * layout. Route texts come from the six routes that PhoneFixture writes into the database shared
 * by the Phone collection.
 */
using System;
using System.IO;
using System.Linq;
using Demo.Pages;
using Mapsui.UI.Forms;
using RalleNor.Host;
using RalleNor.Views;
using RalleNor.Views.Climbing;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace RalleNor.Tests
{
    /// <summary>
    /// Each job of the app from the start, tapped as the host taps it.
    /// </summary>
    [Collection("Phone")]
    public class JobTests
    {
        /// <summary>
        /// With a trailing newline the split leaves an empty last entry, which is why the
        /// full-screen map check below expects "" at the end.
        /// </summary>
        static string[] Lines(Phone phone) => phone.Screen().Split(Environment.NewLine);

        /// <summary>
        /// Stops at the first name that cannot be tapped and reports that name as the failure
        /// message, so a missing control fails at the step that needed it.
        /// </summary>
        static void Tap(Phone phone, params string[] names)
        {
            foreach (var name in names) Assert.True(phone.Tap(name), name);
        }

        [Fact]
        public void HomeMapShowsTheTwelvePinsAndACalloutOpensItsPage()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "Explore map");

            var lines = Lines(phone);
            Assert.Contains("map centre lon 19.2, lat 42.5, zoom 8", lines);
            // The casts throw unless the top page is a ContentPage holding a MapView; the pins are
            // read from the MapView itself rather than from the rendered text.
            var mapView = (MapView)((ContentPage)phone.Top).Content;
            // Assert.Equal compares element by element, so all twelve labels must appear in
            // exactly this order.
            Assert.Equal(new[] { "Smokovac", "Cijevna", "Zupci", "Bar", "Skaljari", "Kolašin", "Pirlitor", "Tivat", "Piva", "Gusinje", "Njeguši", "MAK" },
                mapView.Pins.Select(pin => pin.Label));

            // Tapping a pin's label opens its page; here the last pin leads to MakPage.
            Tap(phone, "MAK");
            Assert.IsType<MakPage>(phone.Top);
        }

        [Fact]
        public void EachCragCardOpensItsPage()
        {
            var phone = PhoneFixture.Start();
            // Each card is named by its image file and paired with the page type it should open.
            var cards = new (string Card, Type Page)[]
            {
                ("smokovac.jpg", typeof(SmokovacPage)), ("cijevna.jpg", typeof(CijevnaPage)), ("skaljari.jpg", typeof(SkaljariPage)),
                ("zupci.jpg", typeof(ZupciPage)), ("bar.jpg", typeof(BarPage)), ("kolasin.jpg", typeof(KolasinPage)),
                ("njegusi_card.jpg", typeof(NjegusiPage)), ("gusinje.jpg", typeof(GusinjePage)), ("tivat.jpg", typeof(TivatPage)),
                ("piva.jpg", typeof(PivaPage)), ("pirlitor.jpg", typeof(PirlitorPage)),
            };
            Tap(phone, "Crags");

            foreach (var (card, page) in cards)
            {
                Tap(phone, card);
                Assert.IsType(page, phone.Top);
                // Going back after each card puts the crag list on top again, so the next card
                // name can be found.
                Tap(phone, "back");
            }
        }

        [Fact]
        public void CragPagesShowTheirTextsAndOpenTheirSectors()
        {
            var phone = PhoneFixture.Start();
            // A sector card is only reachable from its crag's page, so each row names both.
            var sectors = new (string Crag, string Sector, Type Page)[]
            {
                ("smokovac.jpg", "smokovac_smoki.jpg", typeof(SmokovacSmokiPage)), ("smokovac.jpg", "wonderwall.jpg", typeof(SmokovacWanderwallPage)),
                ("smokovac.jpg", "titograd.jpg", typeof(SmokovacTitogradPage)), ("smokovac.jpg", "smokovac_kula.jpg", typeof(SmokovacKulaPage)),
                ("cijevna.jpg", "cijevna_canyon.png", typeof(CijevnaMainPage)), ("cijevna.jpg", "lovka.png", typeof(CijevnaLovkaPage)),
                ("cijevna.jpg", "cijevna_jungle.jpg", typeof(CijevnaJunglePage)), ("cijevna.jpg", "cijevna_darkside.jpg", typeof(CijevnaDarkSidePage)),
                ("cijevna.jpg", "cijevna_twilight.jpg", typeof(CijevnaTwilightPage)),
            };
            Tap(phone, "Crags", "smokovac.jpg");
            Assert.Contains(Lines(phone), line => line.StartsWith("Smokovac lies in Morača Canyon"));
            // One back returns to the crag list, from which the Škaljari card is opened.
            Tap(phone, "back", "skaljari.jpg");
            var lines = Lines(phone);
            Assert.Contains("How to get there", lines);
            Assert.Contains(lines, line => line.StartsWith("At the end of the paved road"));
            Tap(phone, "back");

            foreach (var (crag, sector, page) in sectors)
            {
                Tap(phone, crag, sector);
                Assert.IsType(page, phone.Top);
                // Two backs, one off the sector page and one off the crag page, return to the crag
                // list for the next row.
                Tap(phone, "back", "back");
            }
        }

        [Fact]
        public void RouteListsShowTheirSectorsRoutes()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "Crags", "smokovac.jpg", "smokovac_smoki.jpg");

            // The route line sits two lines below its heading, so exactly one line lies between
            // them.
            var lines = Lines(phone).ToList();
            // The route of sector "15" shows its FA, height and quickdraws after the grade, while
            // the route of sector "11" below shows only its grade because those fields are empty;
            // both keep their number prefix here.
            Assert.Equal("- 1.Smoki E route 7a / FA: Ana, 25m, 10 quickdraws", lines[lines.IndexOf("Sector E") + 2]);
            Assert.Equal("- 1.Smoki A route 6a", lines[lines.IndexOf("Sector A") + 2]);

            // Leaves the sector and Smokovac pages, then opens Lovka, whose two headings list the
            // routes of sectors "27" and "26".
            Tap(phone, "back", "back", "cijevna.jpg", "lovka.png");
            lines = Lines(phone).ToList();
            Assert.Equal("- 1.We love ka route 6c", lines[lines.IndexOf("We love ka") + 2]);
            Assert.Equal("- 1.Les mille route 6b", lines[lines.IndexOf("Les mille et une crougnes") + 2]);
        }

        [Fact]
        public void CragMapShowsItsPathsWallsLabelsAndParking()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "Crags", "smokovac.jpg", "titograd.jpg", "Explore map");

            // Compares the whole rendered map in order: heading, view, tile layer, path, wall,
            // label and parking pin.
            Assert.Equal(new[]
            {
                "# Map",
                "map centre lon 19.30974, lat 42.48756, zoom 16",
                "layer OpenStreetMap: tiles",
                "layer path: line of 9 points from lat 42.48763, lon 19.30941 to lat 42.48878, lon 19.30915, pen Blue width 4",
                "layer crag: line of 2 points from lat 42.48852, lon 19.30919 to lat 42.48903, lon 19.309, pen Yellow width 10",
                "layer layerLabel: point lat 42.48853, lon 19.30927, label \"Titograd\"",
                "pin [parking] Icon lat 42.48721, lon 19.30938",
                "",
            }, Lines(phone));

            // Every wall is drawn at its crag, and a parking pin shows its PNG as an icon.
            Tap(phone, "back", "back", "back", "bar.jpg", "Explore map");
            // Keeps only the wall layers, so the count ignores the map's other layers.
            var walls = Lines(phone).Where(line => line.StartsWith("layer crag:")).ToList();
            Assert.Equal(4, walls.Count);
            // Each of the four walls must start at a latitude beginning 42.09, a coarse check that
            // they share one place.
            Assert.All(walls, wall => Assert.Contains("from lat 42.09", wall));

            // Two backs here against three above, because this map was opened from a crag page
            // rather than a sector page.
            Tap(phone, "back", "back", "pirlitor.jpg", "Explore map");
            Assert.Contains("pin [parking] Icon lat 43.16283, lon 19.23376", Lines(phone));
        }

        [Fact]
        public void TappedTopoOpensInAPopupAndBackClosesIt()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "Crags", "bar.jpg", "bar_highway_2.jpg");

            // IsType returns the popup as its type, so its image_url field can be read.
            var popup = Assert.IsType<FirstPopupPage>(phone.Top);
            Assert.Equal("bar_highway_2.jpg", popup.image_url);
            Assert.Contains("<bar_highway_2.jpg>", Lines(phone));

            // Back closes the popup instead of leaving BarPage; the empty popup stack and BarPage
            // on top show both halves.
            Tap(phone, "back");
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.IsType<BarPage>(phone.Top);
        }

        [Fact]
        public void RoutesGridListsEveryRouteWithItsSectorsName()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "Routes");

            var lines = Lines(phone);
            // lines[0] is left unchecked; the header row is second and the first route third.
            Assert.Equal("Sector | Name | Grade | FA | Height | Quickdraws", lines[1]);
            // The first fixture route appears with its number prefix dropped and its sector code
            // "11" turned into a name.
            Assert.Equal("Smokovac - Smoki - A sector | Smoki A route | 6a |  |  | ", lines[2]);
            // Six fixture routes give nine lines, so the grid adds three lines that are not
            // routes.
            Assert.Equal(PhoneFixture.Routes.Length + 3, lines.Length);
        }

        [Fact]
        public void AboutShowsTheAboutPage()
        {
            var phone = PhoneFixture.Start();
            Tap(phone, "About");

            Assert.IsType<AboutPage>(phone.Top);
            Assert.Equal("# About", Lines(phone)[0]);
        }

        [Fact]
        public void LinksHandTheirAddressesToTheLauncher()
        {
            var phone = PhoneFixture.Start();
            // The links are expected to reach Console as "open" lines, so Console.Out is captured
            // for the taps and restored in finally even when a tap fails.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // Opens the first link from the MAK page, then goes back twice before tapping
                // Crags and the Gusinje link.
                Tap(phone, "Explore map", "MAK", "instagram.png", "back", "back", "Crags", "gusinje.jpg", "Gusinje guidebook");
            }
            finally
            {
                Console.SetOut(console);
            }

            // Exactly two lines in tap order, so nothing else may be written during the taps.
            Assert.Equal(new[]
            {
                "open https://www.instagram.com/examplebouldering/",
                "open https://docplayer.org/64254789-climbing-areas-around-gusinje-climbing-guidebook.html",
                "",
            }, output.ToString().Split(Environment.NewLine));
        }
    }
}
