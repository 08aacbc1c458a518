/*
 * Builds the scheduled action configuration list from two permission flags, CanManageProgramTypes
 * and CanManageUnitTypes, giving zero, one or two entries. Each entry is made by awaiting
 * NavigationItemHelper.CreateNavigationItemModelAsync under ApplicationArea.ScheduledAction, with
 * its route appended to oldWebsiteUrl.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class ScheduledActionConfigItemHelper
    {

        public static async Task<IList<NavigationItemModel>> GetScheduledActionConfigItems(UserPermissionModel userPermissions, System.Globalization.CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {

            IList<NavigationItemModel> scheduledConfigurationChildren = new List<NavigationItemModel>();
            // A single array is passed to both create calls below.
            ApplicationArea[] applicationAreas = new ApplicationArea[] { ApplicationArea.ScheduledAction };

            // programTypes
            if (userPermissions.CanManageProgramTypes)
            {

                // Get programTypes
                NavigationItemModel configurationProgramType = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ScheduledAction, cultureInfo, "page.shared.nav.scheduled.config.programTypeLabel", oldWebsiteUrl + "ScheduledProgramType/Index", "", "", "config", null, null, null, applicationAreas);
                // Unlike the other config lists, these calls pass empty strings for the icon and
                // for the argument the others set to "mp". When both flags are set, program types
                // always comes before unit types.
                scheduledConfigurationChildren.Add(configurationProgramType);

            }

            // unitTypes
            if (userPermissions.CanManageUnitTypes)
            {

                // Get unitTypes
                NavigationItemModel configurationUnitType = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ScheduledAction, cultureInfo, "page.shared.nav.scheduled.config.unitTypeLabel", oldWebsiteUrl + "ScheduledUnitType/Index", "", "", "config", null, null, null, applicationAreas);
                // If neither flag is set, the empty list created at the start is returned as is,
                // not null.
                scheduledConfigurationChildren.Add(configurationUnitType);

            }
            // Return
            return scheduledConfigurationChildren;

        }

    }
}
