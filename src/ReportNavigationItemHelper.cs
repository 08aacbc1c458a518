/*
 * Builds the reporting menu's child entries from a user's permission flags. Each entry comes from
 * one awaited NavigationItemHelper.CreateNavigationItemModelAsync call and is appended to a list
 * in the order the checks run. Every entry gets a translation key, a link made by appending a
 * fixed path to oldWebsiteUrl, an icon class and an applicationAreas array, while languageService
 * and getTagsAsync are passed through unchanged. The LandaRo, Elvonia, TelnoNex, Zallezo and
 * Prirara installation flags add customer-specific entries, the other flags gate the shared ones,
 * and the overview dashboard is always appended last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;

namespace mellevan.web.shared.navigation.Helpers
{
    /// <summary>
    /// Holds no fields, so every call builds its result from its arguments alone.
    /// </summary>
    public static class ReportNavigationItemHelper
    {
        /// <summary>
        /// Returns the entries in insertion order and does not sort them; sortOrder is passed on
        /// only some entries. Because the overview entry is always added, the list has at least one
        /// item. For example, a non-LandaRo user with only HasReportingAccess gets six entries: the
        /// four standard dashboards, web reports and the overview.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetReportingItems(UserPermissionModel userPermissions,
            CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService,
            Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Each call allocates a new list, so callers can change the result without affecting
            // other calls.
            IList<NavigationItemModel> reportingChildren = new List<NavigationItemModel>();
            // Reused for every entry; each value is added to the list right after it is created,
            // so overwriting it on the next call loses nothing.
            NavigationItemModel item;

            // A LandaRo installation gets its own dashboard set in place of the standard
            // reporting dashboards, even when HasReportingAccess is true, because this branch
            // takes precedence over the else-if.
            if (userPermissions.IsLandaRoInstallation)
            {
                // Only this first LandaRo dashboard passes sortOrder 50; the other five leave
                // sortOrder at whatever default CreateNavigationItemModelAsync applies.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.topLevelDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/TopLevelDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting", sortOrder: 50,
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);

                // getTagsAsync is named but stays in the second slot; C# lets positional arguments
                // follow a named one only when it is in its own position, so moving that parameter
                // in CreateNavigationItemModelAsync would break each of these calls.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.targetDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/TargetDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                // Each call is awaited before the next starts, so an exception in any of them
                // leaves the method and the partly filled list is never returned.
                reportingChildren.Add(item);
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.statisticDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/StatisticsDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);

                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.exceptionDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/ExceptionsDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                // All six LandaRo entries link under ESDashBoard and share the
                // icon-reporting-custom-dashboard class, which the other installation-specific
                // entries also use.
                reportingChildren.Add(item);

                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.driverDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/DriversDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);

                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.landaRo.vdrDashboardLabel",
                    $"{oldWebsiteUrl}ESDashBoard/VDRDashboard", "icon-reporting-custom-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                // This branch leaves a LandaRo user with six entries; with
                // HasFollowUpActionsAccess and HasReportingAccess also set and no other flag, the
                // final count is nine (six, follow-up, web reports, overview).
                reportingChildren.Add(item);
            }
            else if (userPermissions.HasReportingAccess)
            {
                // The four standard dashboards are shown only to non-LandaRo users with reporting
                // access; applicationAreas differs per dashboard, so the tags fetched through
                // getTagsAsync differ as well.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.customerDashboardLabel",
                    $"{oldWebsiteUrl}Dashboard/CustomerKPI", "icon-reporting-customer-dashboard", "mp", "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Orders, ApplicationArea.Jobs, ApplicationArea.ScoredForms });
                // The customer dashboard is the only standard one whose applicationAreas lists
                // Orders, Jobs and ScoredForms together.
                reportingChildren.Add(item);
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.dynamicDashboardLabel", $"{oldWebsiteUrl}Dashboard/Index",
                    "icon-reporting-dynamic-dashboard", "mp", "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                // The dynamic dashboard passes only CustomerSpecific, unlike the three KPI
                // dashboards around it.
                reportingChildren.Add(item);
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.jobDashboardLabel", $"{oldWebsiteUrl}Dashboard/JobsKPI",
                    "icon-reporting-job-dashboard", "mp", "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Jobs });
                reportingChildren.Add(item);
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.scoredFormDashboardLabel",
                    $"{oldWebsiteUrl}Dashboard/ScoredFormsKPI", "icon-reporting-scored-forms-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.ScoredForms });
                reportingChildren.Add(item);
            }

            // The follow-up action dashboard is not tied to the LandaRo branch, so LandaRo users
            // with this permission see it alongside their own dashboards.
            if (userPermissions.HasFollowUpActionsAccess)
            {
                // Added after either dashboard branch, so in list order it comes after the LandaRo
                // or standard entries.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.followUpActionDashboardLabel",
                    $"{oldWebsiteUrl}Dashboard/FollowUpActionKPI", "icon-reporting-follow-up-action-dashboard", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Jobs });
                reportingChildren.Add(item);
            }

            if (userPermissions.IsRecodeEnabled)
            {
                // Gated by IsRecodeEnabled rather than an access flag; its applicationAreas pairs
                // CustomerSpecific with Orders.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.siteStatusLabel", $"{oldWebsiteUrl}Status/Index",
                    "icon-reporting-site-status-dashboard", "mp", "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Orders });
                reportingChildren.Add(item);
            }

            // The installation checks below are independent of one another, so several
            // customer-specific entries are added when several flags are true.
            if (userPermissions.IsElvoniaInstallation)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.elvonia.weeklyReportingDashboardLabel",
                    $"{oldWebsiteUrl}ElvoniaDashboard/WeekSummaryDashboard", "icon-reporting-custom-dashboard",
                    "mp", "reporting", applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);
            }

            // The path starts with an underscore and, like every path here, is appended to
            // oldWebsiteUrl exactly as written with no separator added.
            if (userPermissions.IsTelnoNexInstallation)
            {
                // sortOrder 50 matches the first LandaRo dashboard and the Zallezo and Prirara
                // entries.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.telnoNex.jobStatusDashboardLabel",
                    $"{oldWebsiteUrl}_TelnoNex/SingleGrid", "icon-reporting-custom-dashboard", "mp",
                    "reporting", sortOrder: 50,
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);
            }

            if (userPermissions.IsZallezoInstallation)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.zallezo.onlineWebRequestLabel",
                    $"{oldWebsiteUrl}OnlineWebRequest/Index", "icon-reporting-custom-dashboard", "mp", "reporting",
                    sortOrder: 50,
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);
            }

            // Prirara installations that are also Prirara Services installations do not get this
            // dashboard; both flags are checked.
            if (userPermissions.IsPriraraInstallation && !userPermissions.IsPriraraServicesInstallation)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.customerSpecific.prirara.priraraDashboardLabel",
                    $"{oldWebsiteUrl}PriraraDashboard/Index", "icon-reporting-custom-dashboard", "mp", "reporting",
                    sortOrder: 50,
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);
            }

            // Web reports are shown to LandaRo users too when they have reporting access, because
            // this check is separate from the branch at the top; sortOrder 200 is passed here.
            if (userPermissions.HasReportingAccess)
            {
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.webReportLabel", $"{oldWebsiteUrl}WebReport/Index",
                    "icon-reporting-web-reports", "mp", "reporting", sortOrder: 200,
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific });
                reportingChildren.Add(item);
            }

            if (userPermissions.HasMapsAccess)
            {
                // Needs only HasMapsAccess, so a user without reporting access can still get the
                // map entry.
                item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                    getTagsAsync: getTagsAsync,
                    ApplicationArea.CustomerSpecific, cultureInfo,
                    "page.shared.nav.reporting.mapLabel", $"{oldWebsiteUrl}Map/Index", "icon-reporting-maps", "mp",
                    "reporting",
                    applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Jobs, ApplicationArea.ScoredForms });
                reportingChildren.Add(item);
            }

            // No permission check: every user gets the overview entry, and this keeps the result
            // from being empty.
            item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                getTagsAsync: getTagsAsync,
                ApplicationArea.CustomerSpecific, cultureInfo,
                "page.shared.nav.reporting.overviewDashboardLabel", $"{oldWebsiteUrl}Dashboard/Overview",
                "icon-dashboard-overview", "mp", "reporting",
                applicationAreas: new[] { ApplicationArea.CustomerSpecific, ApplicationArea.Jobs, ApplicationArea.ScoredForms });
            reportingChildren.Add(item);
            // Returned unsorted; the order is the order of the checks above.
            return reportingChildren;
        }
    }
}
