/*
 * Tests page logic without tapping: RoutesPage drops the number and dot before route names and
 * names known sector codes, leaving "99" and "No number" unchanged. OnClick on three map pages
 * returns false for a sender that is not a MapView, including null.
 */
using System;
using System.Linq;
using RalleNor.Views;
using RalleNor.Views.Climbing;
using Xamarin.Forms;
using Xunit;

namespace RalleNor.Tests
{
    [Collection("Phone")]
    public class RulesTests
    {
        [Fact]
        public void RoutesPageDropsTheNumberPrefixAndNamesKnownSectors()
        {
            // Start runs only for its setup; the Phone it returns is not used.
            PhoneFixture.Start();

            var routes = new RoutesPage().Routes;

            Assert.Equal(new[] { "Smoki A route", "Smoki E route", "Les mille route", "We love ka route", "Mr. X", "No number" },
                routes.Select(route => route.Name));
            Assert.Equal(new[] { "Smokovac - Smoki - A sector", "Smokovac - Smoki - E sector", "Cijevna - Lovka - Les Mille...",
                "Cijevna - Lovka - We Love Ka", "Škaljari - Boneyard", "99" }, routes.Select(route => route.Sector));
        }

        [Fact]
        public void MapCallbackLeavesASenderThatIsNotAMapViewAlone()
        {
            PhoneFixture.Start();
            var sender = new Label();

            Assert.False(new HomePage().OnClick(sender, EventArgs.Empty));
            Assert.False(new SmokovacSmokiPage().OnClick(sender, EventArgs.Empty));
            Assert.False(new CijevnaLovkaPage().OnClick(null, EventArgs.Empty));
            // The Label's BindingContext stays null, so OnClick set nothing on it.
            Assert.Null(sender.BindingContext);
        }
    }
}
