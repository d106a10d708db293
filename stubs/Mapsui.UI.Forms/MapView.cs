// Stand-in for Mapsui.Forms' MapView (no registry serves Mapsui.Forms). It draws nothing: it keeps
// the map, pins and location settings that the pages give it.
using System.Collections.ObjectModel;
using Mapsui.Layers;
using Xamarin.Forms;

namespace Mapsui.UI.Forms
{
    public class MapView : View
    {
        public MapView()
        {
            MyLocationLayer = new MyLocationLayer(Map);
        }

        public Map Map { get; set; } = new Map();

        public ObservableCollection<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public MyLocationLayer MyLocationLayer { get; }

        public bool MyLocationEnabled { get; set; }

        public bool UseDoubleTap { get; set; }
    }
}
