// Stand-in for Mapsui.Forms' Pin, Position and PinType (no registry serves Mapsui.Forms).
namespace Mapsui.UI.Forms
{
    public enum PinType
    {
        Pin,
        Icon,
        Svg,
    }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    /// <summary>
    /// These are plain properties, unlike those of Mapsui's bindable Pin, so a change raises no
    /// property notice.
    /// </summary>
    public class Pin
    {
        public PinType Type { get; set; }

        public string Label { get; set; }

        public Position Position { get; set; }

        public byte[] Icon { get; set; }

        public float Scale { get; set; } = 1f;

        public Callout Callout { get; } = new Callout();
    }
}
