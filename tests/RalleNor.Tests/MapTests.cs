/*
 * Checks the map-building helpers directly, without starting the app: a line layer from Utils, a
 * label layer whose point is stored in spherical Mercator, and the sample OpenStreetMap map.
 * Positions are turned back with SphericalMercator.ToLonLat and compared to six decimal places,
 * since the layers hold projected values.
 */
using System.Linq;
using Mapsui;
using Mapsui.Layers;
using Mapsui.Nts;
using Mapsui.Projections;
using Mapsui.Samples.Common.Maps.Demo;
using Mapsui.Styles;
using Mapsui.Tiling.Layers;
using NetTopologySuite.Geometries;
using RalleNor.Models;
using Xunit;

namespace RalleNor.Tests
{
    public class MapTests
    {
        [Fact]
        public void LineStringLayerIsNamedAndDrawnWithTheNamedPen()
        {
            var line = new LineString(new[] { new Coordinate(1, 2), new Coordinate(3, 4) });

            var layer = (MemoryLayer)Utils.CreateLineStringLayer(line, "path", "Blue", 4);

            Assert.Equal("path", layer.Name);
            // Assert.Same requires the feature to hold this very LineString instance.
            Assert.Same(line, ((GeometryFeature)layer.Features.Single()).Geometry);
            // The pen is the Line of the layer's VectorStyle; the colour name "Blue" must resolve
            // to Color.Blue.
            var pen = ((VectorStyle)layer.Style).Line;
            Assert.Equal(Color.Blue, pen.Color);
            Assert.Equal(4, pen.Width);
        }

        [Fact]
        public void LabelLayerHoldsLabelledPointWhereLatitudeAndLongitudePutIt()
        {
            // The arguments give latitude before longitude, the reverse of the order ToLonLat
            // returns.
            var layer = (MemoryLayer)Utils.CreateLabelLayer("layerLabelE", "Sector E", 42.48412, 19.30968);

            Assert.Equal("layerLabelE", layer.Name);
            var point = (PointFeature)layer.Features.Single();
            var (longitude, latitude) = SphericalMercator.ToLonLat(point.Point.X, point.Point.Y);
            Assert.Equal(19.30968, longitude, 6);
            Assert.Equal(42.48412, latitude, 6);
            Assert.Equal("Sector E", ((LabelStyle)layer.Style).GetLabelText(point));
        }

        [Fact]
        public void OsmMapIsCentredAtTheZoomLevelsResolutionOnceItHasASize()
        {
            var map = OsmSample.CreateMap(new MPoint(19.2, 42.5), 8);
            // The viewport is centred and given its resolution only once it has a size, so SetSize
            // must come before the checks.
            map.Navigator.SetSize(360, 640);

            var tiles = (TileLayer)map.Layers.Single();
            Assert.Equal("OpenStreetMap", tiles.Name);
            var viewport = map.Navigator.Viewport;
            var (longitude, latitude) = SphericalMercator.ToLonLat(viewport.CenterX, viewport.CenterY);
            Assert.Equal(19.2, longitude, 6);
            Assert.Equal(42.5, latitude, 6);
            // Zoom 8 indexes the tile schema's resolutions, so the viewport must use exactly that
            // level's units per pixel.
            Assert.Equal(tiles.TileSource.Schema.Resolutions[8].UnitsPerPixel, viewport.Resolution);
        }
    }
}
