/*
 * Provides the shared set-up for the menu tests: a language service whose texts show the key or
 * enum value and the culture, and a permission service that answers only for its own config and
 * identity. It also holds helpers that build permission models from flag lists and read class
 * names and links from results. Every menu call uses the fr-FR culture and the bases "old/" and
 * "new/". Expected names therefore end in "(fr-FR)", and links read like "old/Depot/Index".
 */
using mellevan.web.shared.models.Permissions;
using mellevan.web.shared.navigation.models;
using mellevan.web.shared.navigation.Services;
using mellevan.web.shared.permissions.Models;
using mellevan.web.shared.permissions.Services.Interfaces;
using mellevan.web.shared.resources.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace mellevan.web.shared.Tests
{
    /// <summary>
    /// The texts a web application's resource table would give: each derived from its key or enum
    /// value and the culture.
    /// </summary>
    internal class TestLanguageService : ILanguageService
    {
        public Task<string> GetResourceByNameAsync(string name, CultureInfo cultureInfo)
        {
            // For example, the key "page.shared.nav.crm.depotLabel" in fr-FR gives
            // "page.shared.nav.crm.depotLabel (fr-FR)".
            return Task.FromResult($"{name} ({cultureInfo.Name})");
        }

        public Task<Dictionary<T, string>> GetResourceTextAsync<T>(CultureInfo cultureInfo)
        {
            // ApplicationArea.Jobs in fr-FR becomes "Jobs area (fr-FR)", the form the tests expect
            // in tags.
            return Task.FromResult(Enum.GetValues(typeof(T)).Cast<T>().ToDictionary(value => value, value => $"{value} area ({cultureInfo.Name})"));
        }
    }

    /// <summary>
    /// Gives the model it holds for its own config and identity, and a model per web user id.
    /// </summary>
    internal class TestUserPermissionService : IUserPermissionService
    {
        public UserPermissionConfig Config { get; } = new UserPermissionConfig();

        public ClaimsIdentity Identity { get; } = new ClaimsIdentity();

        public UserPermissionModel Permissions { get; set; }

        public Dictionary<Guid, UserPermissionModel> PermissionsByWebUser { get; } = new Dictionary<Guid, UserPermissionModel>();

        public Task<UserPermissionModel> GetPermissionsAsync(UserPermissionConfig permissionConfig, ClaimsIdentity claimsIdentity)
        {
            // Both comparisons are by reference, so only this instance's own Config and Identity
            // objects get Permissions; any other pair gets null.
            return Task.FromResult(permissionConfig == this.Config && claimsIdentity == this.Identity ? this.Permissions : null);
        }

        public Task<UserPermissionModel> GetPermissionsAsync(Guid webUserId)
        {
            // An id never added to PermissionsByWebUser makes the indexer throw
            // KeyNotFoundException.
            return Task.FromResult(this.PermissionsByWebUser[webUserId]);
        }
    }

    internal static class MenuFixture
    {
        public const string OldWebsiteUrl = "old/";

        public const string NewWebsiteUrl = "new/";

        public static readonly CultureInfo Culture = new CultureInfo("fr-FR");

        /// <summary>
        /// A model with the comma-separated flags set, or with every flag set for "*".
        /// </summary>
        public static UserPermissionModel Permissions(string flags)
        {
            var userPermissions = new UserPermissionModel();
            foreach (var property in typeof(UserPermissionModel).GetProperties())
            {
                // Every property is set to a bool, so each must be a settable bool. Names match
                // exactly, with case counting. For example, "" sets all to false, while
                // "IsPlanner,SystemIsJobEnabled" sets just those two.
                property.SetValue(userPermissions, flags == "*" || List(flags).Contains(property.Name));
            }

            return userPermissions;
        }

        public static NavigationService Service(IUserPermissionService userPermissionService = null)
        {
            return new NavigationService(userPermissionService ?? new TestUserPermissionService(), new TestLanguageService());
        }

        public static Task<IList<NavigationItemModel>> MenuAsync(string flags, string searchQuery = null, bool flattenList = false)
        {
            // Uses the overload that takes a ready model, so the permission service is never
            // asked.
            return Service().GetNavigationItemsBySearchQueryAsync(Permissions(flags), Culture, searchQuery, OldWebsiteUrl, NewWebsiteUrl, flattenList);
        }

        public static async Task<string[]> LinksAsync(string flags, string className)
        {
            // SingleOrDefault throws if two top-level sections share the class name.
            var section = (await MenuAsync(flags)).SingleOrDefault(navigationItemModel => navigationItemModel.ClassName == className);
            // A missing section gives an empty array.
            return section == null ? new string[0] : Links(section.Children);
        }

        public static string[] List(string commaSeparated)
        {
            // Empty pieces are dropped, so "" yields no flags and a trailing comma is harmless.
            return commaSeparated.Split(',', StringSplitOptions.RemoveEmptyEntries);
        }

        public static string[] Links(IEnumerable<NavigationItemModel> navigationItemModels)
        {
            return navigationItemModels.Select(navigationItemModel => navigationItemModel.Url).ToArray();
        }

        public static string[] ClassNames(IEnumerable<NavigationItemModel> navigationItemModels)
        {
            return navigationItemModels.Select(navigationItemModel => navigationItemModel.ClassName).ToArray();
        }
    }
}
