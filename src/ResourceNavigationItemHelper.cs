/*
 * Builds the resources menu as a single entry, made through
 * NavigationItemHelper.CreateNavigationItemModelAsync, that links to DocStore/Index under
 * oldWebsiteUrl with sortOrder 400.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class ResourceNavigationItemHelper
    {
        /// <summary>
        /// Reads no permission flag, so every caller gets exactly one entry whose applicationAreas
        /// lists Resources and Forms.
        /// </summary>
        public static async Task<IList<NavigationItemModel>> GetResourceItems(UserPermissionModel userPermissions,
            CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService,
            Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> resourceChildren = new List<NavigationItemModel>();
            var item = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService,
                getTagsAsync: getTagsAsync,
                ApplicationArea.Resources, cultureInfo,
                "page.shared.nav.resource.resourceLabel", $"{oldWebsiteUrl}DocStore/Index", "icon-resources", "mp",
                "resources", sortOrder: 400, applicationAreas: new[] { ApplicationArea.Resources, ApplicationArea.Forms });
            resourceChildren.Add(item);
            // A new one-item list is returned on each call.
            return resourceChildren;
        }
    }
}
