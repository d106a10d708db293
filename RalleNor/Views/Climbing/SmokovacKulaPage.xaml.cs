/*
 * Code-behind for a Xamarin.Forms page that loads its compiled XAML layout and makes the page
 * itself the source for that layout's bindings.
 */
namespace RalleNor.Views.Climbing
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Mapsui.UI.Forms;
    using Mapsui.Utilities;
    using Mapsui.Layers;
    using Mapsui.Styles;
    using Mapsui;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public            partial class SmokovacKulaPage : ContentPage
    {
        public SmokovacKulaPage()
        {
            // Creates the elements declared in the page's XAML, which the XamlCompilation
            // attribute has compiled at build time.
            InitializeComponent();
            // Allows DataBinding to methods in .xaml.cs file
            BindingContext = this;
        }
    }
}
