using Mapsui.Extensions;
using Mapsui.Layers;
using Mapsui.Nts;
using Mapsui.Projections;
using Mapsui.Styles;
using NetTopologySuite.Geometries;

namespace RalleNor.Models
{
    /// <summary>
    /// Builds the map layers that the crag maps add on top of the tile layer.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// A layer holding one line, already in spherical mercator, drawn with a pen of the named
        /// colour ("Blue", "Yellow") and width.
        /// </summary>
        public static ILayer CreateLineStringLayer(LineString lineString, string name, string colour, int width)
        {
            return new MemoryLayer(name)
            {
                Features = new[] { new GeometryFeature(lineString) },
                Style = new VectorStyle { Line = new Pen(Color.FromString(colour), width) },
            };
        }

        /// <summary>
        /// A layer holding one point at this latitude and longitude, projected to spherical
        /// mercator like the lines, labelled with the text.
        /// </summary>
        public static ILayer CreateLabelLayer(string layerName, string text, double latitude, double longitude)
        {
            var point = SphericalMercator.FromLonLat(longitude, latitude).ToMPoint();
            return new MemoryLayer(layerName)
            {
                Features = new[] { new PointFeature(point) },
                Style = new LabelStyle { Text = text },
            };
        }
    }
}
