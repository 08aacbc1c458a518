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
    /// <summary>
    /// Builds the Flow menu. userPermissions is not read, so the single entry is always returned
    /// regardless of the user's rights.
    /// </summary>
    public static class FlowNavigationItemHelper
    {
        /// <summary>
        /// Will gather all navigation links relating to the Flow menu
        /// </summary>
        /// <param name="userPermissions">Current user permissions</param>
        /// <param name="cultureInfo">Current culture</param>
        /// <param name="oldWebsiteUrl">URL path to the current MPro installation</param>
        /// <param name="newWebsiteUrl">Url path to the current MProNext installation</param>
        /// <param name="languageService">Service to get strings from resource table</param>
        /// <param name="getTagsAsync">Function to get tags</param>
        /// <returns>List of navigation models</returns>
        public static async Task<IList<NavigationItemModel>> GetFlowItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> flowChildren = new List<NavigationItemModel>();
            // The owning area is WorkOrders, not a flow-specific value. The entry is tagged with
            // WorkOrders and System, and it links to the legacy qxAudit page.
            NavigationItemModel flowItemChild = await NavigationItemHelper.CreateNavigationItemModelAsync(languageService, getTagsAsync, ApplicationArea.WorkOrders, cultureInfo, "page.shared.nav.flow.flowLabel", $"{oldWebsiteUrl}qxAudit/Index", "flows", "mp", "flows", null, null, null, new[] { ApplicationArea.WorkOrders, ApplicationArea.System });
            flowChildren.Add(flowItemChild);
            return flowChildren;
        }
    }
}
