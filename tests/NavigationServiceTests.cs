/*
 * Tests the menu service through the fixture. It covers which sections and links appear, their
 * localised names and tags, search filtering, flattening, the password reset section, tag lookup,
 * query matching, parent lookup and argument checks. Each test builds a fresh NavigationService
 * with the fixture's language service, so texts follow the "(fr-FR)" pattern.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.navigation.models;
using System;
using System.Collections.Generic;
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

            // User sections come first, then configuration sections. The four configuration
            // sections here are the ones the admin role gives alone.
            Assert.Equal(new[] { "crm", "jobs", "quotes", "config config-system", "config config-misc", "config config-crm", "config config-clientPortals" }, ClassNames(menu));
            Assert.Equal("page.shared.nav.crm.parentMenuLabel (fr-FR)", menu[0].Name);
            // The crm section holds only the depot link because HasDepotAccess is the only crm
            // entry flag set.
            Assert.Equal(new[] { "old/Depot/Index" }, Links(menu[0].Children));
            Assert.Equal("page.shared.nav.crm.depotLabel (fr-FR)", menu[0].Children[0].Name);
            // Job links use the new base, while the crm and quote links use the old one.
            Assert.Equal(new[] { "new/Job/Search", "new/Job/RecurrenceSearch" }, Links(menu[1].Children));
            // Tags are the language service's texts for the entry's areas, here Jobs then JobsV2.
            Assert.Equal(new[] { "Jobs area (fr-FR)", "JobsV2 area (fr-FR)" }, menu[1].Children[0].Tags);
            Assert.Equal(new[] { "old/Quote/Index" }, Links(menu[2].Children));
        }

        [Fact]
        public async Task MenuFromConfigAndClaimsTakesThePermissionServicesModel()
        {
            var userPermissionService = new TestUserPermissionService { Permissions = Permissions("CanUseWebClient,SystemIsJobEnabled") };
            var webUserId = Guid.NewGuid();
            userPermissionService.PermissionsByWebUser[webUserId] = Permissions("IsPlanner");
            var navigationService = Service(userPermissionService);

            // Passing the service's own Config and Identity makes it return the flag model, which
            // yields only the jobs section.
            var menu = await navigationService.GetNavigationItemsBySearchQueryAsync(Culture, userPermissionService.Config, null, OldWebsiteUrl, NewWebsiteUrl, userPermissionService.Identity);

            Assert.Equal(new[] { "jobs" }, ClassNames(menu));
            // The web-user overload hands back the model instance itself.
            Assert.Same(userPermissionService.PermissionsByWebUser[webUserId], await navigationService.GetUserPermissionsAsync(webUserId));
        }

        [Fact]
        public async Task SearchKeepsEntriesHoldingEveryWordInTheirNameOrTags()
        {
            const string flags = "CanUseWebClient,SystemIsJobEnabled,IsPlanner,IsInvoicingModuleEnabled,HasInvoicingAccess";

            // Matching ignores case and needs both words. Flattened, each entry is judged alone,
            // and two job links hold both words.
            Assert.Equal(new[] { "new/Job/Search", "new/Job/RecurrenceSearch" }, Links(await MenuAsync(flags, "JOB Search", flattenList: true)));

            // In tree form a section stays only if it matches itself, and then it keeps all its
            // entries. "job" is in the jobs section's name, so its three entries stay and the
            // invoicing section goes.
            var sections = await MenuAsync(flags, "job");
            Assert.Equal(new[] { "jobs" }, ClassNames(sections));
            Assert.Equal(3, sections[0].Children.Count);
            // "search" is in entries but in no section, so the tree comes back empty.
            Assert.Empty(await MenuAsync(flags, "search"));
        }

        /// <summary>
        /// With parents kept, the jobs section appears as an item with an empty Url. It is placed
        /// by sort order between the second and third links rather than at the start.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { "new/Job/Scheduler", "new/Job/Search", "", "new/Job/RecurrenceSearch" })]
        [InlineData(false, new[] { "new/Job/Scheduler", "new/Job/Search", "new/Job/RecurrenceSearch" })]
        public async Task FlattenedMenuIsOneListBySortOrder(bool getParentNavigationItems, string[] expectedLinks)
        {
            var menu = await Service().GetNavigationItemsBySearchQueryAsync(Permissions("CanUseWebClient,SystemIsJobEnabled,IsPlanner"), Culture, null, OldWebsiteUrl, NewWebsiteUrl, flattenList: true, getParentNavigationItems: getParentNavigationItems);

            Assert.Equal(expectedLinks, Links(menu));
            Assert.All(menu, navigationItemModel => Assert.Null(navigationItemModel.Children));
        }

        [Theory]
        [InlineData("IsPasswordResetRole,CanUseWebClient,SystemIsJobEnabled", "page.shared.nav.user.userManagement.parentMenuLabel (fr-FR),page.shared.nav.job.parentMenuLabel (fr-FR)")]
        [InlineData("IsPasswordResetRole,SystemIsJobEnabled", "page.shared.nav.user.userManagement.parentMenuLabel (fr-FR)")]
        public async Task PasswordResetSectionComesFirstEvenWithoutWebClient(string flags, string expectedNames)
        {
            var menu = await MenuAsync(flags);

            // The password reset section leads. Without CanUseWebClient the jobs section drops
            // out, even though SectionTests shows SystemIsJobEnabled alone builds it, so the web
            // client flag is applied here and not by the section builder.
            Assert.Equal(List(expectedNames), menu.Select(navigationItemModel => navigationItemModel.Name));
            Assert.Equal(new[] { "old/PasswordReset/Index" }, Links(menu[0].Children));
        }

        [Fact]
        public async Task TagsAreTheLocalisedAreaNamesInOrder()
        {
            var navigationService = Service();
            await navigationService.GetUserNavigationItemsByApplicationAndRelativePathAsync(Permissions(""), Culture, OldWebsiteUrl, NewWebsiteUrl);

            // Order and duplicates are kept, and None gets a text too.
            Assert.Equal(new[] { "Jobs area (fr-FR)", "None area (fr-FR)", "Jobs area (fr-FR)" }, await navigationService.GetTagsAsync(ApplicationArea.Jobs, ApplicationArea.None, ApplicationArea.Jobs));
            // A null params array gives null, not an empty list.
            Assert.Null(await navigationService.GetTagsAsync(null));
        }

        [Theory]
        [InlineData("JOB SearchLabel", false, true)]
        [InlineData("searchlabel jobsv2", false, true)]
        [InlineData("job planner", false, false)]
        [InlineData("job", true, true)]
        [InlineData("area", true, false)]
        public async Task MatchesSearchQueryNeedsEveryWordInTheNameOrATag(string searchQuery, bool section, bool expected)
        {
            var navigationService = Service();
            // With only SystemIsJobEnabled, the builder gives the single jobs section; Single
            // would throw on any other count.
            var jobs = (await navigationService.GetUserNavigationItemsByApplicationAndRelativePathAsync(Permissions("SystemIsJobEnabled"), Culture, OldWebsiteUrl, NewWebsiteUrl)).Single();

            // Rows: "JOB SearchLabel" hits the first entry's name despite the case. "searchlabel
            // jobsv2" splits its words between the name and the JobsV2 tag. "planner" is in
            // neither. The section's name holds "job", but nothing of it holds "area".
            Assert.Equal(expected, navigationService.MatchesSearchQuery(searchQuery, section ? jobs : jobs.Children[0]));
        }

        [Fact]
        public async Task ParentIsTheFirstSectionOfTheAreaWithEntries()
        {
            var navigationService = Service();
            var menu = await navigationService.GetNavigationItemsBySearchQueryAsync(Permissions("CanUseWebClient,UserIsInAdminRole,SystemIsJobEnabled,UserJobConfigurationAccess"), Culture, null, OldWebsiteUrl, NewWebsiteUrl);
            // An empty Jobs section put first must be passed over by the parent lookup.
            menu.Insert(0, new NavigationItemModel { ApplicationArea = ApplicationArea.Jobs, Children = new List<NavigationItemModel>() });

            Assert.Equal("jobs", (await navigationService.GetParentNavigationItemModelAsync(ApplicationArea.Jobs, menu)).ClassName);
            Assert.True(await navigationService.HasParentNavigationItemModelAsync(ApplicationArea.Jobs, menu));
            // No Invoicing section exists for these flags.
            Assert.False(await navigationService.HasParentNavigationItemModelAsync(ApplicationArea.Invoicing, menu));
        }

        [Theory]
        [InlineData("userPermissions")]
        [InlineData("oldWebsiteUrl")]
        [InlineData("newWebsiteUrl")]
        public async Task SectionsNeedPermissionsAndBothWebsiteUrls(string missing)
        {
            var navigationService = Service();
            // Exactly one argument is null per row, and the thrown ParamName must name it for both
            // builders.
            var userPermissions = missing == "userPermissions" ? null : Permissions("");
            var oldWebsiteUrl = missing == "oldWebsiteUrl" ? null : OldWebsiteUrl;
            var newWebsiteUrl = missing == "newWebsiteUrl" ? null : NewWebsiteUrl;

            Assert.Equal(missing, (await Assert.ThrowsAsync<ArgumentNullException>(() => navigationService.GetUserNavigationItemsByApplicationAndRelativePathAsync(userPermissions, Culture, oldWebsiteUrl, newWebsiteUrl))).ParamName);
            Assert.Equal(missing, (await Assert.ThrowsAsync<ArgumentNullException>(() => navigationService.GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(userPermissions, Culture, oldWebsiteUrl, newWebsiteUrl))).ParamName);
        }
    }
}
