/*
 * Builds the time and attendance menu entries for one user from the admin, manager and planner
 * flags, with one entry needing both planner and admin. Each entry is awaited in turn from
 * NavigationItemHelper.CreateNavigationItemModelAsync with the TimeAttendance area, a resource key
 * and a route appended to oldWebsiteUrl, so list order follows code order. The manager and admin
 * flags are each tested in more than one place, so the entries a user gets from one flag are not
 * contiguous in the list.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class TimeAttendanceNavigationItemHelper
    {
        /// <summary>
        /// Lists run from 1 entry (no flags) to 14 (admin, manager and planner together). For
        /// example, a planner who is neither admin nor manager gets clock entry, shift plan group,
        /// shift plan and shift period group, four in all. An admin alone gets clock entry, journal
        /// type and the four admin entries at the end, six in all.
        /// </summary>
        public async static Task<IList<NavigationItemModel>> GetTimeAttendanceItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> timeAndAttendanceChildren = new List<NavigationItemModel>();

            // The clock entry is added with no permission check, so any call that completes
            // returns at least one entry.
            timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.clockEntry.clockEntryLabel", oldWebsiteUrl + "TAClockEntry/Index", "icon-time-and-attendance-clock-entry", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

            // Managers get the journal here, directly after the clock entry, while their
            // shift-user entries come later, after the planner block.
            if (userPermissions.IsTimeAndAttendanceManager)
            {
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.clockEntry.journalLabel", oldWebsiteUrl + "TAClockEntryJournal/Index", "icon-time-and-attendance-clock-entry-journal", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
            }

            if (userPermissions.UserIsInAdminRole)
            {
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.clockEntry.journalTypeLabel", oldWebsiteUrl + "TAClockEntryJournalType/Index", "icon-time-and-attendance-clock-entry-journal-types", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
            }

            if (userPermissions.IsTimeAndAttendancePlanner)
            {
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftPlan.groupLabel", oldWebsiteUrl + "TAShiftPlanGroup/Index", "icon-time-and-attendance-shift-plan-groups", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftPlan.shiftPlanLabel", oldWebsiteUrl + "TAShiftPlan/Index", "icon-time-and-attendance-shift-plan", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                // The shift plan type entry needs both planner and admin. Because this check sits
                // inside the planner block, an admin who is not a planner never sees it.
                if (userPermissions.UserIsInAdminRole)
                {
                    timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftPlan.typeLabel", oldWebsiteUrl + "TAShiftPlanType/Index", "icon-time-and-attendance-shift-plan-types", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
                }

                // For a planner who is also an admin, the planner block yields four entries in the
                // order group, plan, type, period group. Without admin rights it yields three.
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftPeriod.groupLabel", oldWebsiteUrl + "TAShiftPeriodGroup/Index", "icon-time-and-attendance-shift-period-groups", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
            }

            // The three shift-user entries (user groups, assignment, holidays) depend on the
            // manager flag alone.
            if (userPermissions.IsTimeAndAttendanceManager)
            {
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftUser.createLabel", oldWebsiteUrl + "TAShiftUserGroup/Index", "icon-time-and-attendance-shift-user-group-management", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftUser.assignLabel", oldWebsiteUrl + "TAShiftPlan/ShiftUserManagement", "icon-time-and-attendance-shift-user-management", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftUser.holidayLabel", oldWebsiteUrl + "TAShiftUserHoliday/Index", "icon-time-and-attendance-shift-user-holiday", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
            }

            // The last four entries are admin-only and close the list. The holiday status and
            // authentication type entries use the same icon as the config entry.
            if (userPermissions.UserIsInAdminRole)
            {
                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.bandLabel", oldWebsiteUrl + "TABand/Index", "ta_icon", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.configLabel", oldWebsiteUrl + "TAConfig/Index", "icon-time-and-attendance-config", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.shiftUser.holidayStatusLabel", oldWebsiteUrl + "TAShiftUserHolidayStatus/Index", "icon-time-and-attendance-config", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));

                timeAndAttendanceChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.TimeAttendance, cultureInfo, "page.shared.nav.timeAndAttendance.authenticationTypeLabel", oldWebsiteUrl + "AuthenticationType/Index", "icon-time-and-attendance-config", "mp", "ta", null, null, null, new[] { ApplicationArea.TimeAttendance }));
            }

            return timeAndAttendanceChildren;
        }
    }
}
