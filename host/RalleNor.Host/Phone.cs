/*
 * Runs the app without a device. The constructor calls Forms.Init, creates App and shows the
 * Shell's first page inside a MainThread, and Tap runs each found action in that same MainThread,
 * so async handlers and their continuations finish before it returns. Find and Screen both walk
 * VisibleTree. Find turns the first element that matches a name into an action. Screen turns every
 * element into text through Lines, Text, MapLines and Holds. Popups sit above the Shell's page, so
 * Find searches the top popup when one is open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.XamarinForms.DataGrid;
using Mapsui.Layers;
using Mapsui.Nts;
using Mapsui.Projections;
using Mapsui.Styles;
using MapColor = Mapsui.Styles.Color;
using Mapsui.UI.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Image = Xamarin.Forms.Image;

namespace RalleNor.Host
{
    /// <summary>
    /// Does the phone's part for the app: creates it, shows its Shell's current page, taps the
    /// controls on the screen on top through their own paths and tells what the screen shows.
    /// </summary>
    public class Phone
    {
        // A phone-sized view for the maps, in device-independent pixels.
        const double ViewWidth = 360, ViewHeight = 640;

        /// <summary>
        /// A single context for the whole run: the app's creation and every tap pump their posted
        /// continuations through it on the calling thread.
        /// </summary>
        readonly MainThread mainThread = new MainThread();

        public Phone()
        {
            // Must come before new App(), because building pages needs Device.PlatformServices.
            Forms.Init();
            mainThread.Run(() =>
            {
                App = new App();
                // Nothing builds the first page on its own here, so it is created and sent
                // Appearing by hand.
                ShowCurrentItem();
            });
        }

        public App App { get; private set; }

        public Shell Shell => (Shell)App.MainPage;

        /// <summary>
        /// The top popup if there is one, else the page on top of the Shell's navigation stack.
        /// </summary>
        public Page Top => (Page)PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Shell.CurrentPage;

        /// <summary>
        /// Taps what the name stands for on the screen on top and waits until the navigation it
        /// starts has finished; false when nothing there is called so.
        /// </summary>
        public bool Tap(string name)
        {
            var tap = Find(name);
            // An unknown name changes nothing, and Program reports it and exits with 1.
            if (tap == null) return false;
            // Blocks until the action and every async handler it started have finished, or throws
            // TimeoutException after 30 seconds with nothing queued.
            mainThread.Run(tap);
            return true;
        }

        Action Find(string name)
        {
            var popups = PopupNavigation.Instance;
            // Back is checked before any control, so a button whose text is "back" is never tapped
            // by name.
            if (name == "back")
            {
                if (popups.PopupStack.Count > 0) return async () => await popups.PopAsync();
                // The root page alone (stack count 1) cannot be popped, so back there gives null
                // and Tap returns false.
                if (Shell.Navigation.NavigationStack.Count > 1) return async () => await Shell.Navigation.PopAsync();
                return null;
            }
            // The first match in tree order wins, so of two buttons both labelled Next, the
            // earlier one in the page's tree is tapped.
            foreach (var element in VisibleTree(Top))
            {
                var tapped = TapGesture(element);
                switch (element)
                {
                    case Button button when button.Text == name:
                        return button.SendClicked;
                    case ImageButton imageButton when FileOf(imageButton.Source) == name:
                        return imageButton.SendClicked;
                    // A plain Image or Label counts only when it carries a tap gesture, and images
                    // are named by their file, e.g. "map.png".
                    case Image image when tapped != null && FileOf(image.Source) == name:
                        return () => tapped.SendTapped(image);
                    case Label label when tapped != null && label.Text == name:
                        return () => tapped.SendTapped(label);
                    // A pin is tapped through its callout, and the first pin with that label wins.
                    case MapView mapView when mapView.Pins.Any(pin => pin.Label == name):
                        return mapView.Pins.First(pin => pin.Label == name).Callout.SendCalloutClicked;
                }
            }
            // Shell items, matched by Title, are reached only when no popup is open and no control
            // matched the name.
            var item = popups.PopupStack.Count == 0 ? Shell.Items.FirstOrDefault(i => i.Title == name) : null;
            if (item == null) return null;
            return () =>
            {
                Shell.CurrentItem = item;
                ShowCurrentItem();
            };
        }

        // Creates the current item's page as the phone's Shell renderer does, and sends its appearing.
        void ShowCurrentItem()
        {
            // Item, then section, then content: the three CurrentItem steps reach the
            // ShellContent, and its page is then sent Appearing on every call.
            var page = ((IShellContentController)Shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            ((IPageController)page).SendAppearing();
        }

        /// <summary>
        /// What the screen on top shows, with the popups above it: the page's title, then its
        /// labels, buttons, images, lists, maps and grids in the order of the page's tree. What can
        /// be tapped stands in brackets.
        /// </summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            // The Shell's page comes first, then each popup in push order, so the last block is
            // the popup on top.
            foreach (var page in new[] { Shell.CurrentPage }.Concat(PopupNavigation.Instance.PopupStack))
            {
                screen.AppendLine(page == Shell.CurrentPage ? "# " + page.Title : "# popup");
                // With realizeItems false, list items are not walked twice: Lines realizes each
                // ItemsView itself and prints one line per item.
                foreach (var element in VisibleTree(page, realizeItems: false))
                {
                    foreach (var line in Lines(element)) screen.AppendLine(line);
                }
            }
            return screen.ToString();
        }

        IEnumerable<string> Lines(Element element)
        {
            switch (element)
            {
                case ItemsView items:
                    foreach (var view in Realize(items))
                    {
                        // E.g. a cell with the labels "1.Name 6a" and "FA: X, 20m" prints "-
                        // 1.Name 6a / FA: X, 20m".
                        var parts = VisibleTree(view).Select(Text).Where(text => !string.IsNullOrEmpty(text));
                        yield return "- " + string.Join(" / ", parts);
                    }
                    break;
                case MapView mapView:
                    foreach (var line in MapLines(mapView)) yield return line;
                    break;
                case DataGridView grid:
                    yield return string.Join(" | ", grid.Columns.Select(column => column.Caption));
                    foreach (var row in grid.ItemsSource ?? new object[0])
                    {
                        // Cells are read by reflection from the row property named by FieldName. A
                        // missing property gives null, which Convert.ToString turns into an empty
                        // cell.
                        yield return string.Join(" | ", grid.Columns.Select(column => Convert.ToString(
                            row.GetType().GetProperty(column.FieldName)?.GetValue(row), CultureInfo.InvariantCulture)));
                    }
                    break;
                default:
                    var text = Text(element);
                    if (!string.IsNullOrEmpty(text)) yield return text;
                    break;
            }
        }

        static string Text(Element element)
        {
            // Brackets mark what Find can tap. An Image without a gesture shows in angle brackets,
            // as a picture only.
            var tappable = TapGesture(element) != null;
            switch (element)
            {
                case Label label:
                    return tappable ? $"[{label.Text}]" : label.Text;
                case Button button:
                    return $"[{button.Text}]";
                case ImageButton imageButton:
                    return $"[{FileOf(imageButton.Source)}]";
                case Image image:
                    return tappable ? $"[{FileOf(image.Source)}]" : $"<{FileOf(image.Source)}>";
                default:
                    return null;
            }
        }

        IEnumerable<string> MapLines(MapView mapView)
        {
            var navigator = mapView.Map.Navigator;
            // A fixed phone size gives the navigator a viewport to read, and lets a centring set
            // before the view had a size take effect.
            navigator.SetSize(ViewWidth, ViewHeight);
            var viewport = navigator.Viewport;
            var (longitude, latitude) = SphericalMercator.ToLonLat(viewport.CenterX, viewport.CenterY);
            // This picks the level whose resolution is nearest the viewport's. E.g. with
            // resolutions 100, 50, 25 and a viewport at 30, level 2 wins (|25−30|=5). Ties keep
            // the lower level, and no resolutions give 0.
            var zoom = Enumerable.Range(0, navigator.Resolutions.Count)
                .OrderBy(level => Math.Abs(navigator.Resolutions[level] - viewport.Resolution)).FirstOrDefault();
            // Five decimals in the invariant culture, so the output is the same on every machine.
            yield return Invariant($"map centre lon {longitude:0.#####}, lat {latitude:0.#####}, zoom {zoom}");
            foreach (var layer in mapView.Map.Layers)
            {
                yield return $"layer {layer.Name}: {Holds(layer)}";
            }
            foreach (var pin in mapView.Pins)
            {
                yield return Invariant($"pin [{pin.Label}] {pin.Type} lat {pin.Position.Latitude:0.#####}, lon {pin.Position.Longitude:0.#####}");
            }
        }

        static string Holds(ILayer layer)
        {
            // Any layer that is not a MemoryLayer, such as the OpenStreetMap tile layer, prints as
            // "tiles".
            if (!(layer is MemoryLayer memory)) return "tiles";
            var parts = new List<string>();
            foreach (var feature in memory.Features)
            {
                if (feature is GeometryFeature geometry)
                {
                    // A line is summed up by its point count and its first and last coordinates,
                    // turned from spherical mercator back to degrees.
                    var points = geometry.Geometry.Coordinates;
                    var (fromLon, fromLat) = SphericalMercator.ToLonLat(points.First().X, points.First().Y);
                    var (toLon, toLat) = SphericalMercator.ToLonLat(points.Last().X, points.Last().Y);
                    parts.Add(Invariant($"line of {points.Length} points from lat {fromLat:0.#####}, lon {fromLon:0.#####} to lat {toLat:0.#####}, lon {toLon:0.#####}"));
                }
                else if (feature is PointFeature point)
                {
                    var (lon, lat) = SphericalMercator.ToLonLat(point.Point.X, point.Point.Y);
                    parts.Add(Invariant($"point lat {lat:0.#####}, lon {lon:0.#####}"));
                    if (memory.Style is LabelStyle label) parts.Add($"label \"{label.GetLabelText(point)}\"");
                }
            }
            // The pen belongs to the layer's style, so it is printed once, after the layer's
            // features.
            if (memory.Style is VectorStyle vector && vector.Line != null)
                parts.Add(Invariant($"pen {ColourName(vector.Line.Color)} width {vector.Line.Width}"));
            return string.Join(", ", parts);
        }

        static string ColourName(MapColor colour)
        {
            // The name is that of a static MapColor property equal to the colour, e.g. "Blue". Any
            // other colour falls back to its ToString.
            var named = typeof(MapColor).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(MapColor) && Equals(p.GetValue(null), colour));
            return named?.Name ?? colour.ToString();
        }

        // The elements of the tree that are visible, each before its children; the items of lists
        // and carousels are realized through their templates.
        IEnumerable<Element> VisibleTree(Element root, bool realizeItems = true)
        {
            // An invisible element hides its whole subtree from both Find and Screen.
            if (root is VisualElement visual && !visual.IsVisible) yield break;
            yield return root;
            var children = root.LogicalChildren.AsEnumerable();
            // Items are built anew on every walk, from the current ItemsSource.
            if (realizeItems && root is ItemsView items) children = children.Concat(Realize(items));
            foreach (var child in children)
            {
                foreach (var element in VisibleTree(child, realizeItems)) yield return element;
            }
        }

        static IEnumerable<View> Realize(ItemsView items)
        {
            foreach (var item in items.ItemsSource ?? new object[0])
            {
                // A DataTemplateSelector picks a template for each item; otherwise the single
                // ItemTemplate is used.
                var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                var view = (View)template.CreateContent();
                // Without this, the template's bindings would not fill in before the view is read.
                view.BindingContext = item;
                yield return view;
            }
        }

        static TapGestureRecognizer TapGesture(Element element) =>
            (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        /// <summary>
        /// A source that is not a FileImageSource gives null, so it never matches a name.
        /// </summary>
        static string FileOf(ImageSource source) => (source as FileImageSource)?.File;

        static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);
    }
}
