/*
 * Builds the child navigation entries for the jobs area from a user's permission flags. Each entry
 * comes from NavigationItemHelper.CreateNavigationItemModelAsync. The calls are awaited one at a
 * time, so the tag callback and the language service run once per added entry, in list order. Job
 * search and recurrence search are added unconditionally, so the result always holds at least
 * those two entries, and every other entry depends on a flag. Pages on the old site are built from
 * oldWebsiteUrl and newer pages from newWebsiteUrl.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class JobNavigationItemHelper
    {
        /// <summary>
        /// Every entry gets ApplicationArea.Jobs as its model area, whatever areas its tags are
        /// drawn from. Paths are appended straight onto the base URL with no separator, so each
        /// base must end with a slash. For example, a base ending in "/" plus "Job/Search" gives a
        /// usable link, while a base without the slash would run the two together.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetJobItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Entries stay in the order they are added here; the sortOrder values are only stored
            // on each model.
            IList<NavigationItemModel> jobChildren = new List<NavigationItemModel>();

            // These two entries exist only on WelviTro installations and link to pages under the
            // old site with an underscore-prefixed path segment.
            if (userPermissions.IsWelviTroInstallation)
            {
                // After the URL, the positional arguments fill iconName, projectName and
                // controllerName. These map to GlyphName, GlyphSet and ClassName on the model, and
                // sortOrder 1000 is stored as given.
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.customerSpecific.welvitro.editDeliveryLabel",
                    $"{oldWebsiteUrl}_WelviTro/EditDeliveries",
                    "icon-reporting-custom-dashboard",
                    "mp",
                    "jobs",
                    sortOrder: 1000,
                    applicationAreas: new[] { ApplicationArea.Jobs }));

                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.customerSpecific.welvitro.assignRouteLabel",
                    $"{oldWebsiteUrl}_MetroAssign/Index",
                    "icon-reporting-custom-dashboard",
                    "mp",
                    "jobs",
                    sortOrder: 1000,
                    applicationAreas: new[] { ApplicationArea.Jobs }));
            }

            // The planner is the only entry in this block that points at the new site. Its tags
            // are looked up for both Jobs and JobsV2.
            if (userPermissions.IsPlanner)
            {
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.job.plannerLabel",
                    $"{newWebsiteUrl}Job/Scheduler",
                    "icon-jobs-planner",
                    "mp",
                    "jobs",
                    sortOrder: 1000,
                    applicationAreas: new[] { ApplicationArea.Jobs, ApplicationArea.JobsV2 }));
            }

            // The site schedule entry is gated by HasRecodeEnabled rather than a schedule-specific
            // flag. It links to the old site, with tags from Jobs only.
            if (userPermissions.HasRecodeEnabled)
            {
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.job.siteScheduleLabel",
                    $"{oldWebsiteUrl}Schedule/Index",
                    "icon-jobs-schedule",
                    "mp",
                    "jobs",
                    sortOrder: 1000,
                    applicationAreas: new[] { ApplicationArea.Jobs }));
            }

            if (userPermissions.HasFollowUpActionAccess)
            {
                // No sortOrder is passed, so this entry's SortOrder is null.
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.job.followUpAction.followUpActionLabel",
                    $"{oldWebsiteUrl}FollowUpAction/Index",
                    "icon-jobs-follow-up-actions",
                    "mp",
                    "jobs",
                    applicationAreas: new[] { ApplicationArea.Jobs, ApplicationArea.JobsV2 }));

                // The manage entry needs the outer follow-up access plus at least one of the three
                // rights. For example, a user holding only the cancel right gets both follow-up
                // entries, while a user with none of the three gets only the first.
                if (userPermissions.CanReActivateFollowUpActions || userPermissions.CanReAssignFollowUpActions || userPermissions.CanCancelFollowUpActions)
                {
                    jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        ApplicationArea.Jobs, 
                        cultureInfo,
                        "page.shared.nav.job.followUpAction.manageLabel",
                        $"{oldWebsiteUrl}FollowUpAction/Manage",
                        "icon-jobs-follow-up-actions-manage",
                        "mp",
                        "jobs",
                        applicationAreas: new[] { ApplicationArea.Jobs }));
                }
            }

            // This entry is always added and carries sortOrder 990, below the 1000 used by the
            // conditional entries above.
            jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                languageService,
                getTagsAsync,
                ApplicationArea.Jobs,
                cultureInfo,
                "page.shared.nav.job.searchLabel",
                $"{newWebsiteUrl}Job/Search",
                "job_search_icon",
                "mp",
                "jobs",
                sortOrder: 990,
                applicationAreas: new[] { ApplicationArea.Jobs, ApplicationArea.JobsV2 }));

            // This entry is always added, shares the search icon, and has no sortOrder, so its
            // SortOrder is null.
            jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                languageService,
                getTagsAsync,
                ApplicationArea.Jobs,
                cultureInfo,
                "page.shared.nav.job.recurrenceSearchLabel",
                $"{newWebsiteUrl}Job/RecurrenceSearch",
                "job_search_icon",
                "mp",
                "jobs",
                applicationAreas: new[] { ApplicationArea.Jobs, ApplicationArea.JobsV2 }));

            if (userPermissions.SystemIsJobAssetsEnabled)
            {
                // Tags for asset search are also requested for ApplicationArea.None, alongside
                // Jobs and JobsV2.
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.job.assetSearchLabel",
                    $"{oldWebsiteUrl}Job/AssetSearch",
                    "icon-jobs-assets-and-parts",
                    "mp",
                    "jobs",
                    applicationAreas: new[] { ApplicationArea.Jobs, ApplicationArea.JobsV2, ApplicationArea.None }));
            }

            if (userPermissions.HasEngineerLeaveAccess)
            {
                // The leave page lives on the old site, with tags from Jobs only.
                jobChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    ApplicationArea.Jobs,
                    cultureInfo,
                    "page.shared.nav.job.holidayLabel",
                    $"{oldWebsiteUrl}EngineerLeave/Index",
                    "icon-jobs-holiday",
                    "mp",
                    "jobs",
                    applicationAreas: new[] { ApplicationArea.Jobs }));
            }

            // The list can hold between two and ten entries, depending on which flags are set.
            return jobChildren;
        }
    }
}
