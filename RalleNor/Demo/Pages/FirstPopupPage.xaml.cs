/*
 * Popup page that displays an image address passed in by its caller, binds its XAML to itself, and
 * closes by animating itself off the popup stack.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Demo.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FirstPopupPage : PopupPage
	{
		public string image_url { get; set; }

		public FirstPopupPage(string image)
		{
			// Set before BindingContext, because this plain property raises no change notification
			// for the bindings to pick up later.
			image_url = image;

			InitializeComponent();

			BindingContext = this;
		}
		private async void OnClose(object sender, EventArgs e)
		{
			await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
		}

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
