/*
 * Code-behind for a page whose bindings read from a new view model, with four tap handlers that
 * each push their own page onto the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleNor.ViewModels;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmokovacPage : ContentPage
    {
        private string about;
        public SmokovacPage()
        {
            InitializeComponent();
            // Bindings without their own source resolve against this view model, not against the
            // page's About property.
            BindingContext = new SmokovacViewModel();
        }

        /// <summary>
        /// The setter raises "About" so bindings on this page refresh; the getter returns null
        /// until first set.
        /// </summary>
        public string About
        {
            set
            {
                about = value;
                OnPropertyChanged("About");
            }
            get
            {
                return about;
            }
        }

        /// <summary>
        /// Each tap builds a fresh page instance, so repeated taps push repeated pages.
        /// </summary>
        async private void OnSmokiTapped(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SmokovacSmokiPage());
        }

        async private void OnWanderwallTapped(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SmokovacWanderwallPage());
        }

        async private void OnTitogradTapped(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SmokovacTitogradPage());
        }

        async private void OnKulaTapped(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SmokovacKulaPage());
        }
    }
}
