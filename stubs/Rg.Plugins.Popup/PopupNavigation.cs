// Stand-in for Rg.Plugins.Popup's PopupNavigation (no registry serves Rg.Plugins.Popup): a stack
// of popups above the app's pages.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        /// <summary>
        /// Animate is ignored here; Rg.Plugins.Popup plays the page's animation when it is true.
        /// </summary>
        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            popupStack.Add(page);
            await page.AppearingAnimationEndAsync();
        }

        public async Task PopAsync(bool animate = true)
        {
            var page = popupStack[popupStack.Count - 1];
            await page.DisappearingAnimationBeginAsync();
            popupStack.Remove(page);
        }
    }
}
