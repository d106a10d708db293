// Stand-in for Mapsui.Forms' Callout and CalloutType (no registry serves Mapsui.Forms).
using System;
using Xamarin.Forms;

namespace Mapsui.UI.Forms
{
    public enum CalloutType
    {
        Single,
        Detail,
        Custom,
    }

    public class Callout
    {
        public Point Anchor { get; set; }

        public double ArrowHeight { get; set; }

        public double RectRadius { get; set; }

        public string Subtitle { get; set; }

        public double SubtitleFontSize { get; set; }

        public CalloutType Type { get; set; }

        public event EventHandler CalloutClicked;

        /// <summary>
        /// Raises CalloutClicked, as a tap on the callout does; called by whatever hosts the map.
        /// </summary>
        public void SendCalloutClicked()
        {
            CalloutClicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
