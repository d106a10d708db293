/*
 * Page that is its own binding context, exposing a command that opens a given URL string with the
 * system launcher.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using System.Windows.Input;

namespace RalleNor.Views.Climbing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MakPage : ContentPage
    {
        /// <summary>
        /// Each read builds a new Command instance.
        /// </summary>
        public ICommand TapCommand => new Command<string>(async (string url) => await Launcher.OpenAsync(url));
        public MakPage()
        {
            InitializeComponent();
            // Set after InitializeComponent so bindings resolve TapCommand on this page.
            BindingContext = this;
        }
    }
}
