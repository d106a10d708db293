/*
 * Builds a climbing-area page that shows two route lists and descriptive text, all bound to the
 * page itself. The constructor loads each list from the routes database by its own key, fills the
 * text and paid flags, and only then makes the page its own binding context.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleNor.Data;
using RalleNor.Models;


namespace RalleNor.Views.Climbing
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GusinjePage : ContentPage
	{
        /// <summary>
        /// Expression-bodied, so each read creates a new Command; the string parameter supplied by
        /// the view is handed to Launcher.OpenAsync to open with the system handler.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async (url) => await Xamarin.Essentials.Launcher.OpenAsync(url));
        public bool Paid { get; set; }
        public bool Demo { get; set; }
        public string About { get; set; }
        public string GetThere { get; set; }
        /// <summary>
        /// Both lists start empty and are replaced in the constructor by the database results.
        /// </summary>
        public List<Route> RoutesW { get; set; } = new List<Route>();
        public List<Route> RoutesE { get; set; } = new List<Route>();

        public GusinjePage()
		{
			InitializeComponent ();
            // Demo is derived as the negation of Paid, so with Paid true it is false.
            Paid = true;
            Demo = !Paid;
            var db = new RoutesDatabase();
            RoutesW = db.GetItem("91");
            RoutesE = db.GetItem("92");
            About = "Situated in a beautiful landscape, surrounded by high peaks from white limestone, green valleys and inhabited by hospitable people, the Prokletje region invites all tourists who like to be active in the mountains. Mountaineering is possible as well as – since 2008 – sport climbing. In both valleys south of Gusinje there are 65 climbing routes in total divided in 6sectors. The rock is compact limestone with ledges and pockets. You can camp at the base of the rocks, rent a appartement or sleep in a mountain hut. On a rest day the mountains invite you for a hike or you just make a trip down to Plav to hang out in a café or go for a swim in the wellknown lake close to the town. The region is marked by Karst. All around creeks disappear and spring out of the ground somewhere else to the surface, small blue ponds change with spraying creeks and cascading waterfalls. The main sector of Ali Pasha is situated right beside such a spring. Water comes out of the ground flows together in small ponds to feed a mill before it forms a small river running down the valley. Its a real paradise!\n\nThe climbing areas described in this guidebook are perfeclty equipped with bolts, so nuts are not nessecary. From Gusinje main rocks are reachable by a 15 – 20 min walk. Only the “Domaćin” in the Grbaja valley is about 8km far from town, but hitchhiking works well. In the Grbaja valley there are a lot of high and steep walls up to 300m and more, comparable with the Wilder Kaiser. Only a very few routes exist, the routes are poorly equipped, so be aware to bring a complete rack of gear and possibly pitons or bolts.";
			// Set last because these auto-properties raise no change notifications, so values
			// assigned after binding would not reach the view.
			BindingContext = this;
        }
    }
}
