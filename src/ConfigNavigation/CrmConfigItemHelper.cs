/*
 * Builds the child entries of the CRM configuration menu as navigation item models, each pointing
 * at a page under oldWebsiteUrl. Every entry comes from awaiting
 * NavigationItemHelper.CreateNavigationItemModelAsync with the same language service, tag
 * callback, culture and CrmConfig area. That helper builds each item from what it is given, while
 * this code only chooses the resource keys, paths and order. The calls run one after another, and
 * the list order is the menu order. Two entries depend on the caller's permissions, and all the
 * others are always present.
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
    public static class CrmConfigItemHelper
    {
        /// <summary>
        /// Returns six items, or eight when both location permissions are set. For example, with
        /// CanManageLocationTypes true and CanEnableLocations false the result has six items.
        /// userPermissions must be non-null, or the permission check throws after the first two
        /// items are built. If any item creation throws, the exception propagates through its await
        /// and no list is returned.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetCrmConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, System.Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> crmConfigurationChildren = new List<NavigationItemModel>();
            // One array instance, created once here, is passed as the application areas argument
            // of every item below.
            ApplicationArea[] applicationAreas = new[] { ApplicationArea.CrmConfig };


            // URLs are built by plain string concatenation, so oldWebsiteUrl must already end with
            // a separator: "/app/" gives "/app/SLADefault/Index", while "/app" gives
            // "/appSLADefault/Index". A null oldWebsiteUrl leaves just the relative path. The two
            // empty strings sit where the other configuration helpers pass an icon class and "mp".
            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                ApplicationArea.CrmConfig,
                cultureInfo,
                "page.shared.nav.crm.config.defaultSLALabel",
                oldWebsiteUrl + "SLADefault/Index",
                "",
                "",
                "config",
                children: null,
                sortOrder: null,
                onClickEvent: null,
                applicationAreas,
                isParent: false));

            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
              ApplicationArea.CrmConfig,
              cultureInfo,
              "page.shared.nav.crm.config.site.typeLabel",
              oldWebsiteUrl + "SiteType/Index",
              "",
              "",
              "config",
              children: null,
              sortOrder: null,
              onClickEvent: null,
              applicationAreas,
              isParent: false));

            // Both flags must be true. If either one is false, the location type and sub-location
            // type entries are both dropped, and the contact type entry then directly follows the
            // site type entry.
            if (userPermissions.CanManageLocationTypes && userPermissions.CanEnableLocations)
            {
                crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.location.typeLabel",
                    oldWebsiteUrl + "LocationType/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

                crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.subLocation.typeLabel",
                    oldWebsiteUrl + "SubLocationType/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));
            }

            // The entries from here on are added regardless of permissions, including the location
            // and sub-location category pages.
            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.contact.typeLabel",
                    oldWebsiteUrl + "ContactType/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.location.categoryLabel",
                    oldWebsiteUrl + "LocationCategory/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.subLocation.categoryLabel",
                    oldWebsiteUrl + "SubLocationCategory/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.periodInterval.periodIntervalLabel",
                    oldWebsiteUrl + "PeriodInterval/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

            crmConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync,
                    ApplicationArea.CrmConfig,
                    cultureInfo,
                    "page.shared.nav.crm.config.periodInterval.groupLabel",
                    oldWebsiteUrl + "PeriodIntervalGroup/Index",
                    "",
                    "",
                    "config",
                    children: null,
                    sortOrder: null,
                    onClickEvent: null,
                    applicationAreas,
                    isParent: false));

            // A new list is created on each call, so a caller can add to the result without
            // affecting other calls.
            return crmConfigurationChildren;
        }
    }
}
