// Stand-in for Rg.Plugins.Popup's PopupPage (no registry serves Rg.Plugins.Popup). Nothing is
// drawn or animated: the page keeps its settings and exposes the hooks that PopupNavigation runs.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Enums")]

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool HasSystemPadding { get; set; } = true;

        public ScaleAnimation Animation { get; set; }

        protected virtual Task OnAppearingAnimationEndAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnDisappearingAnimationBeginAsync()
        {
            return Task.CompletedTask;
        }

        internal Task AppearingAnimationEndAsync() => OnAppearingAnimationEndAsync();

        internal Task DisappearingAnimationBeginAsync() => OnDisappearingAnimationBeginAsync();
    }
}
