using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapMainPage : ContentPage
    {
        /// <summary>
        /// Every "Explore map" pushes this page with its own OnClick, which sets up the map on
        /// the MapView handed to it here.
        /// </summary>
        public MapMainPage(Func<object, EventArgs, bool> onClick)
        {
            InitializeComponent();
            onClick(mapView, EventArgs.Empty);
        }
    }
}
