using mellevan.web.shared.navigation.models;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static mellevan.web.shared.Tests.MenuFixture;

namespace mellevan.web.shared.Tests
{
    public class NavigationServiceTests
    {
        [Fact]
        public async Task MenuHoldsTheUsersSectionsWithTranslatedNamesAndLinks()
        {
            var menu = await MenuAsync("CanUseWebClient,UserIsInAdminRole,HasClaimsAreaEnabled,HasDepotAccess,SystemIsJobEnabled,IsQuotesEnabled,HasQuotesAccess");

            Assert.Equal(new[] { "crm", "jobs", "quotes", "config config-system", "config config-misc", "config config-crm", "config config-clientPortals" }, ClassNames(menu));
            Assert.Equal("page.shared.nav.crm.parentMenuLabel (fr-FR)", menu[0].Name);
            Assert.Equal(new[] { "old/Depot/Index" }, Links(menu[0].Children));
            Assert.Equal("page.shared.nav.crm.depotLabel (fr-FR)", menu[0].Children[0].Name);
            Assert.Equal(new[] { "new/Job/Search", "new/Job/RecurrenceSearch" }, Links(menu[1].Children));
            Assert.Equal(new[] { "old/Quote/Index" }, Links(menu[2].Children));
        }

        [Theory]
        [InlineData("CanManageProgramTypes,CanManageUnitTypes", new[] { "old/ScheduledProgramType/Index", "old/ScheduledUnitType/Index" })]
        [InlineData("", new string[0])]
        public async Task ScheduledConfigurationHoldsTheSchedulingConfigurationPages(string manageFlags, string[] expectedLinks)
        {
            var links = await LinksAsync("CanUseWebClient,UserIsInAdminRole,HasSchedulingEnabled,HasSchedulesEnabled,CanReadScheduledPrograms,CanReadScheduledTemplates,CanReadScheduledUnits," + manageFlags, "config config-scheduled");

            Assert.Equal(expectedLinks, links);
        }
    }
}
