/*
 * Popup page with no data of its own that closes by popping itself, with animation, from the
 * shared popup navigation stack.
 */
using System;
using System.Threading.Tasks;

using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Demo.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WelcomePopupPage : PopupPage
	{
		public WelcomePopupPage()
		{
			InitializeComponent();
		}

		private async void OnClose(object sender, EventArgs e)
		{
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

		/// <summary>
		/// Runs after the built-in appearing animation ends, taking the content's opacity to 1.
		/// </summary>
		protected override Task OnAppearingAnimationEndAsync()
		{
			return Content.FadeTo(1);
		}

		protected override Task OnDisappearingAnimationBeginAsync()
		{
			return Content.FadeTo(1);
		}
	}
}
