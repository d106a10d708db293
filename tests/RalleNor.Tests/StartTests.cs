/*
 * Checks the first start: the constructor closes popups left by earlier tests and the test deletes
 * the stored preferences. A new Phone then shows the four shell tabs with the welcome popup over
 * Home, while a second Phone, created after Close, opens straight on Home.
 */
using System.Linq;
using Demo.Pages;
using RalleNor.Host;
using RalleNor.Views;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace RalleNor.Tests
{
    [Collection("Phone")]
    public class StartTests
    {
        readonly PhoneFixture fixture;

        public StartTests(PhoneFixture fixture)
        {
            this.fixture = fixture;
            PhoneFixture.ClosePopups();
        }

        [Fact]
        public void StartShowsHomeWithTheWelcomePopupOnTheFirstStartOnly()
        {
            fixture.ForgetPreferences();

            var phone = new Phone();

            Assert.Equal(new[] { "Home", "Crags", "Routes", "About" }, phone.Shell.Items.Select(item => item.Title));
            Assert.IsType<HomePage>(phone.Shell.CurrentPage);
            Assert.IsType<WelcomePopupPage>(phone.Top);
            Assert.True(phone.Tap("Close"));
            Assert.Empty(PopupNavigation.Instance.PopupStack);

            var next = new Phone();

            Assert.IsType<HomePage>(next.Top);
        }
    }
}
