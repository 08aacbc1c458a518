/*
 * Checks which sections and links the builders produce for chosen permission flags. Section tests
 * call the user and configuration builders directly. Link tests go through the fixture's search
 * call, so they add CanUseWebClient to their flags. Expected lists are comma-separated strings
 * split by the fixture, with "" meaning none, and they are compared in order, so they also fix the
 * order of sections and links.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static mellevan.web.shared.Tests.MenuFixture;

namespace mellevan.web.shared.Tests
{
    public class SectionTests
    {
        /// <summary>
        /// Rows: "*" gives all eleven work sections in this order. Jobs and flows each need one
        /// flag, and reporting comes with either IsReportingFeatureEnabled or HasMapsAccess alone.
        /// Crm, resources, assets, sales, invoicing, ta and quotes need both flags of their row,
        /// and either flag alone gives no section. Scheduled also needs CanReadScheduledUnits on
        /// top of its two flags.
        /// </summary>
        [Theory]
        [InlineData("*", "crm,jobs,flows,resources,reporting,assets,sales,invoicing,ta,quotes,scheduled")]
        [InlineData("HasClaimsAreaEnabled,HasDepotAccess", "crm")]
        [InlineData("HasClaimsAreaEnabled", "")]
        [InlineData("SystemIsJobEnabled", "jobs")]
        [InlineData("IsFlowsAreaEnabled", "flows")]
        [InlineData("IsDocStoreFeatureEnabled,HasDocStoreAccess", "resources")]
        [InlineData("IsDocStoreFeatureEnabled", "")]
        [InlineData("IsReportingFeatureEnabled", "reporting")]
        [InlineData("HasMapsAccess", "reporting")]
        [InlineData("IsAssetsAndPartsFeatureEnabled,HasPartsAccess", "assets")]
        [InlineData("IsAssetsAndPartsFeatureEnabled", "")]
        [InlineData("IsSalesReturnsEnabled,HasOrdersAccess", "sales")]
        [InlineData("IsSalesReturnsEnabled", "")]
        [InlineData("IsInvoicingModuleEnabled,HasInvoicingAccess", "invoicing")]
        [InlineData("IsInvoicingModuleEnabled", "")]
        [InlineData("IsTimeAndAttendanceEnabled,HasTimeAndAttendanceAccess", "ta")]
        [InlineData("HasTimeAndAttendanceAccess", "")]
        [InlineData("IsQuotesEnabled,HasQuotesAccess", "quotes")]
        [InlineData("HasQuotesAccess", "")]
        [InlineData("IsSchedulingEnabled,HasSchedulesAccess,CanReadScheduledUnits", "scheduled")]
        [InlineData("IsSchedulingEnabled,HasSchedulesAccess", "")]
        public async Task WorkSectionsAppearOnlyUnderTheirFlags(string flags, string expectedClassNames)
        {
            // The builder is called directly, so CanUseWebClient is not needed here.
            var sections = await Service().GetUserNavigationItemsByApplicationAndRelativePathAsync(Permissions(flags), Culture, OldWebsiteUrl, NewWebsiteUrl);

            Assert.Equal(List(expectedClassNames), ClassNames(sections));
        }

        [Fact]
        public async Task ConfigurationIsForAdminsOnly()
        {
            var userPermissions = Permissions("*");
            // Every flag except the admin role still gives no configuration section.
            userPermissions.UserIsInAdminRole = false;

            Assert.Empty(await Service().GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(userPermissions, Culture, OldWebsiteUrl, NewWebsiteUrl));
        }

        /// <summary>
        /// Rows: every flag gives thirteen sections. The admin role alone gives system, misc, crm
        /// and clientPortals, which appear in every row. Each further section follows from its own
        /// flags.
        /// </summary>
        [Theory]
        [InlineData("*", "jobs,forms,users,iot,system,security,misc,onpoint,quotes,invoices,crm,scheduled,clientPortals")]
        [InlineData("UserIsInAdminRole", "system,misc,crm,clientPortals")]
        [InlineData("UserIsInAdminRole,UserJobConfigurationAccess,HasUserConfigurationAccess,CanManagePasswordPolicies,IsQuoteModuleEnabled,HasSchedulingEnabled,HasSchedulesEnabled,CanManageUnitTypes", "jobs,users,system,security,misc,quotes,crm,scheduled,clientPortals")]
        [InlineData("UserIsInAdminRole,HasFormConfigurationAccess,HasIoTConfigurationAccess,CanConfigureOnPoint,IsInvoicingModuleEnabled,HasSchedulingEnabled,CanManageUnitTypes", "forms,iot,system,misc,onpoint,invoices,crm,clientPortals")]
        public async Task AdminGetsEachConfigurationSectionUnderItsFlags(string flags, string expectedSections)
        {
            var sections = await Service().GetConfigurationNavigationItemsByApplicationAndRelativePathAsync(Permissions(flags), Culture, OldWebsiteUrl, NewWebsiteUrl);

            // Class names take the form "config config-" plus the section.
            Assert.Equal(List(expectedSections).Select(section => "config config-" + section), ClassNames(sections));
        }

        /// <summary>
        /// Rows: the two manage flags add the program type and unit type pages. With neither, no
        /// links come back, even though the read flags are set.
        /// </summary>
        [Theory]
        [InlineData("CanManageProgramTypes,CanManageUnitTypes", "old/ScheduledProgramType/Index,old/ScheduledUnitType/Index")]
        [InlineData("", "")]
        public async Task ScheduledConfigurationHoldsTheSchedulingConfigurationPages(string manageFlags, string expectedLinks)
        {
            var links = await LinksAsync("CanUseWebClient,UserIsInAdminRole,HasSchedulingEnabled,HasSchedulesEnabled,CanReadScheduledPrograms,CanReadScheduledTemplates,CanReadScheduledUnits," + manageFlags, "config config-scheduled");

            Assert.Equal(List(expectedLinks), links);
        }

        /// <summary>
        /// Rows: both installation flags give the plain summary link. IsEvderenInstallation alone
        /// adds a SummaryType query naming the ImportSummaryType member. HasImportAccess without
        /// IsImportDataEnabled gives no import links, and HasLocationAccess without
        /// HasCustomerAccess gives no location links.
        /// </summary>
        [Theory]
        [InlineData("IsImportDataEnabled,HasImportAccess,IsGaltatiaInstallation,IsEvderenInstallation", "old/Import/Index,old/Import/ImportSummary")]
        [InlineData("IsImportDataEnabled,HasImportAccess,IsEvderenInstallation", "old/Import/Index,old/Import/ImportSummary?SummaryType=EvderenJobs")]
        [InlineData("HasImportAccess,IsEvderenInstallation,HasLocationAccess,HasDepotAccess", "old/Depot/Index")]
        [InlineData("HasCustomerAccess,HasLocationAccess", "old/Customer/Index,old/Site/Index,old/Location/Index,old/SubLocation/Index")]
        public async Task CrmImportSummaryAndLocationEntriesFollowTheirRules(string flags, string expectedLinks)
        {
            // Customer and location access together give the four customer, site and location
            // pages in this order.
            Assert.Equal(List(expectedLinks), await LinksAsync("CanUseWebClient,HasClaimsAreaEnabled," + flags, "crm"));
        }

        /// <summary>
        /// Rows: without IsLandaRoInstallation, the four standard dashboards come first. With it,
        /// six ES dashboards take their place, while WebReport and Overview stay last.
        /// </summary>
        [Theory]
        [InlineData("", "old/Dashboard/CustomerKPI,old/Dashboard/Index,old/Dashboard/JobsKPI,old/Dashboard/ScoredFormsKPI,old/WebReport/Index,old/Dashboard/Overview")]
        [InlineData("IsLandaRoInstallation", "old/ESDashBoard/TopLevelDashboard,old/ESDashBoard/TargetDashboard,old/ESDashBoard/StatisticsDashboard,old/ESDashBoard/ExceptionsDashboard,old/ESDashBoard/DriversDashboard,old/ESDashBoard/VDRDashboard,old/WebReport/Index,old/Dashboard/Overview")]
        public async Task LandaRoDashboardsReplaceTheStandardFour(string flags, string expectedLinks)
        {
            Assert.Equal(List(expectedLinks), await LinksAsync("CanUseWebClient,IsReportingFeatureEnabled,HasReportingAccess," + flags, "reporting"));
        }

        /// <summary>
        /// Rows: the manage link needs HasFollowUpActionAccess plus at least one of the three
        /// rights. The rights without access give none.
        /// </summary>
        [Theory]
        [InlineData("HasFollowUpActionAccess", false)]
        [InlineData("HasFollowUpActionAccess,CanReActivateFollowUpActions", true)]
        [InlineData("HasFollowUpActionAccess,CanReAssignFollowUpActions", true)]
        [InlineData("HasFollowUpActionAccess,CanCancelFollowUpActions", true)]
        [InlineData("CanReActivateFollowUpActions,CanReAssignFollowUpActions,CanCancelFollowUpActions", false)]
        public async Task FollowUpManageNeedsAccessAndOneOfItsRights(string flags, bool expected)
        {
            var links = await LinksAsync("CanUseWebClient,SystemIsJobEnabled," + flags, "jobs");

            Assert.Equal(expected, links.Contains("old/FollowUpAction/Manage"));
        }

        [Fact]
        public async Task TimeAndAttendanceOrderForAPlannerWhoIsAnAdmin()
        {
            var links = await LinksAsync("CanUseWebClient,IsTimeAndAttendanceEnabled,HasTimeAndAttendanceAccess,IsTimeAndAttendancePlanner,UserIsInAdminRole", "ta");

            // All ten links are checked in a fixed order, so moving any of them fails this test.
            Assert.Equal(new[] { "old/TAClockEntry/Index", "old/TAClockEntryJournalType/Index", "old/TAShiftPlanGroup/Index", "old/TAShiftPlan/Index", "old/TAShiftPlanType/Index", "old/TAShiftPeriodGroup/Index", "old/TABand/Index", "old/TAConfig/Index", "old/TAShiftUserHolidayStatus/Index", "old/AuthenticationType/Index" }, links);
        }

        /// <summary>
        /// Rows: system configuration access brings AssetConfig and the WebConfig to
        /// ScheduledConfig pages. CanAdministerAssets brings AssetConfig without them.
        /// CanManageAssetConfiguration alone leaves only the last two pages.
        /// </summary>
        [Theory]
        [InlineData("HasSystemConfigurationAccess,CanManageAssetConfiguration", "old/AssetConfig/Index,old/WebConfig/Index,old/BluetoothConfig/Index,old/QuoteConfig/Index,old/ScheduledConfig/Index,old/ProductVendorConfig/Index,old/MobileOnlineQueryConfig/Index")]
        [InlineData("CanAdministerAssets,CanManageAssetConfiguration", "old/AssetConfig/Index,old/ProductVendorConfig/Index,old/MobileOnlineQueryConfig/Index")]
        [InlineData("CanManageAssetConfiguration", "old/ProductVendorConfig/Index,old/MobileOnlineQueryConfig/Index")]
        public async Task AssetConfigurationWithoutSystemConfigurationAccess(string flags, string expectedLinks)
        {
            Assert.Equal(List(expectedLinks), await LinksAsync("CanUseWebClient,UserIsInAdminRole," + flags, "config config-system"));
        }

        /// <summary>
        /// Rows: issue needs category, and category needs area. Area with issue gives only the area
        /// page, and category with issue but no area gives none of them.
        /// </summary>
        [Theory]
        [InlineData("SystemIsJobAreaEnabled,SystemIsJobIssueEnabled", "old/JobArea/Index")]
        [InlineData("SystemIsJobAreaEnabled,SystemIsJobCategoryEnabled,SystemIsJobIssueEnabled,SystemIsJobNotesEnabled", "old/JobArea/Index,old/JobCategory/Index,old/JobIssue/Index,old/JobNoteType/Index")]
        [InlineData("SystemIsJobCategoryEnabled,SystemIsJobIssueEnabled", "")]
        public async Task JobIssueNeedsCategoryWhichNeedsArea(string flags, string expectedLinks)
        {
            var links = await LinksAsync("CanUseWebClient,UserIsInAdminRole,UserJobConfigurationAccess," + flags, "config config-jobs");

            // The first 18 links come from the base flags and are skipped, so only the area,
            // category, issue and note type pages are compared. Adding or removing an earlier
            // entry breaks this count.
            Assert.Equal(List(expectedLinks), links.Skip(18));
        }

        [Fact]
        public async Task MiscToggleEntryCarriesItsClickEvent()
        {
            var misc = (await MenuAsync("CanUseWebClient,UserIsInAdminRole,IsNamedAdmin")).Single(navigationItemModel => navigationItemModel.ClassName == "config config-misc");

            // The named-admin toggle is the last misc entry; its Url is "#" and its action is
            // carried by OnClickEvent.
            Assert.Equal("#", misc.Children.Last().Url);
            Assert.Equal("mpro.main.toggleLanguageStringsCookie()", misc.Children.Last().OnClickEvent);
        }

        /// <summary>
        /// Rows: the admin role alone gives the portal user page. IsNamedAdmin adds Management
        /// before it, and the request flags add the request type and note type pages after it.
        /// Without the admin role no links come back.
        /// </summary>
        [Theory]
        [InlineData("UserIsInAdminRole", "old/ClientPortalUser/Index")]
        [InlineData("UserIsInAdminRole,IsNamedAdmin,IsRequestModuleEnabled,HasRequestsAccess,HasRequestNotesEnabled", "old/ClientPortal/Management,old/ClientPortalUser/Index,old/RequestType/Index,old/RequestNoteType/Index")]
        [InlineData("IsNamedAdmin,IsRequestModuleEnabled,HasRequestsAccess,HasRequestNotesEnabled", "")]
        public async Task ClientPortalEntriesFollowTheAdminRole(string flags, string expectedLinks)
        {
            Assert.Equal(List(expectedLinks), await LinksAsync("CanUseWebClient," + flags, "config config-clientPortals"));
        }
    }
}
