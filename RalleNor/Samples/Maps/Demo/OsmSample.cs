using Mapsui.Extensions;
using Mapsui.Projections;
using Mapsui.Tiling;

namespace Mapsui.Samples.Common.Maps.Demo
{
    public static class OsmSample
    {
        /// <summary>
        /// A map with the OpenStreetMap tile layer, centred on center (longitude, latitude) at the
        /// tile schema's resolution for this zoom level, applied once the view has a size.
        /// </summary>
        public static Map CreateMap(MPoint center, int zoom)
        {
            var map = new Map();
            var tileLayer = OpenStreetMap.CreateTileLayer();
            map.Layers.Add(tileLayer);
            var centre = SphericalMercator.FromLonLat(center.X, center.Y).ToMPoint();
            map.Navigator.CenterOnAndZoomTo(centre, tileLayer.TileSource.Schema.Resolutions[zoom].UnitsPerPixel);
            return map;
        }
    }
}
