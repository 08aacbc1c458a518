/*
 * Builds the ordered list of navigation items for the User section of the Config menu. Each entry
 * awaits NavigationItemHelper.CreateNavigationItemModelAsync with a resource key, a path appended
 * to oldWebsiteUrl, and the shared language service, culture and tag delegate, then is appended.
 * CanManageWebUsers adds one entry, CanManageEngineers adds a block of four, CanManageTeams adds
 * one, and the web user profile entry is added for everyone. Entries appear in the order the
 * checks run, and all of them use the User application area.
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
    /// Stateless: every call creates its own list, so callers may change the result without
    /// affecting other calls.
    /// </summary>
    public static class UserConfigItemHelper
    {
        /// <summary>
        /// Gets the nav items for the Config categorisation, User section
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetUserConfigItems(
            UserPermissionModel userPermissions,
            CultureInfo cultureInfo,
            string oldWebsiteUrl,
            string newWebsiteUrl,
            ILanguageService languageService,
            Func<ApplicationArea[], Task<IList<string>>> getTagsAsync
        )
        {
            // Never returned empty, because the web user profile entry at the end is added with no
            // permission check.
            IList<NavigationItemModel> userConfigurationChildren = new List<NavigationItemModel>();

            // Every entry here uses ApplicationArea.User, both as the single area argument and in
            // this one-element array, which all calls share.
            ApplicationArea[] defaultApplicationAreas = new ApplicationArea[] { ApplicationArea.User };

            /*
             * Web User configuration
             */
            if (userPermissions.CanManageWebUsers)
            {
                // The URL is plain concatenation onto oldWebsiteUrl with no separator added, so
                // the base must already end where "WebUser/Index" can follow directly.
                NavigationItemModel webUsersNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.webUser.webUserLabel",
                    url: oldWebsiteUrl + "WebUser/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                );

                userConfigurationChildren.Add(webUsersNavigationItemsModel);
            }

            /*
            * Engineer configuration
            */
            if (userPermissions.CanManageEngineers)
            {
                // This one flag unlocks four entries in a fixed order: the mobile user entry
                // (PdaUser path), engineer, site operative and mobile user profile. Each is
                // awaited in turn, so a failure in any of them ends the method with no list
                // returned.
                NavigationItemModel pdaUsersNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.mobileUser.mobileUserLabel",
                    url: oldWebsiteUrl + "PdaUser/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

                userConfigurationChildren.Add(pdaUsersNavigationItemsModel);

                NavigationItemModel engineersNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.engineerLabel",
                    url: oldWebsiteUrl + "Engineer/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

                userConfigurationChildren.Add(engineersNavigationItemsModel);

                NavigationItemModel siteOperativesNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.siteOperativeLabel",
                    url: oldWebsiteUrl + "SiteOperative/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

                userConfigurationChildren.Add(siteOperativesNavigationItemsModel);

                NavigationItemModel pdaUserProfilesNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.mobileUser.profileLabel",
                    url: oldWebsiteUrl + "MobileUserProfile/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

                userConfigurationChildren.Add(pdaUserProfilesNavigationItemsModel);
            }

            //"Teams"
            if (userPermissions.CanManageTeams)
            {
                // Checked independently of the engineer flag. The teams entry lands after the
                // engineer block when both flags hold, or directly after web users when only this
                // one does.
                NavigationItemModel teamsNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.teamLabel",
                    url: oldWebsiteUrl + "Team/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

                userConfigurationChildren.Add(teamsNavigationItemsModel);
            }

            // Added with no flag check, so it is always the last entry, even for a user with no
            // user-management permissions.
            NavigationItemModel webUserProfilesNavigationItemsModel = await NavigationItemHelper.CreateNavigationItemModelAsync(
                    languageService,
                    getTagsAsync,
                    applicationArea: ApplicationArea.User,
                    cultureInfo: cultureInfo,
                    resourceKey: "page.shared.nav.user.config.webUser.profileLabel",
                    url: oldWebsiteUrl + "WebUserProfile/Index",
                    iconName: "icon-config-users",
                    projectName: "mp",
                    controllerName: "config",
                    applicationAreas: defaultApplicationAreas
                 );

            userConfigurationChildren.Add(webUserProfilesNavigationItemsModel);

            // The count ranges from 1 with no flags set to 7 with all three flags (1 + 4 + 1, plus
            // the profile entry).
            return userConfigurationChildren;
        }
    }
}
