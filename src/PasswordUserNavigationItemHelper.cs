/*
 * Produces the navigation list for password users, which always holds exactly one entry: the
 * password reset page on the old site. No permission flag is checked before adding it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.resources.Services.Interfaces;
using mellevan.web.shared.enumerations;
using mellevan.web.shared.models.Permissions;

namespace mellevan.web.shared.navigation.Helpers
{
    public static class PasswordUserNavigationItemHelper
    {
        public static async Task<IList<NavigationItemModel>> GetPwUserItems(UserPermissionModel userPermissions, CultureInfo cultureInfo, string oldWebsiteUrl, string newWebsiteUrl, ILanguageService languageService, Func<ApplicationArea[], Task<IList<string>>> getTagsAsync)
        {
            IList<NavigationItemModel> passwordNavigationItemModels = new List<NavigationItemModel>();

            // No icon name is passed, so GlyphName keeps the default empty string, the glyph set
            // is explicitly empty, and the class name is "reset-management". SortOrder is left
            // null, and tags are requested for the PasswordUser area alone.
            passwordNavigationItemModels.Add(await NavigationItemHelper.CreateNavigationItemModelAsync(
                languageService,
                getTagsAsync,
                ApplicationArea.PasswordUser,
                cultureInfo,
                "page.shared.nav.security.passwordResetLabel",
                $"{oldWebsiteUrl}PasswordReset/Index",
                projectName: "",
                controllerName: "reset-management",
                applicationAreas: new[] { ApplicationArea.PasswordUser }));

            return passwordNavigationItemModels;
        }
    }
}
