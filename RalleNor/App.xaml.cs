/*
 * Creates the app, then sets a new AppShell as its main page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleNor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new AppShell();
        }
    }
}
