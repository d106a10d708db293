/*
 * Page for one crag that loads its routes, sets its description and binds to itself.
 */
using RalleNor.Data;
using RalleNor.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaDarkSidePage : ContentPage
    {
        public string About { get; set; }
        public string GetThere { get; set; }
        public List<Route> Routes { get; set; } = new List<Route>();
        public CijevnaDarkSidePage()
        {
            InitializeComponent();

            RoutesDatabase db = new RoutesDatabase();
            // Replaces the initializer's empty list with the routes stored under key "24".
            Routes = db.GetItem("24");

            About = "This is the newest crag in Montenegro bolted in November 2022. The rock in north facing. The topo is in progress.";
            // Set last: these properties raise no change notifications, so bindings see only
            // values assigned before.
            BindingContext = this;
        }
    }
}
