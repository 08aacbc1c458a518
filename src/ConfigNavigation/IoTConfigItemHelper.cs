/*
 * Builds the three child entries of the IoT configuration menu, each created by awaiting
 * NavigationItemHelper.CreateNavigationItemModelAsync under the IOTConfig area and pointing at a
 * page under oldWebsiteUrl. The entries are sensor readings, device association and rules, always
 * in that order, since none depends on userPermissions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.navigation.models;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class IoTConfigItemHelper
    {
        public static async Task<IList<NavigationItemModel>> GetIoTConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> iotConfigurationChildren = new List<NavigationItemModel>();
            // One array instance is passed to all three calls as their application areas argument.
            ApplicationArea[] defaultApplicationAreas = new[] { ApplicationArea.IOTConfig };


            // All three entries use the same "iot_icon" icon and the code "mp". Paths are appended
            // to oldWebsiteUrl by plain concatenation, so "/app/" yields
            // "/app/IOT/SensorReadings".
            iotConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                      ApplicationArea.IOTConfig,
                      cultureInfo,
                      "page.shared.nav.iot.config.sensorReadingLabel",
                      oldWebsiteUrl + "IOT/SensorReadings",
                      "iot_icon",
                      "mp",
                      "config",
                      children: null,
                      sortOrder: null,
                      onClickEvent: null,
                      defaultApplicationAreas,
                      isParent: false));
            iotConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.IOTConfig,
                     cultureInfo,
                     "page.shared.nav.iot.config.associateDeviceLabel",
                     oldWebsiteUrl + "IOT/AssociateDevice",
                     "iot_icon",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));
            // The rules page uses "IOTRule/Index" rather than the "IOT/" prefix of the two entries
            // above.
            iotConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                     ApplicationArea.IOTConfig,
                     cultureInfo,
                     "page.shared.nav.iot.config.ruleLabel",
                     oldWebsiteUrl + "IOTRule/Index",
                     "iot_icon",
                     "mp",
                     "config",
                     children: null,
                     sortOrder: null,
                     onClickEvent: null,
                     defaultApplicationAreas,
                     isParent: false));

            // An exception from any of the awaited calls propagates before this return, so callers
            // get either all three items or none.
            return iotConfigurationChildren;
        }
    }
}
