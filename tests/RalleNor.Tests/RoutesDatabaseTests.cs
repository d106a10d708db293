using System.Linq;
using RalleNor.Data;
using Xunit;

namespace RalleNor.Tests
{
    [Collection("Phone")]
    public class RoutesDatabaseTests
    {
        [Fact]
        public void GetItemGivesOneSectorsRoutesAndListGivesAll()
        {
            var database = new RoutesDatabase();

            Assert.Equal(new[] { "1.Smoki E route" }, database.GetItem("15").Select(route => route.Name));
            Assert.Empty(database.GetItem("12"));
            Assert.Equal(PhoneFixture.Routes.Select(route => route.Name), database.List().Select(route => route.Name));
        }

        [Fact]
        public void RouteListsShowNameAndGradeThenTheRest()
        {
            var routes = new RoutesDatabase().List();

            Assert.Equal("1.Smoki E route 7a", routes[1].FullText);
            Assert.Equal("FA: Ana, 25m, 10 quickdraws", routes[1].Detail);
            Assert.Equal("", routes[0].Detail);
        }
    }
}
