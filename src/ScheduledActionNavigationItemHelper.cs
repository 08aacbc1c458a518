/*
 * Builds the scheduling menu entries for one user, where each of three read permissions
 * independently adds one entry in the fixed order program, unit template, unit. Each entry is
 * awaited in turn from NavigationItemHelper.CreateNavigationItemModelAsync with the Scheduling
 * area, a resource key, a route appended to oldWebsiteUrl, and shared icon and group values.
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
    public static class ScheduledActionNavigationItemHelper
    {
        /// <summary>
        /// The checks are independent, so any subset of the three entries can result. A user with
        /// only CanReadScheduledUnits gets a one-entry list, and a user with none of the flags gets
        /// an empty list, not null.
        /// </summary>
        public async static Task<IList<NavigationItemModel>> GetScheduledActionItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> schedulingChildren = new List<NavigationItemModel>();

            if (userPermissions.CanReadScheduledPrograms)
            {
                // Each call builds its own single-element area array, and the route is appended
                // directly to oldWebsiteUrl, so that base needs its own trailing separator.
                schedulingChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Scheduling, cultureInfo, "page.shared.nav.scheduled.programLabel", oldWebsiteUrl + "ScheduledProgram/Index", "icon-jobs-schedule", "mp", "scheduled", null, null, null, new[] { ApplicationArea.Scheduling }));
            }

            if (userPermissions.CanReadScheduledTemplates)
            {
                schedulingChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Scheduling, cultureInfo, "page.shared.nav.scheduled.unitTemplateLabel", oldWebsiteUrl + "ScheduledUnitTemplate/Index", "icon-jobs-schedule", "mp", "scheduled", null, null, null, new[] { ApplicationArea.Scheduling }));
            }

            if (userPermissions.CanReadScheduledUnits)
            {
                schedulingChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Scheduling, cultureInfo, "page.shared.nav.scheduled.unitLabel", oldWebsiteUrl + "ScheduledUnit/Index", "icon-jobs-schedule", "mp", "scheduled", null, null, null, new[] { ApplicationArea.Scheduling }));
            }

            return schedulingChildren;
        }
    }
}
