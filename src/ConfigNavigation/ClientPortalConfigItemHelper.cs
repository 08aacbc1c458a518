/*
 * Builds the client portal configuration menu entries for one user, adding each entry only when
 * the user's permission flags allow it. Every entry comes from awaiting
 * NavigationItemHelper.CreateNavigationItemModelAsync in turn, so the returned list keeps the
 * order of the checks below. An exception from any call ends the method without returning a
 * partial list.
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
    public static class ClientPortalConfigItemHelper
    {
        /// <summary>
        /// Each route is appended to oldWebsiteUrl with no separator added, so a base of "/app/"
        /// yields "/app/ClientPortal/Management" while "/app" yields "/appClientPortal/Management".
        /// When no flag passes, an empty list is returned rather than null, and a null
        /// userPermissions fails at the first check.
        /// </summary>
        public async static Task<IList<NavigationItemModel>> GetClientPortalConfigItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> clientPortalConfigurationChildren = new List<NavigationItemModel>();

            // This single array instance is passed as the last argument of every call below.
            var clientPortalApplicationAreas = new[] { ApplicationArea.ClientPortalManagement };
            
            if (userPermissions.UserIsInAdminRole)
            {
                // The management entry needs both the admin role and named-admin status. An admin
                // without the named flag still gets the user entry below, and a named admin
                // outside the admin role gets neither.
                if (userPermissions.IsNamedAdmin)
                {
                    clientPortalConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ClientPortalManagement, cultureInfo, "page.shared.nav.clientPortal.config.clientPortalLabel", oldWebsiteUrl + "ClientPortal/Management", "icon-config-users", "mp", "clientPortals", null, null, null, clientPortalApplicationAreas));
                }
                
                clientPortalConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ClientPortalManagement, cultureInfo, "page.shared.nav.clientPortal.config.clientPortalUserLabel", oldWebsiteUrl + "ClientPortalUser/Index", "icon-config-users", "mp", "clientPortals", null, null, null, clientPortalApplicationAreas));
            }

            // Request entries need the module switched on and the user's access, and the note type
            // entry also needs notes enabled. A user with every flag set gets four entries in this
            // order: management, user, request type, note type.
            if (userPermissions.IsRequestModuleEnabled && userPermissions.HasRequestsAccess)
            {
                clientPortalConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ClientPortalManagement, cultureInfo, "page.shared.nav.clientPortal.config.request.typeLabel", oldWebsiteUrl + "RequestType/Index", "icon-jobs-assets-and-parts", "mp", "clientPortals", null, null, null, clientPortalApplicationAreas));

                if (userPermissions.HasRequestNotesEnabled)
                {
                    clientPortalConfigurationChildren.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.ClientPortalManagement, cultureInfo, "page.shared.nav.clientPortal.config.request.noteTypeLabel", oldWebsiteUrl + "RequestNoteType/Index", "icon-jobs-assets-and-parts", "mp", "clientPortals", null, null, null, clientPortalApplicationAreas));
                }
            }
            return clientPortalConfigurationChildren;
        }
    }
}
