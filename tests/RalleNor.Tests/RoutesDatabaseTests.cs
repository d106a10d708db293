/*
 * Reads PhoneFixture's six-route database: GetItem("15") gives its single route, "12" matches
 * none, and List returns every route in insertion order.
 */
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
    }
}
