/*
 * Serves as a menu of climbing areas in which each tap handler constructs a new destination page
 * and pushes it onto the navigation stack, so going back returns to this menu. The handlers share
 * no state, and because every tap builds a fresh page, no data carries over from an earlier visit.
 */
using RalleNor.ViewModels;
using RalleNor.Views.Climbing;
using System;
using Xamarin.Forms;

namespace RalleNor.Views
{
    public partial class ClimbingPage : ContentPage
    {
        public ClimbingPage()
        {
            // Loads the views declared in this page's XAML.
            InitializeComponent();
        }

        /// <summary>
        /// An event handler has to be async void to await the push; PushAsync needs this page to be
        /// hosted inside a NavigationPage.
        /// </summary>
        async void OnTappedSmokovac(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SmokovacPage());
        }

        async void OnTappedCijevna(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaPage());
        }

        async void OnTappedSkaljari(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SkaljariPage());
        }

        async void OnTappedZupci(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new ZupciPage());
        }

        async void OnTappedBar(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new BarPage());
        }

        async void OnTappedKolasin(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new KolasinPage());
        }

        async void OnTappedTivat(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new TivatPage());
        }

        async void OnTappedGusinje(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new GusinjePage());
        }

        async void OnTappedPiva(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new PivaPage());
        }

        async void OnTappedNjegusi(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new NjegusiPage());
        }

        async void OnTappedPirlitor(object sender, EventArgs args)
        {
            // Adding an area means adding a handler of this same shape, with the matching page
            // type.
            await Navigation.PushAsync(new PirlitorPage());
        }
    }
}
