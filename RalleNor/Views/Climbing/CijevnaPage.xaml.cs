/*
 * Loads the compiled XAML layout, binds it to a new CijevnaViewModel, and pushes one of five
 * detail pages onto the navigation stack when its tap handler fires.
 */
using RalleNor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CijevnaPage : ContentPage
    {
        public CijevnaPage()
        {
            InitializeComponent();
            // Set after InitializeComponent so the elements built from XAML inherit this context.
            BindingContext = new CijevnaViewModel();
        }

        /// <summary>
        /// Each of these handlers is async void to fit the event signature and creates a fresh page
        /// on every tap.
        /// </summary>
        private async void OnCijevnaMainTapped(object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaMainPage());
        }

        private async void OnDarkSideTapped(object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaDarkSidePage());
        }

        private async void OnLovkaTapped(object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaLovkaPage());
        }

        private async void OnJungleTapped(object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaJunglePage());
        }

        private async void OnTwilightTapped(object sender, System.EventArgs args)
        {
            await Navigation.PushAsync(new CijevnaTwilightPage());
        }
    }
}
