/*
 * Prints the web menu from the command line, using two minimal service implementations that ignore
 * culture and user. Main hands both services to NavigationService and turns its arguments into a
 * search query. It then prints the returned items recursively, indenting each level of Children by
 * four spaces.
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

namespace mellevan.web.shared.example
{
    /// <summary>
    /// The web application's part: it has no resource table, so a key is its own text and each
    /// enum value's name is that value's text.
    /// </summary>
    public class ExampleLanguageService : ILanguageService
    {
        public Task<string> GetResourceByNameAsync(string name, CultureInfo cultureInfo)
        {
            // The culture is ignored, so every culture gets the same names.
            return Task.FromResult(name);
        }

        public Task<Dictionary<T, string>> GetResourceTextAsync<T>(CultureInfo cultureInfo)
        {
            // Each value maps to its own name; for example, ApplicationArea.Jobs maps to "Jobs".
            // ToDictionary would throw for an enum in which two names share one value.
            return Task.FromResult(Enum.GetValues(typeof(T)).Cast<T>().ToDictionary(value => value, value => value.ToString()));
        }
    }

    /// <summary>
    /// The web application's part: every user is the one sample admin with several areas on.
    /// </summary>
    public class ExampleUserPermissionService : IUserPermissionService
    {
        /// <summary>
        /// One static instance serves every caller and is handed out as is, so a change a caller
        /// makes to it shows in every later request. Flags not set here stay false.
        /// </summary>
        private static readonly UserPermissionModel SampleUser = new UserPermissionModel
        {
            CanUseWebClient = true,
            UserIsInAdminRole = true,
            HasClaimsAreaEnabled = true,
            HasCustomerAccess = true,
            HasDepotAccess = true,
            SystemIsJobEnabled = true,
            IsPlanner = true,
            HasFollowUpActionAccess = true,
            CanCancelFollowUpActions = true,
            IsReportingFeatureEnabled = true,
            HasReportingAccess = true,
            IsInvoicingModuleEnabled = true,
            HasInvoicingAccess = true,
            UserJobConfigurationAccess = true,
            HasUserConfigurationAccess = true,
            CanManageWebUsers = true
        };

        public Task<UserPermissionModel> GetPermissionsAsync(UserPermissionConfig permissionConfig, ClaimsIdentity claimsIdentity)
        {
            // The config and identity are ignored.
            return Task.FromResult(SampleUser);
        }

        public Task<UserPermissionModel> GetPermissionsAsync(Guid webUserId)
        {
            // Any web user id, known or not, gives the same model.
            return Task.FromResult(SampleUser);
        }
    }

    public static class Program
    {
        /// <summary>
        /// Prints the sample user's menu as a tree, or, given search words, the flattened menu
        /// filtered by them.
        /// </summary>
        public static async Task Main(string[] args)
        {
            var navigationService = new NavigationService(new ExampleUserPermissionService(), new ExampleLanguageService());
            // With no arguments the query is the empty string and a tree is asked for. Any
            // argument also switches to a flat list through flattenList.
            var searchQuery = string.Join(" ", args);
            // The two base URLs are prefixed to the links, as the tests' "old/Depot/Index" shows.
            // A fresh config and identity do here because this permission service ignores both.
            var navigationItemModels = await navigationService.GetNavigationItemsBySearchQueryAsync(
                CultureInfo.GetCultureInfo("en-GB"),
                new UserPermissionConfig(),
                searchQuery,
                "https://old.example/",
                "https://new.example/",
                new ClaimsIdentity(),
                flattenList: args.Length > 0
            );

            Print(navigationItemModels, "");
        }

        private static void Print(IEnumerable<NavigationItemModel> navigationItemModels, string indent)
        {
            foreach (var navigationItemModel in navigationItemModels)
            {
                // A null Url interpolates as nothing, and TrimEnd then drops the two trailing
                // spaces, so an item without a link prints just its name.
                Console.WriteLine($"{indent}{navigationItemModel.Name}  {navigationItemModel.Url}".TrimEnd());
                // Flattened results carry no Children, so only the tree form recurses.
                if (navigationItemModel.Children != null)
                {
                    Print(navigationItemModel.Children, indent + "    ");
                }
            }
        }
    }
}
