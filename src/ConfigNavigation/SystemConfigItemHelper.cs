/*
 * Builds the ordered list of navigation items for the System section of the Config menu from a
 * user's permission flags. One async method checks the flags in a fixed sequence. For each entry
 * that applies, it awaits NavigationItemHelper.CreateNavigationItemModelAsync with a resource key,
 * an icon name, a path appended to oldWebsiteUrl, and the shared language service, culture and tag
 * delegate, then appends the result. Items are built one at a time, so each await finishes before
 * the next flag is read, and the menu order is the order of the checks. Users with system
 * configuration access get the full set; others get at most the asset entry, plus the request
 * entry when its two flags hold and two entries that have no permission check.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    /// <summary>
    /// Holds no state: each call builds and returns a new list, so separate calls never share a
    /// list instance.
    /// </summary>
    public static class SystemConfigItemHelper
    {
        /// <summary>
        /// Gets the nav items for the Config categorisation, System section
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetSystemConfigItems(
            UserPermissionModel userPermissions,
            CultureInfo cultureInfo,
            string oldWebsiteUrl,
            string newWebsiteUrl,
            ILanguageService languageService,
            Func<ApplicationArea[], Task<IList<string>>> getTagsAsync
        )
        {
            // Filled in the order the checks below run, and List<T>.Add keeps insertion order, so
            // moving a block moves its entry in the menu. It is never returned empty, because the
            // last two entries are added with no condition.
            IList<NavigationItemModel> systemConfigurationChildren = new List<NavigationItemModel>();

            // Every item in this section gets this same one-element area array beside the single
            // applicationArea argument. One array instance is passed to every call rather than a
            // new one per item.
            ApplicationArea[] defaultApplicationAreas = new ApplicationArea[] { ApplicationArea.SystemConfiguration };

            // Gate for the full System set. When it is true, the else-if branch below is skipped
            // even if its asset flags hold, so the asset entry is added at most once per call.
            if (userPermissions.HasSystemConfigurationAccess)
            {
                // Inside system access, the asset entry needs only CanManageAssetConfiguration.
                // Outside it, CanAdministerAssets is also required, as in the else branch further
                // down.
                if (userPermissions.CanManageAssetConfiguration)
                {
                    // The URL is plain string concatenation with no separator added. A base of
                    // "base/" gives "base/AssetConfig/Index", but "base" gives
                    // "baseAssetConfig/Index". The same holds for every entry in this method. If
                    // this awaited call throws, the exception leaves the method and no partial
                    // list is returned.
                    NavigationItemModel assetConfigurationNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.assetConfigLabel",
                        url: oldWebsiteUrl + "AssetConfig/Index",
                        iconName: "icon-asset-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                      );

                    // When present, the asset entry is always first in the list, ahead of customer
                    // configuration.
                    systemConfigurationChildren.Add(assetConfigurationNavigationItemsModel);
                }

                /*
                 * Customer configuration
                 */
                if (userPermissions.CanManageCustomerConfiguration)
                {

                    // Built only when the user may manage customer configuration; otherwise the
                    // list goes straight from the asset entry, if any, to web configuration.
                    NavigationItemModel customerConfigurationNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.customerConfigLabel",
                        url: oldWebsiteUrl + "CustomerConfig/Index",
                        iconName: "icon-customer-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                      );

                    systemConfigurationChildren.Add(customerConfigurationNavigationItemsModel);
                }

                /*
                 * Web Configuration
                 * Change hyper link so user visits old website until migration is complete
                 */
                NavigationItemModel webConfigurationNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                      languageService,
                      getTagsAsync,
                      applicationArea: ApplicationArea.SystemConfiguration,
                      cultureInfo: cultureInfo,
                      resourceKey: "page.shared.nav.system.config.webConfigLabel",
                      url: oldWebsiteUrl + "WebConfig/Index",
                      iconName: "icon-web-config",
                      projectName: "mp",
                      controllerName: "config",
                      applicationAreas: defaultApplicationAreas
                  );

                // Web configuration has no flag of its own, so every user with system
                // configuration access sees it. It follows the asset and customer entries and
                // precedes the four flag-checked entries below.
                systemConfigurationChildren.Add(webConfigurationNavigationItemsModel);

                /*
                 * Web Report Configuration
                 */
                if (userPermissions.CanManageWebReports)
                {
                    // Unlike the other entries, this path points at a ConfigIndex action rather
                    // than Index.
                    NavigationItemModel webReportNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.webReportLabel",
                        url: oldWebsiteUrl + "WebReport/ConfigIndex",
                        iconName: "icon-web-reports-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                    );

                    systemConfigurationChildren.Add(webReportNavigationItemsModel);
                }

                /*
                 * Outbox Configuration
                 */
                if (userPermissions.CanManageOutbox)
                {
                    // Each of the next four blocks (web report, outbox, hub, scan) is checked on
                    // its own flag, so any subset of them can appear, always in this relative
                    // order.
                    NavigationItemModel outboxNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.outboxLabel",
                        url: oldWebsiteUrl + "Outbox/Index",
                        iconName: "icon-outboxes-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                    );

                    systemConfigurationChildren.Add(outboxNavigationItemsModel);
                }

                /*
                 * Hub Configuration
                 */
                if (userPermissions.CanManageHubConfiguration)
                {
                    NavigationItemModel hubConfigurationNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.hubConfigLabel",
                        url: oldWebsiteUrl + "HubConfig/Index",
                        iconName: "icon-hub-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                    );

                    systemConfigurationChildren.Add(hubConfigurationNavigationItemsModel);
                }

                /*
                 * ScanConfig Configuration
                 */
                if (userPermissions.CanManageScanConfiguration)
                {
                    NavigationItemModel scanConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                        languageService,
                        getTagsAsync,
                        applicationArea: ApplicationArea.SystemConfiguration,
                        cultureInfo: cultureInfo,
                        resourceKey: "page.shared.nav.system.config.scanConfigLabel",
                        url: oldWebsiteUrl + "ScanConfig/Index",
                        iconName: "icon-scan-config",
                        projectName: "mp",
                        controllerName: "config",
                        applicationAreas: defaultApplicationAreas
                    );

                    // After the scan entry, the remaining system-access entries carry no flag
                    // check.
                    systemConfigurationChildren.Add(scanConfigNavigationItemsModel);
                }

                /*
                 * Bluetooth Configuration
                 */
                NavigationItemModel bluetoothConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                       languageService,
                       getTagsAsync,
                       applicationArea: ApplicationArea.SystemConfiguration,
                       cultureInfo: cultureInfo,
                       resourceKey: "page.shared.nav.system.config.bluetoothConfigLabel",
                       url: oldWebsiteUrl + "BluetoothConfig/Index",
                       iconName: "icon-config-system",
                       projectName: "mp",
                       controllerName: "config",
                       applicationAreas: defaultApplicationAreas
                   );

                // Bluetooth, quote and scheduled entries are added for every user with system
                // access, after the flag-checked entries above. Bluetooth shares the generic
                // "icon-config-system" icon with the request, product vendor and mobile online
                // query entries.
                systemConfigurationChildren.Add(bluetoothConfigNavigationItemsModel);

                /*
                 * Quote Configuration
                 */
                NavigationItemModel quoteConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                      languageService,
                      getTagsAsync,
                      applicationArea: ApplicationArea.SystemConfiguration,
                      cultureInfo: cultureInfo,
                      resourceKey: "page.shared.nav.system.config.quoteConfigLabel",
                      url: oldWebsiteUrl + "QuoteConfig/Index",
                      iconName: "icon-config-quotes",
                      projectName: "mp",
                      controllerName: "config",
                      applicationAreas: defaultApplicationAreas
                  );

                systemConfigurationChildren.Add(quoteConfigNavigationItemsModel);

                /*
                 * Scheduled Configuration
                 */
                NavigationItemModel scheduledConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                      languageService,
                      getTagsAsync,
                      applicationArea: ApplicationArea.SystemConfiguration,
                      cultureInfo: cultureInfo,
                      resourceKey: "page.shared.nav.system.config.scheduledConfigLabel",
                      url: oldWebsiteUrl + "ScheduledConfig/Index",
                      iconName: "icon-time-and-attendance-config",
                      projectName: "mp",
                      controllerName: "config",
                      applicationAreas: defaultApplicationAreas
                  );

                // With every flag true, this branch adds ten entries in this order: asset,
                // customer, web, web report, outbox, hub, scan, bluetooth, quote and scheduled.
                systemConfigurationChildren.Add(scheduledConfigNavigationItemsModel);
            }
            else
             if (userPermissions.CanAdministerAssets && userPermissions.CanManageAssetConfiguration)
            {
                // Reached only without system configuration access. Such a user sees the asset
                // entry only when both CanAdministerAssets and CanManageAssetConfiguration are
                // true, and gets nothing else from the system-only set.
                NavigationItemModel assetConfigurationNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.SystemConfiguration,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.system.config.assetConfigLabel",
                    url: oldWebsiteUrl + "AssetConfig/Index",
                    iconName: "icon-asset-config",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                  );

                systemConfigurationChildren.Add(assetConfigurationNavigationItemsModel);
            }

            // Checked for every user, with or without system configuration access. Both the module
            // switch and the user's own request flag must be true. The entry always comes after
            // every system-access entry.
            if (userPermissions.IsRequestModuleEnabled && userPermissions.CanUseRequests)
            {
                /*
                * Request Configuration
                */
                NavigationItemModel requestConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                      languageService,
                      getTagsAsync,
                      applicationArea: ApplicationArea.SystemConfiguration,
                      cultureInfo: cultureInfo,
                      resourceKey: "page.shared.nav.system.config.requestConfigLabel",
                      url: oldWebsiteUrl + "RequestConfig/Index",
                      iconName: "icon-config-system",
                      projectName: "mp",
                      controllerName: "config",
                      applicationAreas: defaultApplicationAreas
                  );

                systemConfigurationChildren.Add(requestConfigNavigationItemsModel);
            }

            /*
            * Product Vendor Configuration
            */
            NavigationItemModel productVendorConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                  languageService,
                  getTagsAsync,
                  applicationArea: ApplicationArea.SystemConfiguration,
                  cultureInfo: cultureInfo,
                  resourceKey: "page.shared.nav.system.config.productVendorConfigLabel",
                  url: oldWebsiteUrl + "ProductVendorConfig/Index",
                  iconName: "icon-config-system",
                  projectName: "mp",
                  controllerName: "config",
                  applicationAreas: defaultApplicationAreas
              );

            // Product vendor and mobile online query entries have no permission check, so even a
            // user with no flags set gets these two items.
            systemConfigurationChildren.Add(productVendorConfigNavigationItemsModel);

            /*
           * Mobile Online Query Configuration
           */
            NavigationItemModel mobileOnlineQueryConfigNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                 languageService,
                 getTagsAsync,
                 applicationArea: ApplicationArea.SystemConfiguration,
                 cultureInfo: cultureInfo,
                 resourceKey: "page.shared.nav.system.config.mobileOnlineQueryConfigLabel",
                 url: oldWebsiteUrl + "MobileOnlineQueryConfig/Index",
                 iconName: "icon-config-system",
                 projectName: "mp",
                 controllerName: "config",
                 applicationAreas: defaultApplicationAreas
             );

            // The mobile online query entry is always the last item in the list.
            systemConfigurationChildren.Add(mobileOnlineQueryConfigNavigationItemsModel);

            // The result holds at least 2 entries when no flags are set. It holds at most 13 with
            // system access, every optional flag and both request flags true (10 + 1 + 2). Without
            // system access the count is 2 to 4.
            return systemConfigurationChildren;
        }
    }
}
