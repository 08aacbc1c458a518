/*
 * Builds the job configuration section of the navigation menu as an ordered list of items, each
 * linking to a page under oldWebsiteUrl. Every item comes from
 * NavigationItemHelper.CreateNavigationItemModelAsync, awaited one at a time, which receives the
 * language service, culture and tag delegate with a resource key. A fixed block of entries is
 * always added. Further entries depend on system feature flags in the user's permission model. The
 * order of the Add calls is the order of the returned list.
 */
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.enumerations;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Globalization;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    /// <summary>
    /// A helper class for creating the job configuration items for the navigation component
    /// </summary>
    public static class JobConfigItemHelper
    {
        /// <summary>
        /// Returns between 18 and 22 items. The 18 unconditional entries are always present, and
        /// the flags on userPermissions decide the rest. userPermissions is dereferenced without a
        /// null check, so it must be non-null. Each URL is oldWebsiteUrl with a path appended
        /// directly, so the base must already end with a separator, as in a base ending in "/" plus
        /// "JobType/Index". An exception from any awaited call ends the method, and no partial list
        /// is returned.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetJobConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            // Items are appended in display order, so moving an Add call moves that entry in the
            // menu.
            IList<NavigationItemModel> jobConfigurationChildren = new List<NavigationItemModel>();

            // This area set is shared by most entries below. It is replaced with a new array, not
            // edited, at the job-area block. A new array leaves the array object already passed to
            // earlier entries unchanged.
            ApplicationArea[] defaultApplicationAreas =
                { ApplicationArea.Mobile_PC_Web_JobsOnly };

            //Adding all options to the job configuration navigation menu
            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.defaultJob.formLabel", $"{oldWebsiteUrl}DefaultJobForm/Index", "icon-config-job", "mp", "config", null, null, null,
                new ApplicationArea[]
                {ApplicationArea.Web,ApplicationArea.Mobile_PC_Web_JobsOnly}));
            // The default job form entry above passes its own array that adds ApplicationArea.Web.
            // This entry and the rest of the unconditional block pass only the shared single-area
            // array.
            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.defaultJob.taskLabel", $"{oldWebsiteUrl}DefaultJobTask/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.mobile.list.viewLabel", $"{oldWebsiteUrl}JobListView/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.mobile.list.segmentLabel", $"{oldWebsiteUrl}JobListSegment/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.mobile.list.segmentGroupLabel", $"{oldWebsiteUrl}JobListSegmentGroup/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.typeLabel", $"{oldWebsiteUrl}JobType/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.statusLabel", $"{oldWebsiteUrl}JobStatus/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.rejectionReasonLabel", $"{oldWebsiteUrl}JobRejectReason/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            // This key sits under the engineer section of the resource keys, but the entry is
            // still part of the job configuration list, between rejection reasons and timesheet
            // types.
            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.engineer.config.roleLabel", $"{oldWebsiteUrl}JobEngineerRole/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.timesheet.typeLabel", $"{oldWebsiteUrl}TimeSheetType/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.expense.typeLabel", $"{oldWebsiteUrl}ExpenseType/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.engineer.config.skill.skillLabel", $"{oldWebsiteUrl}Skill/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.engineer.config.skill.categoryLabel", $"{oldWebsiteUrl}SkillCategory/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.engineer.config.leave.typeLabel", $"{oldWebsiteUrl}LeaveType/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.customFieldLabel", $"{oldWebsiteUrl}MproDef/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.task.categoryLabel", $"{oldWebsiteUrl}TaskCategory/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.patrol.patrolLabel", $"{oldWebsiteUrl}Patrol/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            // This is the last unconditional entry, so a user with no feature flags set gets
            // exactly 18 items.
            jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.task.partStatusLabel", $"{oldWebsiteUrl}PartStatus/Index", "icon-config-job", "mp", "config", null, null, null,
                defaultApplicationAreas));

            // The area, category and issue entries are nested. Category needs areas enabled, and
            // issue needs both areas and categories. For example, area true, category false and
            // issue true adds only the area entry.
            if (userPermissions.SystemIsJobAreaEnabled)
            {
                // Every entry added inside this block carries both the jobs-only area and the
                // assets, part request and jobs area, unlike the unconditional entries.
                defaultApplicationAreas =
                    new ApplicationArea[] { ApplicationArea.Mobile_JobAssets_and_PartRequest_and_JobsOnly, ApplicationArea.Mobile_PC_Web_JobsOnly };

                // Entries in this block use their own icons instead of the shared
                // "icon-config-job".
                jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.areaLabel", $"{oldWebsiteUrl}JobArea/Index", "icon-job-area", "mp", "config", null, null, null,
                    defaultApplicationAreas));

                if (userPermissions.SystemIsJobCategoryEnabled)
                {
                    // This entry is reached only when the job area flag is also set, so
                    // SystemIsJobCategoryEnabled alone never adds it.
                    jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.categoryLabel", $"{oldWebsiteUrl}JobCategory/Index", "icon-job-category", "mp", "config", null, null, null,
                        defaultApplicationAreas));

                    if (userPermissions.SystemIsJobIssueEnabled)
                    {
                        // This entry is reached only when area, category and issue flags are all
                        // set.
                        jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.issueLabel", $"{oldWebsiteUrl}JobIssue/Index", "icon-job-issue", "mp", "config", null, null, null,
                            defaultApplicationAreas));
                    }
                }
            }

            // This check is independent of the area flags, so note types can appear without any
            // area, category or issue entry. It builds its own single-area array instead of using
            // defaultApplicationAreas. The entry therefore gets the jobs-only area even after the
            // reassignment above.
            if (userPermissions.SystemIsJobNotesEnabled)
            {
                jobConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Mobile_PC_Web_JobsOnly, cultureInfo, "page.shared.nav.job.config.note.typeLabel", $"{oldWebsiteUrl}JobNoteType/Index", "icon-jobs-assets-and-parts", "mp", "config", null, null, null,
                    new ApplicationArea[]
                    {ApplicationArea.Mobile_PC_Web_JobsOnly}));
            }

            // With every flag set the list holds 22 items, ending with area, category, issue, then
            // note type. With only the notes flag it holds 19.
            return jobConfigurationChildren;
        }
    }
}
