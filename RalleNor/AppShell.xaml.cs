/*
 * Application shell whose constructor loads its layout and navigation from paired XAML markup.
 */
using RalleNor.Views;
using Xamarin.Forms;

namespace RalleNor
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
