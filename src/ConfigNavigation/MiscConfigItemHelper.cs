/*
 * Builds the list of miscellaneous configuration menu entries for one user, adding an entry only
 * when the matching flag on the permission model is set, except currency, which every caller gets.
 * Each entry is made by awaiting NavigationItemHelper.CreateNavigationItemModelAsync with the
 * language service, tag callback, culture, a dotted key, a route appended to oldWebsiteUrl and an
 * icon class, and is then appended to one list. Every entry is filed under ApplicationArea.Asset
 * and shares one area array. Calls run one after another, so the list order is the order of the
 * code, and an exception from any call leaves the method without a result.
 */
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mellevan.web.shared.navigation.Helpers.ConfigNavigation
{
    public static class MiscConfigItemHelper
    {

        /// <summary>
        /// Returns between 1 and 14 items. With no flag set, currency is the only entry. A user
        /// with only IsNamedAdmin gets 5 entries: currency, barcode decoding, site list groups,
        /// camera quality and the language string toggle. A null userPermissions throws at the
        /// first flag read, before any item is built.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetMiscConfigItems(UserPermissionModel userPermissions, System.Globalization.CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {

            // Filled only by the Add calls below, in the order they appear, so moving a block
            // changes where its entry sits in the returned list.
            IList<NavigationItemModel> miscConfigurationChildren = new List<NavigationItemModel>();
            // Built once and handed to every create call in this method, rather than a new array
            // per item.
            ApplicationArea[] applicationAreas = new ApplicationArea[] { ApplicationArea.Asset };

            if (userPermissions.CanAdministerAssets)
            {
                // Asset statuses
                NavigationItemModel configurationMiscAssetStatus = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.asset.config.statusLabel", oldWebsiteUrl + "axAssetStatus/Index", "icon-config-misc-asset-status", "mp", "config", null, null, null, applicationAreas);
                // The route is joined by plain concatenation with no separator, so oldWebsiteUrl
                // must end with a slash. "base/" gives "base/axAssetStatus/Index", while "base"
                // gives "baseaxAssetStatus/Index". A null base acts as empty and leaves just the
                // route.
                miscConfigurationChildren.Add(configurationMiscAssetStatus);
            }

            // Get Currency
            NavigationItemModel configurationMiscCurrencyItem = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.currencyLabel", oldWebsiteUrl + "Currency/Index", "icon-config-misc-currency", "mp", "config", null, null, null, applicationAreas);
            // Has no permission guard, so this is the one entry every user gets, and the list is
            // never empty when the method completes.
            miscConfigurationChildren.Add(configurationMiscCurrencyItem);

            // CRM customer status
            if (userPermissions.CanManageCustomerStatuses)
            {
                NavigationItemModel configurationMiscCustomerStatus = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.crm.config.customer.statusLabel", oldWebsiteUrl + "CustomerStatus/Index", "icon-config-misc-customer-status", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscCustomerStatus);
            }

            // Barcode Decoding
            if (userPermissions.IsNamedAdmin)
            {
                // IsNamedAdmin is tested here and again further down. A named admin therefore sees
                // barcode decoding in this middle position and the other admin-only entries at the
                // very end.
                NavigationItemModel configurationMiscBarcodeDecoding = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.barcodeDecodingLabel", oldWebsiteUrl + "BarcodeRule/Index", "icon-config-misc-barcode-decoding", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscBarcodeDecoding);
            }

            // Job colours
            if (userPermissions.CanManageColours)
            {
                NavigationItemModel configurationMiscColour = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.job.config.colourLabel", oldWebsiteUrl + "QxColour/Index", "icon-config-misc-colours", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscColour);
            }

            // Miscellaneous
            if (userPermissions.CanManageCountryConfiguration)
            {

                // Countries
                NavigationItemModel configurationMiscCountry = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.countryLabel", oldWebsiteUrl + "Country/Index", "icon-config-misc-countries", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscCountry);

            }

            // One flag adds two entries, the bulk edit page and then the string sync page, kept
            // next to each other in that order.
            if (userPermissions.CanAdministerLanguages)
            {

                // Languages
                NavigationItemModel configurationMiscLanguageString = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.languageString.languageStringLabel", oldWebsiteUrl + "LanguageStrings/BulkEdit", "icon-config-misc-language-string", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscLanguageString);
     
                // Language strings sync
                NavigationItemModel configurationMiscLanguageSync = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.languageString.syncLabel", oldWebsiteUrl + "LanguageStrings/SyncStrings", "icon-config-misc-sync", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscLanguageSync);

            }

            if (userPermissions.CanManageMedia)
            {

                // Media
                NavigationItemModel configurationMiscMedia = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.mediaLabel", oldWebsiteUrl + "Media/Index", "icon-config-misc-media", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscMedia);

            }

            // Public holidays, rate categories and the admin entries below all use the generic
            // icon-config-misc class instead of an icon of their own.
            if (userPermissions.CanConfigurePublicHolidays)
            {

                // Public holidays
                NavigationItemModel configurationMiscPublicHoliday = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.publicHolidayLabel", oldWebsiteUrl + "PublicHoliday/Index", "icon-config-misc", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscPublicHoliday);

            }

            // The key comes from the engineer group, but the entry is still filed under
            // ApplicationArea.Asset like every other one here.
            if (userPermissions.CanManageRates)
            {

                // Rate Categories
                NavigationItemModel engineerConfigurationRateCategory = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.engineer.config.rateCategoryLabel", oldWebsiteUrl + "RateCategory/Index", "icon-config-misc", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(engineerConfigurationRateCategory);

            }

            if (userPermissions.IsNamedAdmin)
            {

                // Site List Groups
                NavigationItemModel configurationSiteListGroup = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.crm.config.site.listGroupLabel", oldWebsiteUrl + "SiteListGroup/Index", "icon-config-misc", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationSiteListGroup);


                // Camera Quality Setting
                NavigationItemModel configurationMiscCameraQualitySetting = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.cameraQualitySettingLabel", oldWebsiteUrl + "CameraQualitySetting/Index", "icon-config-misc", "mp", "config", null, null, null, applicationAreas);
                miscConfigurationChildren.Add(configurationMiscCameraQualitySetting);

                // Toggle language string mode.
                NavigationItemModel configurationMiscToggleLanguageClass = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.Asset, cultureInfo, "page.shared.nav.misc.config.languageString.toggleModeLabel", "#", "icon-config-misc", "mp", "config", null, null, "mpro.main.toggleLanguageStringsCookie()", applicationAreas);
                // The entry added here differs from the rest: its URL is "#" instead of a route
                // under oldWebsiteUrl. The argument left null for every other entry instead
                // carries the script call mpro.main.toggleLanguageStringsCookie().
                miscConfigurationChildren.Add(configurationMiscToggleLanguageClass);

            }

            // Return
            return miscConfigurationChildren;

        }

    }
}
