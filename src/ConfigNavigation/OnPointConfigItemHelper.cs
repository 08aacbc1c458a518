/*
 * Returns the OnPoint configuration list, which holds exactly one alerting rules entry for every
 * caller because no permission flag is read. The entry is built by
 * NavigationItemHelper.CreateNavigationItemModelAsync under ApplicationArea.OnPoint, with its
 * route appended to oldWebsiteUrl.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class OnPointConfigItemHelper
    {

        public static async Task<IList<NavigationItemModel>> GetOnPointConfigItems(UserPermissionModel userPermissions, System.Globalization.CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {

            IList<NavigationItemModel> onPointConfigurationChildren = new List<NavigationItemModel>();

            // Alerting rules
            NavigationItemModel configurationRule = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.OnPoint, cultureInfo, "page.shared.nav.onpoint.config.ruleLabel", oldWebsiteUrl + "AlertingPlatform/Index", "icon-config-on-point-alerting", "mp", "config", null, null, null, new ApplicationArea[] { ApplicationArea.OnPoint });
            // The area array is created inline in the call above rather than held in a local. If
            // that call throws, the exception leaves the method and no list is returned.
            onPointConfigurationChildren.Add(configurationRule);

            // Return
            return onPointConfigurationChildren;

        }

    }
}
